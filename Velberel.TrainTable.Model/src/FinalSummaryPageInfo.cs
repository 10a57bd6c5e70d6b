/*
 * Final summary page: an EditorialPageInfo whose title, text and optional text are mapped to the
 * SUMMARY_TITLE, SUMMARY_TEXT and SUMMARY_WARNINGS names, with the warnings stored in
 * OptionalText.
 */
using System;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Final summary
    /// </summary>
    [Serializable]
    public class FinalSummaryPageInfo : EditorialPageInfo
    {
        #region Constructors

        /// <summary>
        /// The base constructor has already set both texts to EMPTY_RTF; here they are assigned
        /// again through the virtual properties.
        /// </summary>
        public FinalSummaryPageInfo()
        {
            Text = EMPTY_RTF;
            OptionalText = EMPTY_RTF;
        }

        /// <summary>
        /// Replaces the EMPTY_RTF defaults with text and warnings as given, without any null check.
        /// </summary>
        public FinalSummaryPageInfo(Decimal idFascicle, Decimal version, Decimal graphicVersion, String text, String warnings)
            : base(idFascicle, version, graphicVersion)
        {
            Text = text;
            OptionalText = warnings;
        }

        #endregion

        #region Parameters
        [MappingProperty("SUMMARY_TITLE")]
        public override String Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        /// <summary>
        /// Text and OptionalText use MappingLevel.Table, while the page settings inherited from
        /// EditorialPageInfo are mapped at parameter level.
        /// </summary>
        [BlobMappingProperty("SUMMARY_TEXT", MappingLevel.Table)]
        public override String Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [BlobMappingProperty("SUMMARY_WARNINGS", MappingLevel.Table)]
        public override String OptionalText
        {
            get { return base.OptionalText; }
            set { base.OptionalText = value; }
        }
        #endregion
    }
}
