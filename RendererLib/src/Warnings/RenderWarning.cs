/*
 * Describes one rendering warning: its category, the Quadro and page it concerns, and a message.
 * It prints as a single line with an Italian category label and the table's full number, and two
 * warnings are equal when all four fields match.
 */
using Velberel.TrainTable.Model;

namespace RendererLib.Warnings
{
    public class RenderWarning
    {
        private RenderWarningType _type;
        private Quadro _table;
        private int _pageNumber;
        private string _text;

        public RenderWarning()
        {  
            _type = RenderWarningType.Unknown;
            _table = null;
            _pageNumber = 0;
            _text = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the page number stays 0 unless the
        /// four-argument overload sets it.
        /// </summary>
        public RenderWarning(RenderWarningType type, Quadro table, string text)
            : this()
        {
            _type = type;
            _table = table;
            _text = text;
        }

        public RenderWarning(RenderWarningType type, Quadro table, int pageNumber, string text)
            : this(type, table, text)
        {
            _pageNumber = pageNumber;
        }

        public RenderWarningType Type
        {
            set { _type = value; }
            get { return _type; }
        }

        public string TypeDescription
        {
            get { return GetTypeDescription(Type); }
        }

        public Quadro Table
        {
            set { _table = value; }
            get { return _table; }
        }

        /// <summary>
        /// Empty string when no table is attached; otherwise the Quadro's GetFullNumber.
        /// </summary>
        public string TableNumber
        {
            get { return Table == null ? string.Empty : Table.GetFullNumber(); }
        }

        public int PageNumber
        {
            set { _pageNumber = value; }
            get { return _pageNumber; }

        }

        public string Text
        {
            set { _text = value; }
            get { return _text; }
        }

        /// <summary>
        /// TableImpact and TableTooLarge share one label. Unknown and any value not listed fall
        /// back to "Generico".
        /// </summary>
        protected string GetTypeDescription(RenderWarningType type)
        {
            switch (type)
            {
                case RenderWarningType.Unknown:
                    return "Generico";
                case RenderWarningType.Locality: 
                    return "Spallina";
                case RenderWarningType.Notes: 
                    return "Note";
                case RenderWarningType.Table: 
                    return "Quadro";
                case RenderWarningType.Simboli:
                    return "Simboli";
                case RenderWarningType.TEXT_OUT_OF_BOUNDS:
                    return "Testo fuori dai limiti";
                case RenderWarningType.TableImpact:
                case RenderWarningType.TableTooLarge:
                    return "Ingombro quadro";
                default:
                    return "Generico";
            }
        }

        public override string ToString()
        {
            // Example: a Notes warning on page 3 for table 12 with text "x" gives "WARNING Note:
            // Pagina: 3 - Quadro 12 --> x".
            return string.Format("WARNING {0}: Pagina: {1} - Quadro {2} --> {3}", TypeDescription, PageNumber, TableNumber, Text);
        }

        /// <summary>
        /// Tables are compared with object.Equals, which also treats two null tables as equal. Text
        /// uses string equality, which is ordinal and case-sensitive.
        /// </summary>
        public override bool Equals(object obj)
        {
            RenderWarning obj2 = obj as RenderWarning;
            if (obj2 == null)
                return false;

            if (Type.Equals(obj2.Type) && object.Equals(Table, obj2.Table))
                if (PageNumber.Equals(obj2.PageNumber))
                    if (Text.Equals(obj2.Text))
                        return true;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
