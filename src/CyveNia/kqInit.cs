/*
 * Sets up shared static state for the application: folder paths built from the working directory,
 * an OLE DB connection string for kq.mdb in the data folder, one open connection kept in a static
 * field, and two lookup dictionaries. Init must run before anything reads these members, and its
 * steps depend on their order: the paths feed the connection string, which the connection is built
 * from. The dictionaries are loaded only after the connection is open. CloseConn reads the
 * connection through conn, so calling it before Init throws a NullReferenceException on the null
 * field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace CyveNia
{
    class kqInit
    {
        private static string _MyPath = "";
        private static string _SampleExcelPath = "";
        private static string _DataPath = "";
        private static string _GridViewPath = "";
        public const string dbPassWord = "<DB_PASSWORD>";
        public static Dictionary<DayOfWeek, string> WeekDict;
        public static Dictionary<short, KqXiangMuStruct> KqXiangMuDict;

        /// <summary>
        /// Runs only when some kqInit instance is collected, yet it clears the shared static
        /// xmlData.MainXml for every caller.
        /// </summary>
        ~kqInit()
        {
            xmlData.MainXml = null;
        }

        /// <summary>
        /// Calls run in a fixed order: paths, then connection string, then open connection, then
        /// XML headers and the two dictionaries.
        /// </summary>
        public static void Init()
        {
            GetAppPath();
            GetConnString();
            OpenConn();
            xmlData.MainXml = new xmlData();
            xmlData.MainXml.GetMainColHeader();
            WeekDict = kqInit.GetWeekDict();
            KqXiangMuDict = DataClass.GetKqXiangMuAllDict();
        }

        public static string SampleExcelPath
        {
            get
            {
                return _SampleExcelPath;
            }
        }

        public static string DataPath
        {
            get
            {
                return _DataPath;
            }
        }

        public static string GridViewPath
        {
            get
            {
                return _GridViewPath;
            }
        }

        private static string _ConnString;
        public static string ConnString
        {
            get { return _ConnString; }
        }

        private static OleDbConnection _conn;


        private static void GetAppPath()
        {
            // Uses the process's current working directory, not the executable's folder;
            // Program.Main makes the executable's folder current before calling Init.
            _MyPath = System.Environment.CurrentDirectory;
            // Adds a trailing backslash so plain concatenation works; "C:\App" becomes "C:\App\"
            // and DataPath becomes "C:\App\data\".
            if (!_MyPath.EndsWith("\\"))
            {
                _MyPath = _MyPath + "\\";
            }
            _SampleExcelPath = _MyPath + "SampleExcel\\";
            _DataPath = _MyPath + "data\\";
            _GridViewPath = _MyPath + "gridView\\";
        }

        public static string MyPath
        {
            get
            {
                return _MyPath;
            }
        }

        private static void GetConnString()
        {
            // Reads DataPath, so GetAppPath must run first; with DataPath "C:\App\data\" the
            // source is "C:\App\data\kq.mdb".
            _ConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + kqInit.DataPath + "kq.mdb;User ID=admin;Jet OLEDB:DataBase Password=" + dbPassWord + ";";
            
        }

        public static OleDbConnection conn
        {
            get { return _conn; }
        }

        public static void OpenConn()
        {
            // Each call assigns a new connection object to the shared field.
            _conn = new OleDbConnection(ConnString);
            _conn.Open();
        }


        public static void CloseConn()
        {
            // Closes the connection only when its state is Open.
            if (kqInit.conn.State == ConnectionState.Open)
            {
                kqInit.conn.Close();
            }
        }

        public static Dictionary<DayOfWeek, string> GetWeekDict()
        {
            DayOfWeek[] weekArray = new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, 
            DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
            string[] weekNameArray = new string[] { "一", "二", "三", "四", "五", "六", "日" };
            Dictionary<DayOfWeek, string> dict = new Dictionary<DayOfWeek, string>();
            // Pairs the two arrays by index, so Monday maps to the first name and Sunday to the
            // last; keys are distinct, so Add never meets a duplicate.
            for (int i = 0; i < weekArray.Length; i++)
            {
                dict.Add(weekArray[i], weekNameArray[i]);
            }
            return dict;
        }


    }
}
