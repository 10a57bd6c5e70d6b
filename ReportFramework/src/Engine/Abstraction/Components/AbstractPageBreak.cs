using System;
using System.Drawing;

namespace ReportFramework.Engine.Abstraction.Components
{
    /// <summary>
    /// Whenever the ReportBuilder find a object of this type generates a break releasing the previous componets to draw
    /// </summary>
    [Serializable]
    public class AbstractPageBreak : AbstractComponent
    {

        public AbstractPageBreak()
            : base()
        { 
        }

        public AbstractPageBreak(PointF location)
            : this()
        {
            this.Location = location;
        }

        #region Destructor

        ~AbstractPageBreak()
        {
        }

        #endregion

        #region Public Override Methods

        public override object Clone()
        {
            return this.Clone<AbstractPageBreak>(new AbstractPageBreak());
        }

        public override float CalculateHeightForWidth(float width)
        {
            return Height;
        }

        #endregion
    }
}
