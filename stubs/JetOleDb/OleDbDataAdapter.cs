// Stand-in for System.Data.OleDb.OleDbDataAdapter (Microsoft Jet OLE DB 4.0), which Mono does not
// implement. FillSchema and Fill go through Mono.Data.Sqlite's adapter, so the declared column
// types of the SQLite tables decide the .NET types (int Int32, smallint Int16, bit Boolean,
// datetime DateTime, varchar(n) String with MaxLength n) and [id] becomes the primary key.
// On an Excel connection Fill reads the sheet through JetExcelBook.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbDataAdapter : IDisposable
    {
        private readonly string selectCommandText;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        public DataTable FillSchema(DataTable dataTable, SchemaType schemaType)
        {
            using (SqliteDataAdapter a = CreateSqliteAdapter())
                return a.FillSchema(dataTable, schemaType);
        }

        public int Fill(DataTable dataTable)
        {
            if (connection.Book != null)
            {
                connection.Book.Fill(selectCommandText, dataTable);
                return dataTable.Rows.Count;
            }
            using (SqliteDataAdapter a = CreateSqliteAdapter())
                return a.Fill(dataTable);
        }

        public void Dispose()
        {
        }

        private SqliteDataAdapter CreateSqliteAdapter()
        {
            return new SqliteDataAdapter(new SqliteCommand(OleDbConnection.ToSqlite(selectCommandText), connection.Sqlite));
        }
    }
}
