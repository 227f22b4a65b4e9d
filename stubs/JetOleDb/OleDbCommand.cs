// Stand-in for System.Data.OleDb.OleDbCommand, OleDbParameterCollection, OleDbParameter,
// OleDbType and OleDbDataReader (Microsoft Jet OLE DB 4.0), which Mono does not implement.
// Commands run on the SQLite database of OleDbConnection, or on its JetExcelBook for an Excel
// connection. "?" parameters bind by position whatever their names, as in Jet.
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            if (Connection.Book != null)
                return Connection.Book.ExecuteNonQuery(CommandText, parameters.Values());
            using (SqliteCommand cmd = CreateSqliteCommand())
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            using (SqliteDataReader dr = cmd.ExecuteReader())
                return dr.Read() ? dr.GetValue(0) : null;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(CreateSqliteCommand().ExecuteReader());
        }

        /// <summary>
        /// Does nothing in this stub, while the real OleDbCommand's Dispose releases the command's
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }

        private SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand cmd = new SqliteCommand(OleDbConnection.ToSqlite(CommandText), Connection.Sqlite);
            // Unnamed parameters take the "?" placeholders in order.
            foreach (object v in parameters.Values())
                cmd.Parameters.Add(new SqliteParameter { Value = v });
            return cmd;
        }
    }

    internal class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public void Clear()
        {
            items.Clear();
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter();
            p.Value = value;
            items.Add(p);
            return p;
        }

        /// <summary>
        /// The name and OleDbType are ignored, and the new parameter's Value stays null until set;
        /// the real collection gives the parameter both its name and its type.
        /// </summary>
        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter();
            items.Add(p);
            return p;
        }

        internal List<object> Values()
        {
            return items.ConvertAll(p => p.Value ?? DBNull.Value);
        }
    }

    internal class OleDbParameter
    {
        public object Value { get; set; }
    }

    internal enum OleDbType
    {
        Integer = 3,
        Date = 7,
        Boolean = 11,
    }

    internal class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public DataTable GetSchemaTable()
        {
            return reader.GetSchemaTable();
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
