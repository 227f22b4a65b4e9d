/*
 * Shared attendance helpers: integer day keys, parsing and measuring of excluded time ranges, and
 * loaders that read departments, shifts, workers, schedules and holidays from the database or
 * holiday XML into dictionaries and grid columns. GetRq day keys joined to a worker number by
 * GetKqbhDateKey are the keys GetPaiBanBanCi returns. Time ranges are checked by
 * CheckNoWorkintTime, turned into lists by GetNoWorkingTimeLst and measured by GetNoWorkMinute.
 * initKq_Mon_Tb lays out the monthly result table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CyveNia
{
    static class KqClass
    {
        // ==========日期键 rq
        /// <summary>
        /// 日期键: OLE Automation 日序号(1899-12-30 为 0),只取日期,连续的日期是连续的整数。
        /// </summary>
        public static int GetRq(DateTime dt)
        {
            // Date drops the time part first, so every moment of one day maps to the same integer;
            // e.g. 15:00 on the day after the epoch gives 1.
            return (int)dt.Date.ToOADate();
        }
        public static DateTime GetDateTimeFromRq(int rq)
        {
            // The result is midnight of that day, since the key holds no fraction.
            return DateTime.FromOADate(rq);
        }
        public static string GetKqbhDateKey(string bh, int rq)
        {
            // e.g. bh "0005" and rq 100 give "0005|100".
            return bh + "|" + rq.ToString();
        }

        /// <summary>
        ///  取得排班数据 键:GetKqbhDateKey(考勤编号,日期键) 值:班次id,0 为不排班(休息)
        /// </summary>
        public static Dictionary<string, int> GetPaiBanBanCi(int year, int maxMonth, int minMonth)
        {
            Dictionary<string, int> dict = new Dictionary<string, int>();
            // Year and months are ints, so they are formatted into the text as GetHolidayData in
            // Mon_ResultFrm does; the month range does not depend on the argument order.
            string sql = "Select w.kqBh,p.* From kqPaiBan As p Inner Join workers As w On p.workerId=w.id Where p.theYear={0} And p.theMon Between {1} And {2}";
            sql = string.Format(sql, year, Math.Min(minMonth, maxMonth), Math.Max(minMonth, maxMonth));
            DataTable tbl = DbHelp.FillTable(sql);
            foreach (DataRowView row in tbl.DefaultView)
            {
                string bh = row["kqBh"].ToString();
                int mon = DataClass.GetIntValue(row["theMon"]);
                // Each row covers one worker's month, so only days that exist in that month are
                // read; a later row for the same worker and month overwrites the earlier values.
                for (int d = 1; d <= DateTime.DaysInMonth(year, mon); d++)
                    dict[GetKqbhDateKey(bh, GetRq(new DateTime(year, mon, d)))] = DataClass.GetIntValue(row["day" + d.ToString()]);
            }
            return dict;
        }

        // ==========不计入考勤时间 格式: 06:00-08:30,12:00-13:59
        public static bool CheckNoWorkintTime(string noWorkingTime)
        {
            // Blank or whitespace-only text means no excluded time and is accepted.
            if (string.IsNullOrWhiteSpace(noWorkingTime))
                return true;
            // Full-width commas become ASCII ones and empty pieces are dropped, so
            // "06:00-08:30，，12:00-13:59" gives two ranges.
            foreach (string s in noWorkingTime.Replace("，", ",").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string t = s.Trim();
                if (!FuncRegClass.IsMatch(t, "^" + FuncRegClass.patternTimeToTime + "$"))
                    return false;
                // The pattern match fixes the layout HH:mm-HH:mm, so the digits sit at offsets 0,
                // 3, 6 and 9.
                int h1 = int.Parse(t.Substring(0, 2)), m1 = int.Parse(t.Substring(3, 2));
                int h2 = int.Parse(t.Substring(6, 2)), m2 = int.Parse(t.Substring(9, 2));
                // Each range must be a real time of day and end strictly after it starts:
                // 08:30-06:00 compares 510 >= 360 and is rejected, so a range cannot cross
                // midnight.
                if (h1 > 23 || h2 > 23 || m1 > 59 || m2 > 59 || h1 * 60 + m1 >= h2 * 60 + m2)
                    return false;
            }
            return true;
        }
        public static List<TimeToTimeStruct> GetNoWorkingTimeLst(string noWorkingTime)
        {
            List<TimeToTimeStruct> lst = new List<TimeToTimeStruct>();
            // No validation happens here; any text the pattern finds becomes a range.
            if (string.IsNullOrEmpty(noWorkingTime))
                return lst;
            foreach (string t in FuncRegClass.GetTxts(noWorkingTime, FuncRegClass.patternTimeToTime))
            {
                lst.Add(new TimeToTimeStruct(new HourMinuteStruct(int.Parse(t.Substring(0, 2)), int.Parse(t.Substring(3, 2))),
                    new HourMinuteStruct(int.Parse(t.Substring(6, 2)), int.Parse(t.Substring(9, 2)))));
            }
            return lst;
        }
        /// <summary>
        ///  startValue 到 endValue(MinuteValue 刻度)之间落在 lst 时间段内的分钟数,
        ///  endValue 小于 startValue 时为跨天。
        /// </summary>
        public static int GetNoWorkMinute(List<TimeToTimeStruct> lst, int startValue, int endValue)
        {
            int m = 0;
            if (lst == null)
                return m;
            // An interval like 22:00 to 06:00 ends before it starts, so its end moves into the
            // next day by adding 1440.
            bool crossDayYn = endValue < startValue;
            if (crossDayYn)
                endValue += 1440;
            foreach (TimeToTimeStruct r in lst)
            {
                // For a crossing interval each range is tried twice, at its own times and one day
                // later. Example: start 1320, end 120 becomes 1560; range 0-360 gives 360-1320
                // (negative, ignored), then min(1560,1800)-max(1320,1440) = 120.
                for (int add = 0; add <= (crossDayYn ? 1440 : 0); add += 1440)
                {
                    // Overlap length of the two intervals; zero or less means no overlap. Example:
                    // range 720-780 against 700-800 gives 780-720 = 60.
                    int t = Math.Min(endValue, r.EndTime.MinuteValue + add) - Math.Max(startValue, r.StartTime.MinuteValue + add);
                    if (t > 0)
                        m += t;
                }
            }
            return m;
        }

        // ==========部门,班次
        /// <summary>
        ///  部门下拉框 第一项为所有部门(值 0),其余值为 dwInfo.id
        /// </summary>
        public static void FillDwCombox(ComboBox combo)
        {
            Dictionary<short, string> dict = new Dictionary<short, string>();
            FillDwDict(dict, "所有部门");
            combo.DisplayMember = "Value";
            combo.ValueMember = "Key";
            // The dictionary is bound through a BindingSource whose items are KeyValuePair values,
            // so Key and Value are the member names set above.
            BindingSource bs = new BindingSource();
            bs.DataSource = dict;
            combo.DataSource = bs;
            combo.SelectedIndex = 0;
        }
        public static void FillDwDict(Dictionary<short, string> dict, string firstItemText)
        {
            // Passing null leaves out key 0, as KqImport does for its plain lookup.
            if (firstItemText != null)
                dict.Add(0, firstItemText);
            DataTable tbl = DbHelp.FillTable("Select id,dwName From dwInfo Order By xh");
            foreach (DataRowView row in tbl.DefaultView)
            {
                short id = DataClass.GetShortValue(row["id"]);
                // An id already present, including 0 when the first item was added, keeps its
                // first text.
                if (!dict.ContainsKey(id))
                    dict.Add(id, row["dwName"].ToString());
            }
        }
        public static void FillBanciDict(Dictionary<short, string> dict, bool nullYn)
        {
            // Key 0 means no shift.
            if (nullYn)
                dict.Add(0, "");
            DataTable tbl = DbHelp.FillTable("Select id,banCiName From kqBanCi Order By id");
            foreach (DataRowView row in tbl.DefaultView)
            {
                // Add throws on a key already present, so this works only on a dictionary holding
                // none of these ids; with nullYn, a kqBanCi id of 0 would collide.
                dict.Add(Convert.ToInt16(row["id"]), row["banCiName"].ToString());
            }
        }
        /// <summary>
        ///  部门id → 部门默认班次id(dwInfo.banCi)
        /// </summary>
        public static void FillDwBcDict(Dictionary<int, int> dict)
        {
            // Department id 0 resolves to shift 0 unless a dwInfo row with id 0 overwrites it
            // below.
            dict[0] = 0;
            DataTable tbl = DbHelp.FillTable("Select id,banCi From dwInfo");
            foreach (DataRowView row in tbl.DefaultView)
            {
                dict[DataClass.GetIntValue(row["id"])] = DataClass.GetIntValue(row["banCi"]);
            }
        }

        /// <summary>
        ///  考勤编号 → 员工信息,包括离职人员
        /// </summary>
        public static Dictionary<string, WorkerInfoStruct> GetWorkerBhData()
        {
            Dictionary<string, WorkerInfoStruct> dict = new Dictionary<string, WorkerInfoStruct>();
            DataTable tbl = DbHelp.FillTable("Select id,kqBh,xm,dwId From workers");
            foreach (DataRowView row in tbl.DefaultView)
            {
                WorkerInfoStruct wis = new WorkerInfoStruct();
                wis.kqBh = row["kqBh"].ToString();
                wis.xm = row["xm"].ToString();
                wis.dwId = DataClass.GetShortValue(row["dwId"]);
                wis.workerId = DataClass.GetIntValue(row["id"]);
                // Only the first row for a kqBh is kept; later rows with the same number are
                // ignored.
                if (!dict.ContainsKey(wis.kqBh))
                    dict.Add(wis.kqBh, wis);
            }
            return dict;
        }

        // ==========节假日
        /// <summary>
        ///  该年已保存的节假日,未保存或文件不存在时为空表
        /// </summary>
        public static List<xmlData.HolidayData> GetHdlst(int year)
        {
            List<xmlData.HolidayData> lst = null;
            if (File.Exists(xmlData.MainXml.xml_HolidayDataName))
                lst = xmlData.MainXml.GetHolidayData(year);
            // A missing file or a null result from GetHolidayData both give an empty list, so
            // callers can loop without a null check.
            return lst ?? new List<xmlData.HolidayData>();
        }
        /// <summary>
        ///  设置表格中节假日列的颜色: 休假暗红,法定节假日红,调休恢复默认颜色
        /// </summary>
        public static void SetHolidayCol(int year, int month, DataGridView grid)
        {
            List<xmlData.HolidayData> hdLst = GetHdlst(year);
            for (int d = 1; d <= DateTime.DaysInMonth(year, month); d++)
            {
                // Mon_ResultFrm and MonKqFrm name the day columns Day{n}, PaiBanFrm day{n}.
                DataGridViewColumn col = grid.Columns["Day" + d.ToString()] ?? grid.Columns["day" + d.ToString()];
                if (col == null)
                    continue;
                DateTime dt = new DateTime(year, month, d);
                // Checks run in order, so for a day in several ranges the last match wins: a legal
                // holiday inside a leave range ends red, and a swapped working day returns to the
                // grid's default colors. Columns of days outside every range keep whatever colors
                // they had.
                foreach (xmlData.HolidayData hd in hdLst)
                {
                    if (dt >= hd.HolidayStartDate && dt <= hd.HolidayEndDate)
                        SetDayCol(col, Color.DarkRed, Color.DarkRed, hd.Name + " -休假");
                    if (dt >= hd.LegalStartDate && dt <= hd.LegalEndDate)
                        SetDayCol(col, Color.Red, Color.Red, hd.Name + " -法定节假日");
                    if (dt == hd.TiaoXiuDate1.Date || dt == hd.TiaoXiuDate2.Date || dt == hd.TiaoXiuDate3.Date)
                        SetDayCol(col, grid.ColumnHeadersDefaultCellStyle.ForeColor, grid.DefaultCellStyle.ForeColor, hd.Name + " -调休");
                }
            }
        }
        private static void SetDayCol(DataGridViewColumn col, Color headerColor, Color cellColor, string toolTip)
        {
            col.HeaderCell.Style.ForeColor = headerColor;
            col.DefaultCellStyle.ForeColor = cellColor;
            col.ToolTipText = toolTip;
        }

        // ==========表结构
        /// <summary>
        ///  月考勤表的字段
        /// </summary>
        public static void initKq_Mon_Tb(DataTable tb)
        {
            tb.Columns.Add("id", typeof(int));
            foreach (string f in new string[] { "bh", "xm", "dw" })
                tb.Columns.Add(f, typeof(string));
            tb.Columns.Add("theYear", typeof(int));
            tb.Columns.Add("theMon", typeof(int));
            // DefaultValue false lets rows added without this field read as not weekend.
            tb.Columns.Add("WeekEndYn", typeof(bool)).DefaultValue = false;
            foreach (string f in new string[] { "ChiDaoCiShu", "ZaoTuiCiShu", "JiaBanCiShu", "JiaBanMinute", "chiDaoMinute", "zaoTuiMinute", "cqDays", "cqTimeSum" })
                tb.Columns.Add(f, typeof(int));
            for (int i = 1; i <= 31; i++)
                tb.Columns.Add("dayTimes" + i.ToString(), typeof(int));
            // dayLb is Int16 so that the values equal the short keys of the grid's combo columns.
            for (int i = 1; i <= 31; i++)
                tb.Columns.Add("dayLb" + i.ToString(), typeof(Int16));
            // One count column per attendance item key.
            foreach (short k in kqInit.KqXiangMuDict.Keys)
                tb.Columns.Add("kq" + k.ToString(), typeof(int));
            // kq0 is added after the item keys, so a key 0 in KqXiangMuDict would give a duplicate
            // column name and Columns.Add would throw.
            tb.Columns.Add("kq0", typeof(int));
        }
        /// <summary>
        ///  增加字段
        /// </summary>
        public static void AddDataColumn(DataTable tb, string colName, Type type, int maxLength)
        {
            // maxLength is not applied: YearKqFrm passes 30 for dw and bh, but dwName and kqBh hold
            // up to 50 characters, and a longer value would throw when the row is filled.
            tb.Columns.Add(new DataColumn(colName, type));
        }
    }
}
