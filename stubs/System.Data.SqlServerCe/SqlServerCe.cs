// Stand-in for SQL Server Compact (System.Data.SqlServerCe), a Windows engine that no registry
// serves for this machine. It holds only the members LawnMower_Manager calls and hands the work
// on to SQLite through Mono.Data.Sqlite; the SQL goes to SQLite unchanged.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        SqliteConnection connection;

        public SqlCeConnection(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            try
            {
                connection.Open();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex);
            }
        }

        public void Close()
        {
            connection.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(connection);
        }
    }

    public class SqlCeCommand : IDisposable
    {
        SqliteConnection connection;
        string commandText;
        /// <summary>
        /// CommandType is kept but never read, so every command runs as SQL text, whereas
        /// SqlCeCommand reads TableDirect as the name of a table to open.
        /// </summary>
        CommandType commandType;
        List<SqlCeParameter> parameters;

        internal SqlCeCommand(SqliteConnection connection)
        {
            this.connection = connection;
            this.commandType = CommandType.Text;
            this.parameters = new List<SqlCeParameter>();
        }

        public string CommandText
        {
            get { return commandText; }
            set { commandText = value; }
        }

        public CommandType CommandType
        {
            get { return commandType; }
            set { commandType = value; }
        }

        public List<SqlCeParameter> Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Reads every row at once, so no SQLite statement stays open after the call.
        /// </summary>
        public SqlCeDataReader ExecuteReader()
        {
            // The adapter's Fill opens a closed connection and closes it again, so this works
            // without Open, whereas SqlCeCommand.ExecuteReader throws InvalidOperationException
            // unless the connection is open.
            DataTable table = new DataTable();
            using (SqliteCommand command = CreateSqliteCommand())
            {
                try
                {
                    new SqliteDataAdapter(command).Fill(table);
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException(ex);
                }
            }
            return new SqlCeDataReader(table);
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException(ex);
                }
            }
        }

        SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = commandText;
            foreach (SqlCeParameter parameter in parameters)
            {
                object value = parameter.Value;
                // SQL Server Compact reads a string given for a DateTime by the current culture.
                if (parameter.SqlDbType == SqlDbType.DateTime && value is string)
                {
                    value = DateTime.Parse((string)value, CultureInfo.CurrentCulture);
                }
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, value));
            }
            return command;
        }

        /// <summary>
        /// Does nothing, while SqlCeCommand.Dispose frees the command's resources; the SQLite
        /// command behind each call is already disposed inside that call.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SqlCeParameter
    {
        string parameterName;
        SqlDbType sqlDbType;
        object value;

        public SqlCeParameter(string parameterName, SqlDbType sqlDbType)
        {
            this.parameterName = parameterName;
            this.sqlDbType = sqlDbType;
        }

        internal string ParameterName
        {
            get { return parameterName; }
        }

        internal SqlDbType SqlDbType
        {
            get { return sqlDbType; }
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }

    /// <summary>
    /// The rows that a command read, served one at a time from a DataTableReader.
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        DataTableReader reader;

        internal SqlCeDataReader(DataTable table)
        {
            reader = new DataTableReader(table);
        }

        public override object this[int ordinal] { get { return reader[ordinal]; } }
        public override object this[string name] { get { return reader[name]; } }
        public override int Depth { get { return reader.Depth; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return reader.RecordsAffected; } }
        public override bool Read() { return reader.Read(); }
        public override bool NextResult() { return reader.NextResult(); }
        public override void Close() { reader.Close(); }
        public override DataTable GetSchemaTable() { return reader.GetSchemaTable(); }
        public override string GetName(int ordinal) { return reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return reader.GetFieldType(ordinal); }
        public override object GetValue(int ordinal) { return reader.GetValue(ordinal); }
        public override int GetValues(object[] values) { return reader.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return reader.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return reader.GetString(ordinal); }
        public override System.Collections.IEnumerator GetEnumerator() { return reader.GetEnumerator(); }
    }

    public class SqlCeException : DbException
    {
        /// <summary>
        /// Only the message and inner exception are set; unlike the library's SqlCeException, there
        /// is no Errors collection or NativeError to inspect.
        /// </summary>
        internal SqlCeException(SqliteException inner) : base(inner.Message, inner)
        {
        }
    }
}
