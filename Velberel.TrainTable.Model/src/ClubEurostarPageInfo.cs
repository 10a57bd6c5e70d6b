/*
 * Holds the layout settings for a Club Eurostar editorial page. On top of what EditorialPageInfo
 * supplies, it keeps a font and a color for locality text and for description text, and sets the
 * title font. Each font and color is a property marked as a graphic parameter and tagged with the
 * keys it is mapped under: three keys (type, size, style) for a font and one for a color.
 */
using System;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Entities;
using System.Drawing;
using Velberel.Utils.Fonts;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class ClubEurostarPageInfo : EditorialPageInfo
    {
        #region Private Variables

        private Font _localityFont;
        private Color _localityFontColor;
        private Font _descriptionFont;
        private Color _descriptionFontColor;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the same defaults as the other constructor, so a change to the defaults belongs in
        /// both, or pages built the two ways will look different.
        /// </summary>
        public ClubEurostarPageInfo()
        {
            // _titleFont is inherited from the base class and is set here for this page type.
            _titleFont = FontManager.Instance.GetFont("Arial Black", 3, FontStyle.Regular);
            _localityFont = FontManager.Instance.GetFont("Century Gothic", 3, FontStyle.Bold);
            _localityFontColor = Color.Black;
            // Description text is set slightly smaller than locality text, 2.8 against 3, and
            // regular rather than bold.
            _descriptionFont = FontManager.Instance.GetFont("Century Gothic", 2.8f, FontStyle.Regular);
            _descriptionFontColor = Color.Black;
        }
        

        public ClubEurostarPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string title)
            :base(idFascicle, version, graphicVersion)
        {            
            // The title goes straight into the inherited field, after the base constructor has run
            // with the ids and versions.
            this._title = title;

            _titleFont = FontManager.Instance.GetFont("Arial Black", 3, FontStyle.Regular);
            _localityFont = FontManager.Instance.GetFont("Century Gothic", 3, FontStyle.Bold);
            _localityFontColor = Color.Black;
            _descriptionFont = FontManager.Instance.GetFont("Century Gothic", 2.8f, FontStyle.Regular);
            _descriptionFontColor = Color.Black;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Overridden only to attach the CLUBEUROSTAR_TITLE mapping key; reads and writes still go
        /// to the base property.
        /// </summary>
        [MappingProperty("CLUBEUROSTAR_TITLE")]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        [GraphicParameter]
        [FontMappingProperty("LocalityFontType", "LocalityFontSize", "LocalityFontStyle")]
        public Font LocalityFont
        {
            get { return this._localityFont; }
            set { this._localityFont = value; }
        }

        [ColorMappingProperty("LocalityFontColor")]
        [GraphicParameter]
        public Color LocalityFontColor
        {
            get { return this._localityFontColor; }
            set { this._localityFontColor = value; }
        }


        [GraphicParameter]
        [FontMappingProperty("DescriptionFontType", "DescriptionFontSize", "DescriptionFontStyle")]
        public Font DescriptionFont
        {
            get { return this._descriptionFont; }
            set { this._descriptionFont = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("DescriptionFontColor")]
        public Color DescriptionFontColor
        {
            get { return this._descriptionFontColor; }
            set { this._descriptionFontColor = value; }
        }

        #endregion
    }
}
