/*
 * Thin ADO.NET wrappers around one SQL text each. Each builds an OleDb adapter, command or reader
 * on kqInit.conn or on a connection the caller passes, runs the SQL and disposes the object.
 * FillTable and FillSchemaTable load column schema, and the others return a value, an error
 * message or schema rows.
 */
using System;
using System.Data;
using System.Data.OleDb;


namespace CyveNia
{
    class DbHelp
    {
        // ==========通过sql语句填充表数据和表结构
        public static DataTable FillTable(string sql)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, kqInit.conn);
            DataTable tbl = new DataTable();
            // 取出表结构
            adapter.FillSchema(tbl, SchemaType.Mapped);
            adapter.Fill(tbl);
            adapter.Dispose();
            return tbl;
        }
        public static void FillTableData(string sql, DataTable tbl)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, kqInit.conn);
            // Rows are added to tbl as it stands. If tbl has a primary key, fetched rows with a
            // matching key replace existing ones.
            adapter.Fill(tbl);
            adapter.Dispose();
        }
        // ==========通过sql语句取得表结构
        public static DataTable FillSchemaTable(string sql)
        {
            // 生成OleDbDataAdapter对象
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, kqInit.conn);
            DataTable tbl = new DataTable();
            // 取出表结构
            adapter.FillSchema(tbl, SchemaType.Mapped);
            adapter.Dispose();
            return tbl;
        }
        public static object ExecuteScalar(string sql, OleDbConnection conn)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            object reValue = cmd.ExecuteScalar();
            cmd.Dispose();
            return reValue;
        }

        // 执行一条修改sql语句
        public static string ExecuteNonQuery(string sql, OleDbConnection conn)
        {
            string failInfo = null;
            using (OleDbCommand cmd = new OleDbCommand(sql, conn))
            {
                try { cmd.ExecuteNonQuery(); }
                catch (Exception err) { failInfo = err.Message; }
            }
            return failInfo;
        }

        // 通过表名返回表的结构
        public static DataTable GetOleDbSchema(string TableName, OleDbConnection conn)
        {
            // 1<>1 is never true, so the reader returns no rows and only metadata. GetSchemaTable
            // gives one row per column describing that column, not an empty table shaped like the
            // source.
            string sql = "Select * From [" + TableName + "] Where 1<>1";
            OleDbCommand command = new OleDbCommand(sql, conn);
            OleDbDataReader dr = command.ExecuteReader();
            DataTable schemaTable = dr.GetSchemaTable();
            dr.Close();
            return schemaTable;
        }
    }
}
