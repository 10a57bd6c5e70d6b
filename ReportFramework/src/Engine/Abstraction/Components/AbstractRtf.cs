/*
 * Represents a splittable report component that holds RTF text and measures its height through a
 * cached RtfHelper. The six-argument height overload always builds a fresh helper for paged
 * measurement. The width-only overload reuses the cached helper unless the requested width differs
 * from it. CalculateSize uses the width-only overload, so the stored height follows the page width
 * and the helper stays cached for later reads through the RtfHelper property.
 */
using System;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Utils;

namespace ReportFramework.Engine.Abstraction.Components
{
    [Serializable]
    public class AbstractRtf : AbstractComponent
    {
        private RtfHelper _rtfHelper;
        private string _rtfText;

        public AbstractRtf()
            : base()
        { }

        public AbstractRtf(string rtfText)
            : base()
        {
            this._rtfText = rtfText;
        }

        #region Destructor

        ~AbstractRtf()
        {
            _rtfHelper = null;
            _rtfText = null;
        }

        #endregion

        #region Public Override Methods

        public override object Clone()
        {
            AbstractRtf clone = this.Clone<AbstractRtf>(new AbstractRtf());
            // This copies the reference, so the clone and the original share one helper until
            // either of them measures at a new width.
            clone._rtfHelper = this._rtfHelper;
            clone._rtfText = this._rtfText;

            return clone;
        }

        public override float CalculateHeightForWidth(float startY, float firstMargin, float topMargin, float width, float boxHeight, float pageHeight)
        {
            _rtfHelper = new RtfHelper(startY, firstMargin, topMargin, width, boxHeight, pageHeight, _rtfText);
            return _rtfHelper.CalculateHeight();
        }

        public override float CalculateHeightForWidth(float width)
        {
            // Measuring at 150 and then again at 150 reuses the helper. Measuring at 200 after 150
            // replaces it, and the replacement is then kept for later calls.
            if (_rtfHelper == null 
                || _rtfHelper.Width != width)
            {
                _rtfHelper = new RtfHelper(width, _rtfText);
            }
            return _rtfHelper.CalculateHeight();
        }

        public override void CalculateSize(SizeF pageSize)
        {
            base.Size = new SizeF(pageSize.Width, CalculateHeightForWidth(pageSize.Width));
        }

        public override bool CanBeSplitted()
        {
            return true;
        }

        #endregion

        #region Public Properties

        public RtfHelper RtfHelper { get { return _rtfHelper; } }

        public string RtfText
        {
            get { return _rtfText; }
            set { _rtfText = value; }
        }
 
        #endregion
    }
}
