/*
 * A blank component that only occupies space in a layout. The float constructor fixes a square
 * size of that many units. The default constructor leaves the size to the base class. IsStretch
 * flags a spacer with an empty size or a negative width, so a layout can tell it apart from a
 * spacer with a fixed size.
 */
using System;

using System.Drawing;

namespace ReportFramework.Engine.Abstraction.Components
{
    [System.Serializable]
    public class AbstractSpacer : AbstractComponent
    {
        #region Constructor

        public AbstractSpacer()
        {
            
        }

        public AbstractSpacer(float space)
        {
            // Both dimensions get the same value, so for example a spacer of 10 reserves 10x10.
            FixedSize = new SizeF(space,space);
        }
        #endregion

        #region Destructor
        ~AbstractSpacer()
        {
        }
        #endregion


        #region ICloneable

        public override object Clone()
        {
           return Clone<AbstractSpacer>(new AbstractSpacer());
        }

        #endregion

        #region Public methods

        /**
         * Calculate height for given width
         */
        public override float CalculateHeightForWidth(float width)
        {
            return Height;
        }
        #endregion

        #region Getters & Setters

        public bool IsStretch
        {
            get
            {
                // True for a default-constructed spacer whose size was never set, and for any
                // negative width.
                return Size.IsEmpty || Width < 0;
            }
        }

        #endregion
    }
}
