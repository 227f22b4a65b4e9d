// Stand-in for System.Data.OleDb.OleDbConnection (Microsoft Jet OLE DB 4.0), which Mono does not
// implement. The database connection hands the work to SQLite through Mono.Data.Sqlite; a
// connection whose Extended Properties name Excel opens a JetExcelBook instead.
// The file keeps its name kq.mdb but holds an SQLite database; when it is missing, Open creates it
// from kq.sql in the same folder. The Jet password is ignored.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        internal SqliteConnection Sqlite;
        internal JetExcelBook Book;
        private ConnectionState state = ConnectionState.Closed;

        static OleDbConnection()
        {
            // Functions are bound to a connection when it opens, so they are registered first.
            SqliteFunction.RegisterFunction(typeof(JetYear));
            SqliteFunction.RegisterFunction(typeof(JetMonth));
        }

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return state; }
        }

        public void Open()
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            // Native sqlite3 does not see MONO_IOMAP, so "\" is turned into "/" here.
            string path = b["data source"].ToString().Replace('\\', '/');
            object ext;
            if (b.TryGetValue("extended properties", out ext) && ext.ToString().IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Book = new JetExcelBook(path);
            }
            else
            {
                // The script is read before SQLite creates the file, so a missing kq.sql leaves no
                // empty database behind.
                string script = File.Exists(path) ? null : File.ReadAllText(Path.Combine(Path.GetDirectoryName(path), "kq.sql"), Encoding.UTF8);
                SqliteConnectionStringBuilder sb = new SqliteConnectionStringBuilder();
                sb.DataSource = path;
                Sqlite = new SqliteConnection(sb.ToString());
                Sqlite.Open();
                if (script != null)
                {
                    using (SqliteCommand cmd = new SqliteCommand(script, Sqlite))
                        cmd.ExecuteNonQuery();
                }
            }
            state = ConnectionState.Open;
        }

        public void Close()
        {
            if (Sqlite != null)
                Sqlite.Close();
            if (Book != null)
                Book.Close();
            Sqlite = null;
            Book = null;
            state = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Rewrites the Access SQL the program sends into SQLite SQL: "Delete * From",
        /// "Select Top n" and #date# literals.
        /// </summary>
        internal static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*Delete\s+\*\s+From\b", "Delete From", RegexOptions.IgnoreCase);
            Match m = Regex.Match(sql, @"^\s*Select\s+Top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success)
                sql = "Select " + m.Groups[2].Value + " Limit " + m.Groups[1].Value;
            if (sql.IndexOf('#') < 0)
                return sql;
            // #date# is DateTime.ToString() in the current culture; quoted text is skipped.
            StringBuilder s = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                int end;
                if (c == '\'')
                    quoted = !quoted;
                else if (c == '#' && !quoted && (end = sql.IndexOf('#', i + 1)) > i)
                {
                    string text = sql.Substring(i + 1, end - i - 1);
                    DateTime d;
                    if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                        d = DateTime.Parse(text, CultureInfo.InvariantCulture);
                    s.Append("'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'");
                    i = end;
                    continue;
                }
                s.Append(c);
            }
            return s.ToString();
        }
    }

    /// <summary>
    /// Access Year(date) as an SQLite function returning an integer.
    /// </summary>
    [SqliteFunction(Name = "Year", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetYear : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] == DBNull.Value)
                return DBNull.Value;
            return Convert.ToDateTime(args[0], CultureInfo.InvariantCulture).Year;
        }
    }

    /// <summary>
    /// Access Month(date) as an SQLite function returning an integer.
    /// </summary>
    [SqliteFunction(Name = "Month", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class JetMonth : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] == DBNull.Value)
                return DBNull.Value;
            return Convert.ToDateTime(args[0], CultureInfo.InvariantCulture).Month;
        }
    }
}
