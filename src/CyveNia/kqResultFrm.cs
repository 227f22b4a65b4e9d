/*
 * Shows daily attendance rows from a caller-supplied table in a virtual-mode grid, sorted by
 * department and then name. The user can edit the category, total minutes and memo columns. On
 * load, init builds two day-keyed holiday maps from the years found in the rows, puts holiday
 * notes in front of memos, builds the columns and sets the row count last. The cell handlers read
 * and write through the same sorted view, so grid row i is view row i. The toolbar passes the
 * whole table on for monthly generation, deletes rows, searches by name, exports and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using GlControl;
using System.Drawing;

namespace CyveNia
{
    public partial class kqResultFrm : Form
    {
        /// <summary>
        /// Must be set by the caller before the form loads, because init reads its DefaultView.
        /// </summary>
        public DataTable tbl;
        public Dictionary<string, int> bhDateBanciDict;
        /// <summary>
        /// The table's sorted default view; grid row indexes refer to this view, not to tbl.Rows.
        /// </summary>
        private DataView dv;
        /// <summary>
        /// Maps a day value from column rq to a holiday name for the holiday range; LegalHldDict
        /// holds the legal range and is checked first wherever both are used.
        /// </summary>
        private Dictionary<int, string> HldDict;
        private Dictionary<int, string> LegalHldDict;

        /// <summary>
        /// Parallel arrays indexed by column position, and the cell handlers look up
        /// fields[e.ColumnIndex], so all three must keep the same length and order as the grid
        /// columns.
        /// </summary>
        private string[] fields = { "dw", "bh", "xm", "rq", "week", "InDateA", "OutDateA", "InDateB", "OutDateB", "TotalMinute", "kqlb", "JiaBanMinute", "chiDaoMinute", "zaoTuiMinute", "KqCiShu", "KqLou", "memo" };
        private string[] colHeaders = { "部门", "员工编号", "姓名", "考勤日期", "星期", "签到时间1", "签退时间1", "签到时间2", "签退时间2", "出勤总分钟", "考勤类别", "加班时间", "迟到时间", "早退时间", "考勤次数", "漏打卡情况", "备注" };
        private int[] colWidths = { 100, 80, 100, 80, 30, 50, 50, 50, 50, 50, 60, 50, 50, 50, 50, 100, 100 };

        public kqResultFrm()
        {
            InitializeComponent();
        }

        private void kqResultFrm_Load(object sender, EventArgs e)
        {
            init();
        }

        /// <summary>
        /// Order matters: the view must exist before the holiday maps are built from its rows, and
        /// the maps before memos are prefixed and cells drawn. RowCount goes last because in
        /// virtual mode it starts CellValueNeeded.
        /// </summary>
        private void init()
        {
            this.Icon = Properties.Resources._3333;
            dv = tbl.DefaultView;
            dv.Sort = "dw Asc,xm Asc";

            GetHolidayData();
            SetKqDataMemo();

            initGrid();
            exGrid1.RowCount = dv.Count;
        }

        private void initGrid()
        {
            exGrid1.SuspendLayout();
            for (int i = 0; i < fields.Length; i++)
            {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                exGrid.exColPropertyClass ecp = new exGrid.exColPropertyClass();
                ecp.ColumnInputType = GridColumnInputType.TextColumm;
                col.ReadOnly = true;
                // Every column is read-only text except kqlb, an editable combo filled from
                // DataClass, memo, editable text up to 100, and TotalMinute, an editable integer
                // of at most 4 characters.
                if (fields[i] == "kqlb")
                {
                    DataGridViewComboBoxColumn comboCol = new DataGridViewComboBoxColumn();
                    col = comboCol;
                    ecp.ColumnInputType = GridColumnInputType.comboCol;
                    Dictionary<Int16, string> dict = DataClass.GetKqXiangMuDict();
                    DataClass.SetComboCol(comboCol, ecp, dict);
                    col.ReadOnly = false;
                }
                else if (fields[i] == "memo")
                {
                    ecp.ColMaxLength = 100;
                    col.ReadOnly = false;
                }
                else if (fields[i] == "TotalMinute")
                {
                    ecp.ColMaxLength = 4;
                    ecp.ColumnInputType = GridColumnInputType.intCol;
                    col.ReadOnly = false;
                }

                col.Name = fields[i];
                col.DataPropertyName = fields[i];
                col.HeaderText = colHeaders[i];
                col.Width = colWidths[i];
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                exGrid1.Columns.Add(col);
                exGrid1.ExColPros.Add(ecp);
            }
            exGrid1.ResumeLayout();
        }

        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // A legal-holiday day turns red even if it is also a holiday or weekend day, other
                // holiday days turn dark red, the remaining Saturdays and Sundays blue, and other
                // days keep the default color.
                if (fields[e.ColumnIndex] == "rq")
                {
                    int r1 = DataClass.GetIntValue(dv[e.RowIndex][fields[e.ColumnIndex]]);
                    DateTime d1 = KqClass.GetDateTimeFromRq(r1);
                    e.Value = d1.ToString("yyyy-MM-dd");

                    DayOfWeek w1 = d1.DayOfWeek;

                    if (this.LegalHldDict.ContainsKey(r1))
                    {
                        exGrid1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Red;
                    }
                    else if (this.HldDict.ContainsKey(r1))
                    {
                        exGrid1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.DarkRed;
                    }
                    else if (w1 == DayOfWeek.Saturday || w1 == DayOfWeek.Sunday)
                    {
                        exGrid1[e.ColumnIndex, e.RowIndex].Style.ForeColor = Color.Blue;
                    }
                }
                else if (fields[e.ColumnIndex] == "InDateA" || fields[e.ColumnIndex] == "InDateB" || fields[e.ColumnIndex] == "OutDateA" || fields[e.ColumnIndex] == "OutDateB")
                {
                    // A null time leaves e.Value unset, so the cell is blank; otherwise the stored
                    // integer minus one goes to HourMinuteStruct and its HHmm text is shown.
                    if (dv[e.RowIndex][fields[e.ColumnIndex]] != DBNull.Value)
                    {
                        int n1 = (int)dv[e.RowIndex][fields[e.ColumnIndex]];
                        HourMinuteStruct hm = new HourMinuteStruct(n1 - 1);
                        e.Value = hm.HHmm;
                    }
                }
                else
                {
                    e.Value = dv[e.RowIndex][fields[e.ColumnIndex]];
                }
            }
        }

        /// <summary>
        /// Writes the edit into the view row at the same index; kqlb and TotalMinute go through
        /// DataClass.GetIntValue first, while other columns store the value as given.
        /// </summary>
        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (fields[e.ColumnIndex] == "kqlb" || fields[e.ColumnIndex] == "TotalMinute")
            {
                dv[e.RowIndex][fields[e.ColumnIndex]] = DataClass.GetIntValue(e.Value);
            }
            else
            {
                dv[e.RowIndex][fields[e.ColumnIndex]] = e.Value;
            }
        }

        private void GetHolidayData()
        {
            HldDict = new Dictionary<int, string>();
            LegalHldDict = new Dictionary<int, string>();
            // Holidays are loaded for every year the rows fall in, so a table spanning the year
            // end gets the marks of both years; an empty table loads none.
            List<xmlData.HolidayData> hdlst = new List<xmlData.HolidayData>();
            HashSet<int> years = new HashSet<int>();
            foreach (DataRowView r in dv)
            {
                DateTime d1 = KqClass.GetDateTimeFromRq(DataClass.GetIntValue(r["rq"]));
                if (years.Add(d1.Year))
                    hdlst.AddRange(KqClass.GetHdlst(d1.Year));
            }
            // Each holiday adds its holiday start–end days to HldDict and its legal start–end days
            // to LegalHldDict.
            foreach (xmlData.HolidayData hd in hdlst)
            {
                int minRq = KqClass.GetRq(hd.HolidayStartDate);
                int maxRq = KqClass.GetRq(hd.HolidayEndDate);
                SetHldDict(ref HldDict, hd, minRq, maxRq);
                minRq = KqClass.GetRq(hd.LegalStartDate);
                maxRq = KqClass.GetRq(hd.LegalEndDate);
                SetHldDict(ref LegalHldDict, hd, minRq, maxRq);
            }
        }

        /// <summary>
        /// Adds every day from minRq to maxRq inclusive, so minRq 5 and maxRq 7 add days 5, 6 and
        /// 7, and nothing is added when minRq exceeds maxRq. A day already present keeps the name
        /// of the first holiday that added it.
        /// </summary>
        private void SetHldDict(ref Dictionary<int, string> dict, xmlData.HolidayData hd, int minRq, int maxRq)
        {
            for (int r1 = minRq; r1 <= maxRq; r1++)
            {
                if (!dict.ContainsKey(r1))
                {
                    dict.Add(r1, hd.Name);
                }
            }
        }

        /// <summary>
        /// Writes through the view into the rows of tbl, so the prefixes also reach the export and
        /// the table given to monthly generation. A day in both maps gets only the legal-holiday
        /// prefix.
        /// </summary>
        private void SetKqDataMemo()
        {
            foreach (DataRowView r in dv)
            {
                int rq = DataClass.GetIntValue(r["rq"]);
                if (this.LegalHldDict.ContainsKey(rq))
                {
                    r["memo"] = LegalHldDict[rq] + "-法定节假日加班 " + r["memo"].ToString();
                }
                else if (this.HldDict.ContainsKey(rq))
                {
                    r["memo"] = HldDict[rq] + "-假日上班 " + r["memo"].ToString();
                }
            }
        }

        private void MakeMonKq_toolStripButton_Click(object sender, EventArgs e)
        {
            // An empty table opens nothing. The dialog gets the whole table in its stored order
            // rather than the sorted view, along with bhDateBanciDict.
            if (this.tbl.Rows.Count > 0)
            {
                Mon_ResultFrm ufrm = new Mon_ResultFrm();
                ufrm.bhDateBanciDict = bhDateBanciDict;
                ufrm.MakeMonKq(tbl);
                ufrm.ShowDialog();
                ufrm.Dispose();
            }
        }

        private void kqResultFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.tbl = null;
            bhDateBanciDict = null;
        }

        private void Delete_toolStripButton_Click(object sender, EventArgs e)
        {
            DataClass.DeleteRows(tbl, exGrid1, null);
        }

        /// <summary>
        /// A new map is built on each click, with xm as its only entry, before exFind runs.
        /// </summary>
        private void Find_toolStripButton_Click(object sender, EventArgs e)
        {
            exGrid1.ExFindColValues = new Dictionary<string, string>();
            exGrid1.ExFindColValues.Add("xm", "姓名");
            exGrid1.exFind();
        }

        private void Exit_toolStripButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ExportData_ToolStripButton_Click(object sender, EventArgs e)
        {
            exGrid1.ExportToExcel();
        }
    }
}
