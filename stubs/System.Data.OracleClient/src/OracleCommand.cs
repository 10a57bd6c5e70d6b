// Stand-in for System.Data.OracleClient: a command that hands on to PostgreSQL (Npgsql).
// - CommandType.Text runs the text as given (parameters bind by name to ":name" placeholders).
// - CommandType.StoredProcedure calls the routine of that name with the parameters by name
//   ("name => value"), each sent untyped so that PostgreSQL takes the type the routine declares:
//   with a ReturnValue parameter it runs "SELECT routine(...)", and a return parameter of type Cursor
//   yields the rows of the refcursor that the function opens; without one it runs "CALL routine(...)",
//   and Output parameters take the values that the procedure hands back.
// Rows come back as Oracle gives them: unquoted (lower-case) column names in upper case, numbers as decimal.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OracleClient
{
    /// <summary>
    /// A SQL text or a stored routine to run on an <see cref="OracleConnection"/>.
    /// </summary>
    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection _parameters = new OracleParameterCollection();
        private string _commandText = string.Empty;

        public OracleCommand()
        {
            CommandType = CommandType.Text;
        }

        public OracleCommand(string commandText)
            : this()
        {
            CommandText = commandText;
        }

        public override string CommandText
        {
            get { return _commandText; }
            set { _commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OracleConnection Connection { get; set; }

        public new OracleTransaction Transaction { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OracleConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (OracleTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OracleParameter();
        }

        public override int ExecuteNonQuery()
        {
            DataTable rows = Run();
            return rows != null ? rows.Rows.Count : -1;
        }

        public override object ExecuteScalar()
        {
            DataTable rows = Run();
            return rows != null && rows.Rows.Count > 0 && rows.Columns.Count > 0 ? rows.Rows[0][0] : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            DataTable rows = Run() ?? new DataTable();
            return rows.CreateDataReader();
        }

        /// <summary>
        /// Runs the command and returns its rows (null when it has none).
        /// </summary>
        private DataTable Run()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is closed.");
            }
            try
            {
                return CommandType == CommandType.StoredProcedure ? RunRoutine() : RunText();
            }
            catch (NpgsqlException e)
            {
                throw new OracleException(e);
            }
        }

        private DataTable RunText()
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(_commandText, Connection.Inner))
            {
                foreach (OracleParameter p in _parameters)
                {
                    cmd.Parameters.Add(Untyped(p.ParameterName.TrimStart(':', '@'), p.Value));
                }
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    return reader.FieldCount > 0 ? Load(reader) : null;
                }
            }
        }

        private DataTable RunRoutine()
        {
            OracleParameter returnValue = _parameters.Cast<OracleParameter>()
                .FirstOrDefault(p => p.Direction == ParameterDirection.ReturnValue);
            var args = new StringBuilder();
            var values = new List<NpgsqlParameter>();
            foreach (OracleParameter p in _parameters)
            {
                if (p == returnValue)
                {
                    continue;
                }
                if (args.Length > 0)
                {
                    args.Append(", ");
                }
                args.Append(p.ParameterName).Append(" => ");
                if (p.Direction == ParameterDirection.Output)
                {
                    args.Append("NULL");
                }
                else
                {
                    string name = "p" + values.Count;
                    values.Add(Untyped(name, p.Value));
                    args.Append('@').Append(name);
                }
            }
            string call = _commandText + "(" + args + ")";
            string sql = returnValue != null ? "SELECT " + call : "CALL " + call;

            bool cursor = returnValue != null && returnValue.OracleType == OracleType.Cursor;
            NpgsqlTransaction own = cursor && Connection.Transaction == null ? Connection.Inner.BeginTransaction() : null;
            try
            {
                DataTable rows;
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, Connection.Inner))
                {
                    cmd.Parameters.AddRange(values.ToArray());
                    using (NpgsqlDataReader reader = cmd.ExecuteReader())
                    {
                        rows = reader.FieldCount > 0 ? Load(reader) : null;
                    }
                }
                if (returnValue != null)
                {
                    object value = rows.Rows.Count > 0 ? rows.Rows[0][0] : DBNull.Value;
                    returnValue.Value = value;
                    if (cursor)
                    {
                        rows = Fetch(value);
                    }
                }
                else if (rows != null && rows.Rows.Count > 0)
                {
                    foreach (OracleParameter p in _parameters)
                    {
                        if (p.Direction != ParameterDirection.Input && rows.Columns.Contains(p.ParameterName))
                        {
                            p.Value = rows.Rows[0][p.ParameterName];
                        }
                    }
                    rows = null;
                }
                if (own != null)
                {
                    own.Commit();
                }
                return rows;
            }
            finally
            {
                if (own != null)
                {
                    own.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads every row of the refcursor that a function returned.
        /// </summary>
        private DataTable Fetch(object cursorName)
        {
            if (cursorName == DBNull.Value)
            {
                return new DataTable();
            }
            string quoted = "\"" + ((string)cursorName).Replace("\"", "\"\"") + "\"";
            using (NpgsqlCommand cmd = new NpgsqlCommand("FETCH ALL FROM " + quoted, Connection.Inner))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                DataTable rows = Load(reader);
                reader.Close();
                new NpgsqlCommand("CLOSE " + quoted, Connection.Inner).ExecuteNonQuery();
                return rows;
            }
        }

        /// <summary>
        /// Reads the rows of a reader into a table, with Oracle's column names and number type.
        /// </summary>
        private static DataTable Load(NpgsqlDataReader reader)
        {
            var table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                if (name == name.ToLowerInvariant())
                {
                    name = name.ToUpperInvariant();
                }
                Type type = reader.GetFieldType(i);
                table.Columns.Add(name, IsNumber(type) ? typeof(decimal) : type);
            }
            var values = new object[reader.FieldCount];
            while (reader.Read())
            {
                reader.GetValues(values);
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] != DBNull.Value && IsNumber(values[i].GetType()))
                    {
                        values[i] = Convert.ToDecimal(values[i], CultureInfo.InvariantCulture);
                    }
                }
                table.Rows.Add(values);
            }
            return table;
        }

        private static bool IsNumber(Type type)
        {
            return type == typeof(short) || type == typeof(int) || type == typeof(long)
                || type == typeof(float) || type == typeof(double);
        }

        /// <summary>
        /// A parameter sent as text of no declared type, so that the server gives it the type its place needs.
        /// An empty text (or the char '\0') is NULL, as Oracle takes it.
        /// </summary>
        private static NpgsqlParameter Untyped(string name, object value)
        {
            var p = new NpgsqlParameter { ParameterName = name, NpgsqlDbType = NpgsqlDbType.Unknown };
            string text = value as string ?? (value is char ? value.ToString() : null);
            if (value == null || value == DBNull.Value || (text != null && text.TrimEnd('\0').Length == 0))
            {
                p.Value = DBNull.Value;
            }
            else if (value is byte[] bytes)
            {
                p.Value = "\\x" + BitConverter.ToString(bytes).Replace("-", string.Empty);
            }
            else if (value is DateTime date)
            {
                p.Value = date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else
            {
                p.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return p;
        }
    }
}
