// Stand-in for System.Data.OracleClient: a named parameter of a command, typed by OracleType or by its value.
using System.Data.Common;

namespace System.Data.OracleClient
{
    /// <summary>
    /// A parameter of an <see cref="OracleCommand"/>, bound by name.
    /// </summary>
    public sealed class OracleParameter : DbParameter
    {
        private string _name = string.Empty;
        private string _sourceColumn = string.Empty;
        private object _value;
        private OracleType _oracleType = OracleType.VarChar;
        private ParameterDirection _direction = ParameterDirection.Input;

        public OracleParameter()
        {
        }

        public OracleParameter(string name, OracleType oracleType)
        {
            _name = name;
            _oracleType = oracleType;
        }

        public OracleParameter(string name, OracleType oracleType, int size)
            : this(name, oracleType)
        {
            Size = size;
        }

        public OracleParameter(string name, object value)
        {
            _name = name;
            _value = value;
            _oracleType = TypeOf(value);
        }

        /// <summary>
        /// The Oracle type of the parameter.
        /// </summary>
        public OracleType OracleType
        {
            get { return _oracleType; }
            set { _oracleType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (_oracleType)
                {
                    case OracleType.Number:
                        return DbType.Decimal;
                    case OracleType.Raw:
                    case OracleType.Blob:
                        return DbType.Binary;
                    case OracleType.Cursor:
                        return DbType.Object;
                    default:
                        return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Decimal:
                    case DbType.Double:
                    case DbType.Int16:
                    case DbType.Int32:
                    case DbType.Int64:
                        _oracleType = OracleType.Number;
                        break;
                    case DbType.Binary:
                        _oracleType = OracleType.Raw;
                        break;
                    default:
                        _oracleType = OracleType.VarChar;
                        break;
                }
            }
        }

        public override ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void ResetDbType()
        {
            _oracleType = TypeOf(_value);
        }

        /// <summary>
        /// The Oracle type that a .NET value takes when the parameter is built from it.
        /// </summary>
        private static OracleType TypeOf(object value)
        {
            if (value is byte[])
            {
                return OracleType.Raw;
            }
            if (value is decimal || value is double || value is float || value is int || value is long || value is short)
            {
                return OracleType.Number;
            }
            return OracleType.VarChar;
        }
    }
}
