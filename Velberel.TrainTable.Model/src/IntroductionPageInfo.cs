/*
 * Editorial page for the introduction, mapping its title and RTF text to INTRODUCTION_TITLE and
 * the INTRODUCTION_TEXT blob.
 */
using System;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class IntroductionPageInfo : EditorialPageInfo
    {
        public IntroductionPageInfo()
            : base()
        {
        }

        public IntroductionPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string text)
            : base(idFascicle, version, graphicVersion)
        {
            // Assigned through the property, so the base Text setter runs, whereas the info-travel
            // page writes the fields directly.
            Text = text;
        }

        [MappingProperty("INTRODUCTION_TITLE")]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        [BlobMappingProperty("INTRODUCTION_TEXT", MappingLevel.Table)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
    }
}
