/*
 * Holds the settings of the tables index page: the page title, a title for the table number, fonts
 * and colours for table names, numbers and that title, and the order in which the name and number
 * sections print. The order is one string of section names, each followed by '|', built up by
 * SetOrderedSections and AddOrderedSection. PrintOrder returns it without trailing separators, and
 * GetOrderedPrintSections splits it back into names. Insert and Update copy the fields onto a
 * TablesIndexPageInfoGateway, and Update also passes the parameter list that EntityHelper builds
 * from this object.
 */
using System;
using System.Collections.Generic;
using Drawing = System.Drawing;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Model.Context;
using Velberel.Utils.Fonts;
using Color = System.Drawing.Color;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class TablesIndexPageInfo : EditorialPageInfo
    {
        /// <summary>
        /// Separates section names inside the print-order string, and each added section is
        /// followed by one.
        /// </summary>
        public const char SECTION_SEPARATOR = '|';
        public const string TABLE_NUMBER_SECTION = "TableNumber";
        public const string TABLE_NAME_SECTION = "TableName";

        private string _tableNumberTitle;
        private string _printOrder;

        private Drawing.Font _tableNameFont;
        private Drawing.Color _tableNameFontColor;
        
        private Drawing.Font _tableNumberFont;
        private Drawing.Color _tableNumberFontColor;

        private Drawing.Font _tableNumberTitleFont;
        private Drawing.Color _tableNumberTitleFontColor;

        #region Constructors - Destructor

        /// <summary>
        /// Defaults are Arial 2.8 italic for the table-number title and Arial 2.8 regular for names
        /// and numbers, all black, with the name section printed before the number section.
        /// </summary>
        public TablesIndexPageInfo()
            : base()
        {
            _tableNumberTitle = "N. quadro";

            _tableNumberTitleFont = FontManager.Instance.GetFont("Arial", 2.8f, Drawing.FontStyle.Italic);
            _tableNumberTitleFontColor = Color.Black;

            _tableNameFont = FontManager.Instance.GetFont("Arial", 2.8f, Drawing.FontStyle.Regular);
            _tableNameFontColor = Color.Black;

            _tableNumberFont = FontManager.Instance.GetFont("Arial", 2.8f, Drawing.FontStyle.Regular);
            _tableNumberFontColor = Color.Black;

            // _printOrder is still null here, and concatenation treats null as empty, so the
            // stored order becomes "TableName|TableNumber|".
            SetOrderedSections(TABLE_NAME_SECTION, TABLE_NUMBER_SECTION);
        }
        
        /// <summary>
        /// Same defaults as the parameterless constructor, plus the given title written into the
        /// base _title field.
        /// </summary>
        public TablesIndexPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string title)
            : base(idFascicle, version, graphicVersion)
        {
            _title = title;
            _tableNumberTitle = "N. quadro";

            _tableNumberTitleFont = FontManager.Instance.GetFont("Arial", 2.8f, Drawing.FontStyle.Italic);
            _tableNumberTitleFontColor = Color.Black;

            _tableNameFont = FontManager.Instance.GetFont("Arial", 2.8f, Drawing.FontStyle.Regular);
            _tableNameFontColor = Color.Black;

            _tableNumberFont = FontManager.Instance.GetFont("Arial", 2.8f, Drawing.FontStyle.Regular);
            _tableNumberFontColor = Color.Black;

            SetOrderedSections(TABLE_NAME_SECTION, TABLE_NUMBER_SECTION);
        }

        #endregion

        #region Methods
        
        [MappingProperty("PAGE_TITLE")]
        public override string Title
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

        [MappingProperty("TABLENUMBER_TITLE")]
        public string TitleTableNumber
        {
            get
            {
                return _tableNumberTitle;
            }
            set
            {
                _tableNumberTitle = value;
            }
        }

        [MappingProperty("PRINTORDER")]
        public string PrintOrder
        {
            get
            {
                // A null order is turned into an empty string here, because TrimEnd on null would
                // throw NullReferenceException.
                if (_printOrder == null)
                {
                    _printOrder = string.Empty;
                }

                // TrimEnd drops every trailing '|', so the stored "TableName|TableNumber|" reads
                // back as "TableName|TableNumber", while the field keeps its separator.
                return _printOrder.TrimEnd(SECTION_SEPARATOR);
            }
            set
            {
                // Stored as given. A value with no trailing '|' makes the next AddOrderedSection
                // join onto the last name, for example "TableName" plus "TableNumber|" gives
                // "TableNameTableNumber|".
                _printOrder = value;
            }
        }

        /// <summary>
        /// The font is mapped under three names, one each for its type, size and style.
        /// </summary>
        [FontMappingProperty("TableNameFontType", "TableNameFontSize", "TableNameFontStyle")]
        [GraphicParameter]
        public Drawing.Font TableNameFont
        {
            get
            {
                return _tableNameFont;
            }
            set
            {
                _tableNameFont = value;
            }
        }

        [ColorMappingProperty("TableNameFontColor")]
        [GraphicParameter]
        public Drawing.Color TableNameFontColor
        {
            get
            {
                return _tableNameFontColor;
            }
            set
            {
                _tableNameFontColor = value;
            }
        }

        [FontMappingProperty("TableNumberFontType", "TableNumberFontSize", "TableNumberFontStyle")]
        [GraphicParameter]
        public Drawing.Font TableNumberFont
        {
            get
            {
                return _tableNumberFont;
            }
            set
            {
                _tableNumberFont = value;
            }
        }

        [ColorMappingProperty("TableNumberFontColor")]
        [GraphicParameter]
        public Drawing.Color TableNumberFontColor
        {
            get
            {
                return _tableNumberFontColor;
            }
            set
            {
                _tableNumberFontColor = value;
            }
        }

        [FontMappingProperty("TableNumberTitleFontType", "TableNumberTitleFontSize", "TableNumberTitleFontStyle")]
        [GraphicParameter]
        public Drawing.Font TableNumberTitleFont
        {
            get
            {
                return _tableNumberTitleFont;
            }
            set
            {
                _tableNumberTitleFont = value;
            }
        }

        [ColorMappingProperty("TableNumberTitleFontColor")]
        [GraphicParameter]
        public Drawing.Color TableNumberTitleFontColor
        {
            get
            {
                return _tableNumberTitleFontColor;
            }
            set
            {
                _tableNumberTitleFontColor = value;
            }
        }

        /// <summary>
        /// Throws InvalidCastException for any other gateway type. Only the ids, versions, both
        /// titles and the trimmed print order are written; fonts and colours are not passed here.
        /// </summary>
        public override void Insert(ParameterBaseGateway gateway)
        {
            var gw = (TablesIndexPageInfoGateway)gateway;
            gw.IdFascicle = this.IdFascicle;
            gw.Version = this.Version;
            gw.GraphicVersion = this.GraphicVersion;
            gw.PageTitle = this.Title;
            gw.TableNumberTitle = this.TitleTableNumber;
            gw.PrintOrder = this.PrintOrder;
            gw.Insert();
        }

        /// <summary>
        /// Writes the same fields as Insert, then gives gw.Update this object, the parameters from
        /// EntityHelper.GetParameters and graphVersion, and returns its int result.
        /// </summary>
        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            var gw = (TablesIndexPageInfoGateway)gateway;

            gw.IdFascicle = this.IdFascicle;
            gw.Version = this.Version;
            gw.GraphicVersion = this.GraphicVersion;
            gw.PageTitle = this.Title;
            gw.TableNumberTitle = this.TitleTableNumber;
            gw.PrintOrder = this.PrintOrder;

            List<Velberel.TrainTable.Data.Parameter> parameters = EntityHelper.GetParameters(this);

            return gw.Update(this, parameters, graphVersion);
        }

        public bool IsFirstSectionTableNumber()
        {
            // string.Equals is ordinal and case-sensitive, so only an exact "TableNumber" matches.
            return this.GetFirstSection().Equals(TABLE_NUMBER_SECTION);
        }

        public bool IsFirstSectionTableName()
        {
            return this.GetFirstSection().Equals(TABLE_NAME_SECTION);
        }

        public String GetFirstSection()
        {
            string[] sections = GetOrderedPrintSections();
            // Split never returns an empty array. An empty PrintOrder yields one empty string,
            // which is what comes back here.
            if (sections.Length > 0)
            {
                return sections[0];
            }

            return string.Empty;
        }

        public string[] GetOrderedPrintSections()
        {
            // Reads through PrintOrder, so no trailing separator is left to produce an empty last
            // entry: "TableName|TableNumber" splits into exactly two names.
            return this.PrintOrder.Split(SECTION_SEPARATOR);
        }

        /// <summary>
        /// Appends the names in argument order after whatever order is already stored, without
        /// clearing it.
        /// </summary>
        public void SetOrderedSections(params string[] section)
        {
            for (int i = 0; i < section.Length; i++)
            {
                this.AddOrderedSection(section[i]);
            }
        }

        public void AddOrderedSection(string section)
        {
            // There is no duplicate check, so adding a name that is already present lists it
            // twice. The trailing '|' lets the next call append cleanly.
            this._printOrder += section + SECTION_SEPARATOR;
        }

        #endregion
    }
}
