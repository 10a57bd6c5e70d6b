/*
 * Models one positioned element of a page template: a tag name, a type string matched to
 * ObjectType, an id, a size, X and Y position expressions, and extra string attributes. Evaluate
 * computes positions on demand, passing the expression to Tokener with values for references such
 * as Id.Width, Id.X or Id.attribute taken from the other objects in the same list, and recursing
 * into their own X and Y expressions. CompareTo and GetLevel measure the dependencies those
 * references create. Lookups that find nothing return a fresh object tagged "unknown" instead of
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Globalization;
using RendererLib.Utils;
using RendererLib.Template.ExprEvaluator;

namespace RendererLib.Template
{
    public class TemplateObject : IComparable<TemplateObject>, ICloneable
    {
        /// <summary>
        /// GetObjectType matches the Type string to these names case-insensitively; a string that
        /// does not parse maps to Unknown.
        /// </summary>
        public enum ObjectType
        {
            Unknown,
            Logo,
            TableId,
            TableDirection,
            TableDescription,
            Table,
            Notes,
            NotesExtra,
            PageNumber,
            Page,
            PageTitle,
            PageLogo,
            PageBand,
            Image,
            Simboli,
            DelimitatoreY,
            Counter,
            Description,
            Direction,
            SymbolsImage,
            TitleBand,
            BOXAREA,
            BOX_VARIABLE,
            Box,
            COLUMNS,
            Container,
            FillableBox,
            ImageContainer,
            RTF,
            Rectangle,
            TEXTAREAFREE,
            pdfImage,
            ExtendedNotes,
            Id,
            EditorialBand,
            IndexColumn
        }

        private string _tagName = string.Empty;
        private string _xExpr = string.Empty;
        private string _yExpr = string.Empty;
        private string _type = string.Empty;
        private string _id = string.Empty;
        private SizeF _size = SizeF.Empty;

        /// <summary>
        /// Raw string values keyed by attribute name; numeric ones are evaluated as expressions
        /// only when asked for, and the first value added for a name is the one kept.
        /// </summary>
        private Dictionary<string, string> _extendedAttributes;

        public TemplateObject(string tagName)
        {
            _tagName = tagName;
            _extendedAttributes = new Dictionary<string, string>();
        }

        ~TemplateObject()
        {
            _extendedAttributes = null;
            _tagName = null;
            _xExpr = null;
            _yExpr = null;
            _type = null;
            _id = null;
        }

        /// <summary>
        /// Each access creates a new object tagged "unknown", so callers test results with IsEmpty
        /// rather than by reference. IsEmpty is also true for any other object given that tag name.
        /// </summary>
        public static TemplateObject Empty { get { return new TemplateObject("unknown"); } }

        public bool IsEmpty { get { return TagName == "unknown"; } }

        /// <summary>
        /// Returns the first object in list order whose type parses to the requested value, or a
        /// new Empty object. Types that fail to parse count as Unknown, so a search for Unknown
        /// matches them as well.
        /// </summary>
        public static TemplateObject FindByType(List<TemplateObject> objects, ObjectType type)
        {
            foreach (var obj in objects)
            {
                if (obj.GetObjectType() == type)
                    return obj;
            }

            return Empty;
        }

        /// <summary>
        /// Ids are compared ordinally and case-sensitively; with duplicate ids the first in the
        /// list wins.
        /// </summary>
        public static TemplateObject FindById(List<TemplateObject> objects, string id)
        {
            foreach (var obj in objects)
            {
                if (obj.Id == id)
                    return obj;
            }

            return Empty;
        }

        /// <summary>
        /// Returns string.Empty both when no object has the id and when the object lacks the
        /// attribute, because the Empty result has no attributes.
        /// </summary>
        public static string FindExtraAttribute(List<TemplateObject> objects, string id, string attrName)
        {
            var obj = FindById(objects, id);

            return obj.GetExtendedAttributeSafe(attrName);
        }

        public string TagName
        {
            get { return _tagName; }
        }

        public string XExpr
        {
            get { return _xExpr; }
            set { _xExpr = value; }
        }

        public string YExpr
        {
            get { return _yExpr; }
            set { _yExpr = value; }
        }

        public string Type
        {
            set { _type = value; }
            get { return _type; }
        }

        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }

        public SizeF Size
        {
            set { _size = value; }
            get { return _size; }
        }

        /// <summary>
        /// Width and Height write straight into the _size field; SizeF is a struct, so assigning
        /// through the Size property getter would only change a copy.
        /// </summary>
        public float Width
        {
            get { return _size.Width; }
            set { _size.Width = value; }
        }

        public float Height
        {
            get { return _size.Height; }
            set { _size.Height = value; }
        }

        public float EvaluateX(List<TemplateObject> objList)
        {
            return Evaluate(_xExpr, objList);
        }

        public float EvaluateY(List<TemplateObject> objList)
        {
            return Evaluate(_yExpr, objList);
        }

        public PointF EvaluateLocation(List<TemplateObject> objList)
        {
            return new PointF(Evaluate(_xExpr, objList), Evaluate(_yExpr, objList));
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a missing name;
        /// EvalExtendedAttributesSafe returns 0 in that case.
        /// </summary>
        public float EvalExtendedAttributes(List<TemplateObject> objList, string attrName)
        {
            return Evaluate(_extendedAttributes[attrName], objList);
        }

        public float EvalExtendedAttributesSafe(List<TemplateObject> objList, string attrName)
        {
            if (_extendedAttributes.ContainsKey(attrName))
            {
                return Evaluate(_extendedAttributes[attrName], objList);
            }

            return 0;
        }

        /// <summary>
        /// Builds a map from reference names to value strings for expr, then evaluates the Tokener
        /// tree against it. Objects with no id, or with id Simboli or DelimitatoreY, are never
        /// looked up. Example: expr "Logo.Width+2" with an object Logo that is 30 wide puts
        /// Logo.Width = "30" into the map before evaluation.
        /// </summary>
        private float Evaluate(string expr, List<TemplateObject> objList)
        {
            if (string.IsNullOrEmpty(expr))
                return 0;

            var variables = new Dictionary<string, string>();

            foreach (var obj in objList)
            {
                if (!string.IsNullOrEmpty(obj.Id) 
                    && !obj.Id.Equals("Simboli")
                    && !obj.Id.Equals("DelimitatoreY"))
                {
                    // The prefix is the id plus a dot. The attribute, Width, Height, X and Y tests
                    // search the whole expression rather than the prefixed name, so an X anywhere
                    // in expr also causes this object's X to be evaluated.
                    var objExpr = string.Format("{0}.", obj.Id);

                    if (expr.Contains(objExpr))
                    {

                        foreach (KeyValuePair<string, string> pair in obj._extendedAttributes)
                        {
                            if (expr.Contains(pair.Key))
                            {
                                variables.Add(objExpr + pair.Key, pair.Value); 
                            }
                        }

                        if (expr.Contains("Width"))
                        {
                            variables.Add(objExpr + "Width", obj.Width.ToString(CultureInfo.InvariantCulture));
                        }

                        if (expr.Contains("Height"))
                        {
                            variables.Add(objExpr + "Height", obj.Height.ToString(CultureInfo.InvariantCulture));
                        }

                        // The referenced object's X and Y are evaluated against the same list, so
                        // a chain of references resolves depth-first.
                        if (expr.Contains("X"))
                        {
                            variables.Add(objExpr + "X", obj.EvaluateX(objList).ToString(CultureInfo.InvariantCulture));
                        }

                        if (expr.Contains("Y"))
                        {
                            variables.Add(objExpr + "Y", obj.EvaluateY(objList).ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
            }

            {
                var tok = Tokener.Parse(expr);
                var result = tok.Evaluate(variables);

                // Numbers are written and read with the invariant culture, so the decimal
                // separator is '.' whatever the thread culture is.
                return float.Parse(result, CultureInfo.InvariantCulture);
            }
        }

        public void AddExtendedAttribute(string attrName, string value)
        {
            if (!_extendedAttributes.ContainsKey(attrName))
            {
                _extendedAttributes.Add(attrName, value);
            }
        }

        public string GetExtendedAttributeSafe(string attrName)
        {
            if (_extendedAttributes.ContainsKey(attrName))
            {
                return _extendedAttributes[attrName];
            }
            else
            {
                return string.Empty;
            }
        }

        public bool ExistExtendedAttribute(string attrName)
        {
            return _extendedAttributes.ContainsKey(attrName);
        }

        /// <summary>
        /// Enum.Parse runs with ignoreCase, so "table" and "TABLE" both give Table. A failed parse,
        /// including an empty or null type, is caught and becomes Unknown.
        /// </summary>
        public ObjectType GetObjectType()
        {
            try
            {
                return (ObjectType)Enum.Parse(typeof(ObjectType), _type, true);
            }
            catch
            {
                return ObjectType.Unknown;
            }
        }

        /// <summary>
        /// Compares by direct references only. The X difference is 1 when this X expression names
        /// other and other's does not name this, -1 in the reverse case, and 0 otherwise; Y is used
        /// only on a 0. Example: this X "Logo.X+5", other id Logo, other X not naming this gives 1
        /// - 0 = 1, so this sorts after Logo.
        /// </summary>
        public int CompareTo(TemplateObject other)
        {
            int depLevelX = DepLevel(_xExpr, other.Id) - DepLevel(other._xExpr, _id);

            if (depLevelX != 0)
                return depLevelX;

            int depLevelY = DepLevel(_yExpr, other.Id) - DepLevel(other._yExpr, _id);

            return depLevelY;
        }

        /// <summary>
        /// Returns 1 when s contains classId followed by a dot, otherwise 0. An empty string on
        /// either side gives 0.
        /// </summary>
        private int DepLevel(string s, string classId)
        {
            if(string.IsNullOrEmpty(s) || string.IsNullOrEmpty(classId))
                return 0;

            int n = 0;

            if (s.Contains(classId + '.'))
                n++;

            return n;
        }

        /// <summary>
        /// The clone gets its own attribute dictionary, so later AddExtendedAttribute calls on
        /// either object do not reach the other.
        /// </summary>
        public object Clone()
        {
            var newInstance = new TemplateObject(_tagName);

            newInstance._tagName = _tagName;
            newInstance._xExpr = _xExpr;
            newInstance._yExpr = _yExpr;
            newInstance._type = _type;
            newInstance._id = _id;
            newInstance._size = new SizeF(_size.Width, _size.Height);

            newInstance._extendedAttributes = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> attr in _extendedAttributes)
            {
                newInstance._extendedAttributes.Add(attr.Key, attr.Value);
            }

            return newInstance;
        }

        /// <summary>
        /// Gives the depth of the reference chain: 0 when neither expression names an object in the
        /// list, otherwise one more than the level of the first referenced object in list order.
        /// Example: A references nothing, B.X names A and C.Y names B, so the levels are 0, 1 and
        /// 2.
        /// </summary>
        public int GetLevel(List<TemplateObject> _objList)
        {
            foreach (var obj in _objList)
            {
                if (DepLevel(_xExpr, obj.Id) > 0)
                {
                    return obj.GetLevel(_objList) + 1;
                }

                if (DepLevel(_yExpr, obj.Id) > 0)
                {
                    return obj.GetLevel(_objList) + 1;
                }
            }

            return 0;
        }
    }
}
