/*
 * Provides plain serializable containers for the stored form of a drawing.
 * GraphicSerializationObject is one flat record, and its GraphicType decides which fields are
 * meaningful while the rest keep their defaults. TableSerializationObject carries a table id and
 * ImageSerializationObject wraps one image. SerializationObject groups the record list, the table
 * info, a screen and a print image, and a PDF byte array. All are marked Serializable so the
 * runtime formatters can store the whole object graph.
 */
using System;
using System.Drawing;


using Velberel.Design.Drawer.Drawers;

namespace Draw.Serialization
{
    #region classe GraphicSerializationObject
    [System.Serializable]
    public class GraphicSerializationObject
    {
        #region attributi
        /// <summary>
        /// Type tag that tells which of the fields below hold data for this record.
        /// </summary>
        private GraphicObjectType _graphicType;
        /// <summary>
        /// Coordinate pair: lines use both points, while arrows and images use only X1/Y1 as their
        /// origin.
        /// </summary>
        private float _x1;
        private float _x2;
        private float _y1;
        private float _y2;
        /// <summary>
        /// Starts as Bordo.Basso for records that never set it; only rich-text records assign a
        /// border.
        /// </summary>
        private Bordo _border = Bordo.Basso;
        private Direzione _direction;
        /// <summary>
        /// Starts empty rather than null, so a record that is not rich text still carries a
        /// non-null string.
        /// </summary>
        private string _rtfText = string.Empty;
        /// <summary>
        /// Bounds used by rich-text and rectangle records, which start as an all-zero rectangle
        /// otherwise.
        /// </summary>
        private RectangleF _rect = new RectangleF();
        private Color _backColor;
        private Image _image;
        /// <summary>
        /// Line width, written for lines, arrows, rich text and rectangles.
        /// </summary>
        private int _spessore;
        /// <summary>
        /// Arrow length, used only by arrow records.
        /// </summary>
        private float _lunghezza;
        /// <summary>
        /// Lock flag, where true stands for any lock state other than Lock.No.
        /// </summary>
        private bool _locked;

        #endregion

        public GraphicObjectType GraphicType
        {
            get
            {
                return _graphicType;
            }
            set
            {
                _graphicType = value;
            }
        }
        public float X1
        {
            get
            {
                return _x1;
            }
            set
            {
                _x1 = value;
            }
        }
        public float X2
        {
            get
            {
                return _x2;
            }
            set
            {
                _x2 = value;
            }
        }
        public float Y1
        {
            get
            {
                return _y1;
            }
            set
            {
                _y1 = value;
            }
        }
        public float Y2
        {
            get
            {
                return _y2;
            }
            set
            {
                _y2 = value;
            }
        }
        public Bordo Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;
            }
        }
        public Direzione Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        public string RtfText
        {
            get
            {
                return _rtfText;
            }
            set
            {
                _rtfText = value;
            }
        }

        public RectangleF Rectangle
        {
            get
            {
                return _rect;
            }
            set
            {
                _rect = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
            }
        }

        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        public int Spessore
        {
            get
            {
                return _spessore;
            }
            set
            {
                _spessore = value;
            }
        }

        public float Lunghezza
        {
            get
            {
                return _lunghezza;
            }
            set
            {
                _lunghezza = value;
            }
        }

        public bool Bloccato
        {
            get
            {
                return _locked;
            }
            set
            {
                _locked = value;
            }
        }

        /// <summary>
        /// Picks the tag from the runtime class name of o through an exact, case-sensitive match
        /// and ignores the object's state. Any other name, including a subclass with its own name,
        /// gets NoType.
        /// </summary>
        public GraphicObjectType GetFromObject(DrawObject o)
        {
            Type thisType = o.GetType();
            GraphicObjectType retValue = GraphicObjectType.NoType;
            switch (thisType.Name.ToString())
            {
                case "DrawArrow":
                    retValue = GraphicObjectType.DrawArrow;
                    break;
                case "DrawLine":
                    retValue = GraphicObjectType.DrawLine;
                    break;
                case "DrawRtfText":
                    retValue = GraphicObjectType.DrawRtfText;
                    break;
                case "DrawRectangle":
                    retValue = GraphicObjectType.DrawRectangle;
                    break;
                case "DrawImage":
                    retValue = GraphicObjectType.DrawImage;
                    break;
                default:
                    break;
            }
            return retValue;
        }
    }
    #endregion

    #region classe TableSerializationObject
    [System.Serializable]
    public class TableSerializationObject
    {
        /// <summary>
        /// Id of the table the drawing belongs to, stored by SerializeList and handed back by
        /// DeserializeList.
        /// </summary>
        private decimal _idTable;
        public decimal IdTable
        {
            get
            {
                return _idTable;
            }
            set
            {
                _idTable = value;
            }
        }
        /// <summary>
        /// Sets the id directly; the parameterless constructor leaves it at 0 until IdTable is
        /// assigned.
        /// </summary>
        public TableSerializationObject(decimal idTable)
        {
            _idTable = idTable;
        }
        public TableSerializationObject()
        {

        }
    }
    #endregion

    #region classe ImageSerializationObject
    [System.Serializable]
    public class ImageSerializationObject
    {
        private Image _image;
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }
        /// <summary>
        /// Leaves Image null, which is how SerializeList creates both preview holders.
        /// </summary>
        public ImageSerializationObject()
        {

        }
        public ImageSerializationObject(Image image)
        {
            _image = image;
        }
    }
    #endregion

    #region classe SerializationObject
    [System.Serializable]
    public class SerializationObject
    {
        #region attributi
       
        /// <summary>
        /// Created in the constructor, so it is not null on a new instance.
        /// </summary>
        private System.Collections.Generic.List<GraphicSerializationObject> _graphicList;
        /// <summary>
        /// Null until assigned; DeserializeList reads its IdTable without a check.
        /// </summary>
        private TableSerializationObject _tableInfo;

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private byte[] _serializedPdf = new byte[0];
        private ImageSerializationObject _screenImage;
        private ImageSerializationObject _printImage;
        #endregion

        public byte[] SerializedPdf
        {
            get { return _serializedPdf; }
            set { _serializedPdf = value; }
        }
        public ImageSerializationObject ScreenImage
        {
            get { return _screenImage; }
            set { _screenImage = value; }
        }
        public ImageSerializationObject PrintImage
        {
            get { return _printImage; }
            set { _printImage = value; }
        }
        public System.Collections.Generic.List<GraphicSerializationObject> GraphicListInfos
        {
            get
            {
                return _graphicList;
            }
            set
            {
                _graphicList = value;
            }
        }
        public TableSerializationObject TableInfo
        {
            get
            {
                return _tableInfo;
            }
            set
            {
                _tableInfo = value;
            }
        }

        /// <summary>
        /// Only the record list is created here; TableInfo, ScreenImage and PrintImage start null.
        /// </summary>
        public SerializationObject()
        {
            _graphicList = new System.Collections.Generic.List<
                GraphicSerializationObject>();
        }
    }
    #endregion
}
