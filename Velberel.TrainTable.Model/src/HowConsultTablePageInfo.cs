/*
 * Holds the editable content of the page that explains how to read a timetable. It has seven
 * rich-text captions, each stored as a blob column of the page table, and two sample blobs stored
 * as named parameters. The mapping attributes tell the mapper where each property lives. Insert
 * and Update copy the page identifiers, title and the seven captions into the gateway they
 * receive, which must be a HowConsultTablePageInfoGateway. Update also collects the entity's
 * parameters through EntityHelper and returns the gateway's result. GetParameters exposes the
 * seven captions in a fixed order.
 */
using System;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Data;
using System.Collections.Generic;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class HowConsultTablePageInfo : EditorialPageInfo
    {
        const int BOX_NUMBER = 7;
        string _textKmOrigin;
        string _textLocality;
        string _textHeaderText;
        string _textTableNumber;
        string _textOcchiello;
        string _textDestination;
        string _textNote;
        string _tableSample;
        string _noteSample;

        /// <summary>
        /// Every caption starts as the base's EMPTY_RTF value and TableSample starts as an empty
        /// string, so a page that has never been saved still has values to write.
        /// </summary>
        public HowConsultTablePageInfo()
        {
            TextKmOrigin = EMPTY_RTF;
            TextLocality = EMPTY_RTF;
            TextHeaderText = EMPTY_RTF;
            TextTableNumber = EMPTY_RTF;
            TextOcchiello = EMPTY_RTF;
            TextDestination = EMPTY_RTF;
            TextNote = EMPTY_RTF;
            TableSample = string.Empty;
        }

        /// <summary>
        /// Uses the same defaults as the parameterless constructor. The text and the fascicle
        /// identifiers come from the caller.
        /// </summary>
        public HowConsultTablePageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string text)
            : base(idFascicle, version, graphicVersion)
        {
            Text = text;
            TextKmOrigin = EMPTY_RTF;
            TextLocality = EMPTY_RTF;
            TextHeaderText = EMPTY_RTF;
            TextTableNumber = EMPTY_RTF;
            TextOcchiello = EMPTY_RTF;
            TextDestination = EMPTY_RTF;
            TextNote = EMPTY_RTF;
            TableSample = string.Empty;
        }

        /// <summary>
        /// Gets or sets the <see cref="Title"/> property.
        /// </summary>
        [MappingProperty("PAGE_TITLE")]
        public override string Title
        {
            // Overridden only to attach the PAGE_TITLE mapping; the value is still stored by the
            // base class.
            get { return base.Title; }
            set { base.Title = value; }
        }

        /// <summary>
        /// Each caption maps to its own column of the page table (MappingLevel.Table).
        /// TextHeaderText maps to the column TEXT_HEADERTRAIN.
        /// </summary>
        [BlobMappingProperty("TEXT_KMORIGIN", MappingLevel.Table)]
        public string TextKmOrigin
        {
            get { return _textKmOrigin; }
            set { _textKmOrigin = value; }
        }

        [BlobMappingProperty("TEXT_LOCALITY", MappingLevel.Table)]
        public string TextLocality
        {
            get { return _textLocality; }
            set { _textLocality = value; }
        }

        [BlobMappingProperty("TEXT_HEADERTRAIN", MappingLevel.Table)]
        public string TextHeaderText
        {
            get { return _textHeaderText; }
            set { _textHeaderText = value; }
        }

        [BlobMappingProperty("TEXT_TABLENUMBER", MappingLevel.Table)]
        public string TextTableNumber
        {
            get { return _textTableNumber; }
            set { _textTableNumber = value; }
        }

        [BlobMappingProperty("TEXT_OCCHIELLO", MappingLevel.Table)]
        public string TextOcchiello
        {
            get { return _textOcchiello; }
            set { _textOcchiello = value; }
        }

        [BlobMappingProperty("TEXT_DESTINATION", MappingLevel.Table)]
        public string TextDestination
        {
            get { return _textDestination; }
            set { _textDestination = value; }
        }

        [BlobMappingProperty("TEXT_NOTE", MappingLevel.Table)]
        public string TextNote
        {
            get { return _textNote; }
            set { _textNote = value; }
        }

        /// <summary>
        /// Unlike the captions, TableSample and NoteSample are mapped at MappingLevel.Parameter
        /// through PARAM and PARAMBLOB, under the names TableSample and NoteSample, and are marked
        /// as BLOB graphic parameters.
        /// </summary>
        [GraphicParameter("BLOB")]
        [BlobMappingProperty("PARAM", "TableSample", "PARAMBLOB", MappingLevel.Parameter)]
        public string TableSample
        {
            get { return _tableSample; }
            set { _tableSample = value; }
        }

        [BlobMappingProperty("PARAM", "NoteSample", "PARAMBLOB", MappingLevel.Parameter)]
        [GraphicParameter("BLOB")]
        public string NoteSample
        {
            get { return _noteSample; }
            set { _noteSample = value; }
        }

        /// <summary>
        /// The order is table number, header, km origin, locality, occhiello, destination, note.
        /// This is not the order the properties are declared in, so callers that read by index
        /// depend on this sequence.
        /// </summary>
        public string[] GetParameters()
        {
            return new[] { EmptyString(TextTableNumber), EmptyString(TextHeaderText), EmptyString(TextKmOrigin),
                EmptyString(TextLocality), EmptyString(TextOcchiello), EmptyString(TextDestination), EmptyString(TextNote) };
        }

        /// <summary>
        /// Only identifiers, title and the seven captions are written here. Unlike Update, no
        /// parameter list is gathered or passed.
        /// </summary>
        public override void Insert(ParameterBaseGateway gateway)
        {
            HowConsultTablePageInfoGateway gw = gateway as HowConsultTablePageInfoGateway;

            gw.IdFascicle = IdFascicle;
            gw.Version = Version;
            gw.GraphicVersion = GraphicVersion;
            gw.PageTitle = Title;
            gw.TextDestination = this.TextDestination;
            gw.TextHeaderText = TextHeaderText;
            gw.TextKmOrigin = TextKmOrigin;
            gw.TextLocality = TextLocality;
            gw.TextNote = TextNote;
            gw.TextTableNumber = TextTableNumber;
            gw.TextOcchiello = TextOcchiello;

            // Called only after every field is copied, so the gateway inserts one complete row.
            gw.Insert();
        }

        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            HowConsultTablePageInfoGateway gw = gateway as HowConsultTablePageInfoGateway;

            gw.IdFascicle = IdFascicle;
            gw.Version = Version;
            gw.GraphicVersion = GraphicVersion;
            gw.PageTitle = Title;
            gw.TextDestination = TextDestination;
            gw.TextHeaderText = TextHeaderText;
            gw.TextKmOrigin = TextKmOrigin;
            gw.TextLocality = TextLocality;
            gw.TextNote = TextNote;
            gw.TextTableNumber = TextTableNumber;
            gw.TextOcchiello = TextOcchiello;

            // Collects this entity's parameter-level values, such as TableSample and NoteSample.
            // They are passed with graphVersion so the gateway can store them along with the table
            // fields.
            List<Parameter> parameters = EntityHelper.GetParameters(this);
            return gw.Update(this, parameters, graphVersion);
        }
    }
}
