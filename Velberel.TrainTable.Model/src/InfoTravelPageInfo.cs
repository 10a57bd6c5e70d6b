/*
 * Editorial page holding an info-travel title and RTF text, mapped by attributes to the
 * INFOTRAVEL_TITLE column and the INFOTRAVEL_TEXT blob.
 */
using System;
using Velberel.TrainTable.Model.Attributes;
using Velberel.Utils.Fonts;
using System.Drawing;
using Velberel.Utils;
using Velberel.TrainTable.Data;
using Velberel.Data;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class InfoTravelPageInfo : EditorialPageInfo
    {
        public InfoTravelPageInfo()
            : base()
        {
            // Starts with the base's empty RTF constant rather than null.
            Text = EMPTY_RTF;
        }

        public InfoTravelPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string title, string text)
            : base(idFascicle, version, graphicVersion)
        {
            _title = title;
            _text = text;
            // Only this constructor sets a title font, Arial 2.8 regular; the parameterless one
            // keeps whatever the base sets.
            _titleFont = FontManager.Instance.GetFont("Arial", 2.8f, FontStyle.Regular);
        }

        [MappingProperty("INFOTRAVEL_TITLE")]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        [BlobMappingProperty("INFOTRAVEL_TEXT", MappingLevel.Table)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
    }
}
