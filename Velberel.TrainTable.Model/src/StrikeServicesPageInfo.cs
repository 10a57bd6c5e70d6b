/*
 * Describes an editorial page whose title and rich text map to strike-service fields, plus two
 * print switches stored as graphic parameters. The Title and Text overrides only delegate to the
 * base class, adding mapping attributes.
 */
using System;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Rappresenta una pagina di scioperi generici.
    /// </summary>
    public class StrikeServicesPageInfo : EditorialPageInfo
    {
        private bool _printInfoPage;
        private bool _printTrainList;

        public StrikeServicesPageInfo()
        {
            // A new page starts with empty RTF text, with the info page printed and the train list
            // not printed.
            this.Text = EMPTY_RTF;
            this._printInfoPage = true;
            this._printTrainList = false;
        }

        public StrikeServicesPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string text)
            : base(idFascicle, version, graphicVersion)
        {
            this.Text = text;
            // PrintTrainList is not set here, so it keeps the bool default of false, matching the
            // parameterless constructor.
            this._printInfoPage = true;
        }

        /// <summary>
        /// Titolo della pagina.
        /// </summary>
        [MappingProperty("STRIKE_SERVICES_TITLE")]
        public override String Title
        {
            get
            {
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }
        [BlobMappingProperty("STRIKE_SERVICES_TEXT", MappingLevel.Table)]
        public override String Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Mapped at parameter level, unlike Text, which is mapped at table level.
        /// </summary>
        [BoolMappingProperty("PrintInfoPage", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintInfoPage
        {
            get { return _printInfoPage; }
            set { _printInfoPage = value; }
        }
        [BoolMappingProperty("PrintTrainList", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintTrainList
        {
            get { return _printTrainList; }
            set { _printTrainList = value; }
        }
    }
}
