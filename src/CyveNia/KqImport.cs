/*
 * Reads the attendance machine's Excel workbook into one record per punch and hands them to
 * KqRecordClass, which builds the daily table. ImportFile calls ReadFile, which opens the workbook
 * through the Jet OLE DB provider and, for each sheet name configured in the XML settings, reads
 * the sheet and passes it to ReadRows when every required column is there. ReadRows fills missing
 * names and departments from the roster and splits time cells into separate punches. ImportFile
 * then loads the shift table, each worker's shift and an empty schedule before calling init and
 * then ToKqData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CyveNia
{
    /// <summary>
    /// 导入考勤机导出的Excel考勤记录，转换为每日考勤(考勤初始数据)
    /// </summary>
    internal static class KqImport
    {
        /// <summary>
        /// 读取考勤记录文件并转换为每日考勤；没有考勤记录时提示并返回null
        /// </summary>
        public static KqRecordClass ImportFile(string fileName)
        {
            List<KqOriginalDataClass> lst = ReadFile(fileName);
            // init reads OriginalDataLst[0], so an empty list must stop here.
            if (lst.Count == 0)
            {
                MessageBox.Show("文件中没有找到考勤记录，请检查工作表名称和列标题是否与设置(GridCols.xml)一致。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            KqRecordClass krc = new KqRecordClass();
            krc.mainTb = NewMainTb();
            krc.OriginalDataLst = lst;
            krc.BanCiDict = GetBanCiDict();
            krc.workerBanciDict = GetWorkerBanciDict();
            // init replaces it with the schedule (kqPaiBan) of the months read.
            krc.bhDateBanciDict = new Dictionary<string, int>();
            krc.init();
            krc.ToKqData();
            // The caller reads mainTb and bhDateBanciDict from the returned object.
            return krc;
        }

        /// <summary>
        /// 读取GridCols.xml中设置的各类工作表，一次打卡一条记录
        /// </summary>
        private static List<KqOriginalDataClass> ReadFile(string fileName)
        {
            List<KqOriginalDataClass> lst = new List<KqOriginalDataClass>();
            // HDR=YES takes the first row as column names, which the header checks below depend
            // on; IMEX=1 makes the driver read mixed-type columns as text, which GetDate and the
            // time splitting accept.
            string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties='Excel 8.0;HDR=YES;IMEX=1';Data Source=" + fileName + ";";
            using (OleDbConnection conExcel = new OleDbConnection(connStr))
            {
                conExcel.Open();
                // type 1: one punch per row ({datetime}); type 2: {date} plus {time}, which may hold several times.
                for (int type = 1; type <= 2; type++)
                {
                    // GetSheetColHeaders(type, i) is asked with the same index, so the name list
                    // and the header list are used as parallel lists.
                    List<string> names = xmlData.MainXml.GetSheetsName(type);
                    for (int i = 0; i < names.Count; i++)
                    {
                        DataTable tb = new DataTable();
                        try
                        {
                            // Brackets and a trailing $ address the whole worksheet by name.
                            using (OleDbDataAdapter da = new OleDbDataAdapter("Select * From [" + names[i] + "$]", conExcel))
                            {
                                da.Fill(tb);
                            }
                        }
                        catch
                        {
                            continue;   // 工作簿中没有该工作表
                        }
                        string[] need = xmlData.MainXml.GetSheetColHeaders(type, i);
                        string[] timeCols = type == 1 ? new string[] { DefineMainColHeader.Col_dateTime } : new string[] { DefineMainColHeader.Col_date, DefineMainColHeader.Col_time };
                        // A sheet is used only if it has every configured header, the date/time
                        // column or columns of its type and the number column; otherwise it is
                        // skipped without notice, which can end in the empty-list message.
                        if (need == null || !Array.TrueForAll(need, tb.Columns.Contains) || !Array.TrueForAll(timeCols, tb.Columns.Contains) || !tb.Columns.Contains(DefineMainColHeader.Col_bh))
                        {
                            continue;
                        }
                        ReadRows(tb, type, lst);
                    }
                }
            }
            return lst;
        }

        private static void ReadRows(DataTable tb, int type, List<KqOriginalDataClass> lst)
        {
            // Name and department come from the file when present; the roster is loaded only when
            // at least one of them is missing.
            bool xmYn = tb.Columns.Contains(DefineMainColHeader.Col_xm);
            bool dwYn = tb.Columns.Contains(DefineMainColHeader.Col_dw);
            // 文件中没有姓名或部门列时，取人员花名册中的
            Dictionary<string, WorkerInfoStruct> workers = new Dictionary<string, WorkerInfoStruct>();
            Dictionary<short, string> dws = new Dictionary<short, string>();
            if (!xmYn || !dwYn)
            {
                workers = KqClass.GetWorkerBhData();
                KqClass.FillDwDict(dws, null);
            }
            foreach (DataRow r in tb.Rows)
            {
                string bh = r[DefineMainColHeader.Col_bh].ToString().Trim();
                // Rows without a number, such as blank lines below the data, give no record.
                if (bh == "")
                {
                    continue;
                }
                WorkerInfoStruct w;
                workers.TryGetValue(bh, out w);
                string dw;
                dws.TryGetValue(w.dwId, out dw);
                // A file column wins over the roster; with no roster entry or department the text
                // falls back to an empty string.
                string xm = xmYn ? r[DefineMainColHeader.Col_xm].ToString() : w.xm ?? "";
                dw = dwYn ? r[DefineMainColHeader.Col_dw].ToString() : dw ?? "";
                DateTime dt;
                if (type == 1)
                {
                    // Rows whose date cannot be read are dropped without notice.
                    if (GetDate(r[DefineMainColHeader.Col_dateTime], out dt))
                    {
                        lst.Add(NewData(bh, xm, dw, dt));
                    }
                }
                else if (GetDate(r[DefineMainColHeader.Col_date], out dt))
                {
                    object t = r[DefineMainColHeader.Col_time];
                    // A time cell read as a date is formatted as HH:mm first, so both kinds go
                    // through the same pattern; text can hold several times, e.g. "08:01 12:00
                    // 17:30" gives three punches on that date.
                    string times = t is DateTime ? ((DateTime)t).ToString("HH:mm") : t.ToString();
                    foreach (string s in FuncRegClass.GetTxts(times, FuncRegClass.patternKqTime))
                    {
                        string[] hm = s.Split(':');
                        // Only the date part of the date cell is kept and each time is added as
                        // hours and minutes, so a cell time of 08:01 gives 08:01 on that day.
                        lst.Add(NewData(bh, xm, dw, dt.Date.AddHours(int.Parse(hm[0])).AddMinutes(int.Parse(hm[1]))));
                    }
                }
            }
        }

        /// <summary>
        /// 日期单元格：日期型或文本(如 2024-03-05 08:01、2024/3/5)
        /// </summary>
        private static bool GetDate(object value, out DateTime dt)
        {
            // Cells typed as dates pass through; anything else, including an empty DBNull cell, is
            // parsed as text by the current culture's rules, and empty text fails.
            if (value is DateTime)
            {
                dt = (DateTime)value;
                return true;
            }
            return DateTime.TryParse(value.ToString(), out dt);
        }

        private static KqOriginalDataClass NewData(string bh, string xm, string dw, DateTime kqDate)
        {
            KqOriginalDataClass data = new KqOriginalDataClass();
            data.bh = bh;
            data.xm = xm;
            data.dw = dw;
            data.kqDate = kqDate;
            // rq is the GetRq day key of the punch, with the time of day dropped.
            data.rq = KqClass.GetRq(kqDate);
            return data;
        }

        /// <summary>
        /// 每日考勤表(KqRecordClass写入，考勤初始数据和月度考勤读取)
        /// </summary>
        private static DataTable NewMainTb()
        {
            DataTable tb = new DataTable();
            foreach (string c in new string[] { "bh", "xm", "dw", "week", "KqLou", "memo" })
            {
                tb.Columns.Add(c, typeof(string));
            }
            foreach (string c in new string[] { "rq", "InDateA", "OutDateA", "InDateB", "OutDateB", "TotalMinute", "JiaBanMinute", "chiDaoMinute", "zaoTuiMinute", "KqCiShu" })
            {
                tb.Columns.Add(c, typeof(int));
            }
            tb.Columns.Add("kqlb", typeof(Int16));
            tb.Columns.Add("WeekEndYn", typeof(bool));
            return tb;
        }

        /// <summary>
        /// 班次数据(key=班次id)
        /// </summary>
        private static Dictionary<int, BanCiStruct> GetBanCiDict()
        {
            Dictionary<int, BanCiStruct> dict = new Dictionary<int, BanCiStruct>();
            DataTable tb = DbHelp.FillTable("Select * From kqBanCi");
            foreach (DataRow r in tb.Rows)
            {
                BanCiStruct bc = new BanCiStruct();
                bc.id = DataClass.GetIntValue(r["id"]);
                bc.banCiName = r["banCiName"].ToString();
                bc.StartTimeA = GetHm(r["StartTimeA"]);
                bc.EndTimeA = GetHm(r["EndTimeA"]);
                bc.StartTimeB = GetHm(r["StartTimeB"]);
                bc.EndTimeB = GetHm(r["EndTimeB"]);
                bc.BreakMinutesA = DataClass.GetIntValue(r["BreakMinutesA"]);
                bc.BreakMinutesB = DataClass.GetIntValue(r["BreakMinutesB"]);
                bc.WorkingHours = DataClass.GetIntValue(r["WorkingHours"]);
                bc.ZaoTuiOverTimeA = DataClass.GetIntValue(r["ZaoTuiOverTimeA"]);
                bc.ChiDaoOverTimeA = DataClass.GetIntValue(r["ChiDaoOverTimeA"]);
                bc.ZaoTuiOverTimeB = DataClass.GetIntValue(r["ZaoTuiOverTimeB"]);
                bc.ChiDaoOverTimeB = DataClass.GetIntValue(r["ChiDaoOverTimeB"]);
                // Excluded times are read without CheckNoWorkintTime; only pattern matches become
                // ranges.
                bc.NoWorkingTimeLst = KqClass.GetNoWorkingTimeLst(r["NoWorkingTime"].ToString());
                // 忽略加班时限、算旷工的最小分钟、是否双休(未填时为是)
                bc.JiaBanOverTime = DataClass.GetIntValue(r["JiaBanOverTime"]);
                bc.LeastMinute = DataClass.GetIntValue(r["LeastMinute"]);
                // An empty WeekEndYn counts as true; any other value must be a bool, or the cast
                // throws.
                bc.WeekEndYn = r["WeekEndYn"] == DBNull.Value || (bool)r["WeekEndYn"];
                // A later row with the same id replaces an earlier one.
                dict[bc.id] = bc;
            }
            return dict;
        }

        /// <summary>
        /// 班次时间；没有时间(如没有第二段)时小时分钟为-1
        /// </summary>
        private static HourMinuteStruct GetHm(object value)
        {
            if (value == DBNull.Value)
            {
                return new HourMinuteStruct(-1, -1);
            }
            // A non-null value is cast to DateTime, so the column must hold date/time values; only
            // hour and minute are kept.
            DateTime dt = (DateTime)value;
            return new HourMinuteStruct(dt.Hour, dt.Minute);
        }

        /// <summary>
        /// 员工对应班次[考勤编号,班次id]，员工未设班次时取部门的默认班次
        /// </summary>
        private static Dictionary<string, int> GetWorkerBanciDict()
        {
            Dictionary<int, int> dwBcDict = new Dictionary<int, int>();
            KqClass.FillDwBcDict(dwBcDict);
            Dictionary<string, int> dict = new Dictionary<string, int>();
            DataTable tb = DbHelp.FillTable("Select kqBh,dwId,banCi From workers");
            foreach (DataRow r in tb.Rows)
            {
                int bcId = DataClass.GetIntValue(r["banCi"]);
                // 0 means the worker has no shift of their own. TryGetValue sets bcId to 0 when
                // the department is not in dwBcDict, so such a worker maps to 0.
                if (bcId == 0)
                {
                    dwBcDict.TryGetValue(DataClass.GetIntValue(r["dwId"]), out bcId);
                }
                // If a kqBh appears twice the last row wins, unlike GetWorkerBhData, which keeps
                // the first.
                dict[r["kqBh"].ToString()] = bcId;
            }
            return dict;
        }
    }
}
