/*
 * Shows and edits one month of attendance, one row per worker, in a virtual-mode grid that reads
 * and writes a DataView over a table loaded for the chosen year and month. The display selector
 * switches between three layouts, all built by initGrid: a per-day attendance type code, per-day
 * times stored in minutes but shown and typed in hours, and per-type day counts. GridFields maps
 * each grid column index to its data field, and the cell value events use it to reach dv. Edits
 * update the row's totals at once and set flags that control recounting and the save question
 * before reloading or closing. A timer delays the status-bar sum when a large selection is made.
 */
using GlControl;
using CyveNia.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;

namespace CyveNia
{
    public partial class MonKqFrm : Form
    {
        /// <summary>
        /// True until init has filled the selectors. Selection events raised while they are filled
        /// reach LoadData and the display handler, which return early while it is set, so the month
        /// is loaded only once, at the end of init.
        /// </summary>
        private bool initYn = true;
        /// <summary>
        /// Boundary compared with grid column indexes. Columns 0 to 3 are department, number, name
        /// and a total in the type and count layouts, so type-view checks use greater than 3. The
        /// time layout's total and minute columns start at index 3 and are treated as numeric like
        /// the days.
        /// </summary>
        private const int DayStartCol = 3;
        /// <summary>
        /// Names of the table's own MonKq columns, taken from column 4 onward of the first loaded
        /// table (after dw, bh, xm and dwId) and before the kq count columns are added. It is built
        /// once and passed to DataClass.SaveData as the fields to save.
        /// </summary>
        private HashSet<string> FieldDict;
        /// <summary>
        /// Default view of MonKq_tb; grid row N is row N of this view, so its RowFilter decides
        /// which workers the grid shows.
        /// </summary>
        private DataView dv;
        private DataTable MonKq_tb;
        private List<string> nyLst;
        /// <summary>
        /// Data field name for each grid column, in column order; the cell events look up
        /// GridFields[e.ColumnIndex], so it must be rebuilt together with the columns.
        /// </summary>
        private List<string> GridFields;
        private int currentYear;
        private int currentMonth;
        private int MaxDays;
        /// <summary>
        /// Selected layout: 0 is day type codes, 1 is day times, 2 is counts per type.
        /// </summary>
        private int ShowIndex;
        /// <summary>
        /// Set when a day type is edited; the counts layout recounts only while it is set, and
        /// ReportAllCq clears it.
        /// </summary>
        private bool KqlbChangeYn;
        /// <summary>
        /// Marks unsaved edits; it triggers the save question before a reload or close.
        /// </summary>
        private bool DataChangeYn;
        private System.Timers.Timer SumTimer;
        /// <summary>
        /// Set on every current-cell change so that a delayed selection sum already running stops.
        /// </summary>
        private bool SumStopYn;

        public MonKqFrm()
        {
            this.InitializeComponent();
        }
        private void MonKqFrm_Load(object sender, EventArgs e)
        {
            this.init();
        }
        /// <summary>
        /// The selectors are filled while initYn is still true, so their selection events load
        /// nothing. Then the flag is cleared and the timer is built before LoadData, so the
        /// current-cell handler that loading can raise finds it, and the chosen month is loaded
        /// once.
        /// </summary>
        private void init()
        {
            this.Icon = Resources._3333;
            KqClass.FillDwCombox(this.Dw_toolStripComboBox.ComboBox);
            this.FillNyCombox();
            this.FillKqLbCombox();
            // During init this only sets ShowIndex and the write button; its handler returns
            // before building columns because initYn is still set.
            this.Show_comboBox.SelectedIndex = 0;
            this.initYn = false;
            this.initSumTimer();
            this.LoadData();
        }
        /// <summary>
        /// Rebuilds the grid columns and GridFields for the current ShowIndex, MaxDays and month.
        /// Layouts 0 and 1 add one column per day after the fixed columns. Layout 2 adds one
        /// integer column per attendance type, named kq plus the type's code, and kq0 for blank
        /// days, matching the count columns LoadMonData adds to the table.
        /// </summary>
        private void initGrid()
        {
            this.GridFields = new List<string>();
            int[] widthList1 = new int[4] { 80, 80, 80, 50 };
            string[] colList1 = new string[4] { "dw", "bh", "xm", "cqDays" };
            string[] headList1 = new string[4] { "部门", "员工编号", "姓名", "出勤天数" };
            GridColumnInputType[] inputTypeList1 = new GridColumnInputType[4] { GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, default(GridColumnInputType) };
            int[] widthList2 = new int[8] { 80, 80, 80, 80, 50, 50, 50, 50 };
            string[] colList2 = new string[7] { "dw", "bh", "xm", "cqTimeSum", "JiaBanMinute", "chiDaoMinute", "zaoTuiMinute" };
            string[] headList2 = new string[7] { "部门", "员工编号", "姓名", "出勤时间", "加班时间", "迟到时间", "早退时间" };
            GridColumnInputType[] inputTypeList2 = new GridColumnInputType[7] { GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.Decimal, GridColumnInputType.Decimal, GridColumnInputType.Decimal, GridColumnInputType.Decimal };
            int[] widthList3 = new int[5] { 80, 80, 80, 80, 50 };
            string[] colList3 = new string[4] { "dw", "bh", "xm", "cqDays" };
            string[] headList3 = new string[4] { "部门", "员工编号", "姓名", "出勤天数" };
            GridColumnInputType[] inputTypeList3 = new GridColumnInputType[4] { GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, default(GridColumnInputType) };
            this.exGrid1.SuspendLayout();
            this.exGrid1.Columns.Clear();
            this.exGrid1.ExColPros.Clear();
            if (this.ShowIndex == 0)
            {
                for (int index = 0; index < colList1.Length; ++index)
                    FunctionsClass.AddCol(colList1[index], headList1[index], widthList1[index], inputTypeList1[index], this.GridFields, this.exGrid1);
            }
            else if (this.ShowIndex == 1)
            {
                for (int index = 0; index < colList2.Length; ++index)
                    FunctionsClass.AddCol(colList2[index], headList2[index], widthList2[index], inputTypeList2[index], this.GridFields, this.exGrid1);
            }
            else
            {
                for (int index = 0; index < colList3.Length; ++index)
                    FunctionsClass.AddCol(colList3[index], headList3[index], widthList3[index], inputTypeList3[index], this.GridFields, this.exGrid1);
            }
            // Day columns are built only for the first two layouts, one per day up to MaxDays, so
            // a 30-day month gets Day1 to Day30.
            if (this.ShowIndex < 2)
            {
                Dictionary<short, string> kqXiangMuDict = DataClass.GetKqXiangMuDict();
                for (int index = 1; index <= this.MaxDays; ++index)
                {
                    DataGridViewColumn gridViewColumn = null;
                    exGrid.exColPropertyClass exColPropertyClass = new exGrid.exColPropertyClass();
                    if (this.ShowIndex == 0)
                    {
                        // In the type layout each day is a combo column bound to dayLbN that
                        // offers the attendance types from DataClass.GetKqXiangMuDict.
                        gridViewColumn = new DataGridViewComboBoxColumn();
                        exColPropertyClass.ColumnInputType = GridColumnInputType.comboCol;
                        DataClass.SetComboCol((DataGridViewComboBoxColumn)gridViewColumn, exColPropertyClass, kqXiangMuDict);
                        gridViewColumn.DataPropertyName = "dayLb" + index.ToString();
                    }
                    else
                    {
                        // In the time layout each day is a decimal text column over dayTimesN, up
                        // to 8 characters long.
                        gridViewColumn = new DataGridViewTextBoxColumn();
                        gridViewColumn.DataPropertyName = "dayTimes" + index.ToString();
                        exColPropertyClass.ColumnInputType = GridColumnInputType.Decimal;
                        exColPropertyClass.ColMaxLength = 8;
                    }
                    gridViewColumn.ReadOnly = false;
                    gridViewColumn.Name = "Day" + index.ToString();
                    this.GridFields.Add(gridViewColumn.DataPropertyName);
                    // The header shows the day number and the weekday name, separated by blank
                    // lines, and Saturday and Sunday columns get blue text; if the 1st is a
                    // Saturday, Day1, Day2, Day8 and Day9 turn blue.
                    DateTime dateTime = new DateTime(this.currentYear, this.currentMonth, index);
                    DayOfWeek dayOfWeek = dateTime.DayOfWeek;
                    string week = kqInit.WeekDict[dayOfWeek];
                    gridViewColumn.HeaderText = index.ToString() + "\r\n\r\n" + week;
                    if (dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday)
                    {
                        gridViewColumn.HeaderCell.Style.ForeColor = Color.Blue;
                        gridViewColumn.DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    gridViewColumn.Width = 35;
                    gridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.exGrid1.Columns.Add(gridViewColumn);
                    this.exGrid1.ExColPros.Add(exColPropertyClass);
                }
                // Holidays are marked only after all day columns exist.
                KqClass.SetHolidayCol(this.currentYear, this.currentMonth, this.exGrid1);
            }
            if (this.ShowIndex == 2)
            {
                foreach (KeyValuePair<short, KqXiangMuStruct> keyValuePair in kqInit.KqXiangMuDict)
                {
                    string colName = "kq" + keyValuePair.Key.ToString();
                    FunctionsClass.AddCol(colName, keyValuePair.Value.kqName, 40, GridColumnInputType.intCol, this.GridFields, this.exGrid1);
                }
                // kq0 comes after the per-type columns, so the blank count is the last column.
                FunctionsClass.AddCol("kq0", "空白", 40, GridColumnInputType.intCol, this.GridFields, this.exGrid1);
            }
            this.exGrid1.ResumeLayout();
        }
        /// <summary>
        /// Binds the type selector to the attendance types, with the short code as each item's
        /// value and the name as its text; SetSelectCellsKqLb writes the selected code.
        /// </summary>
        private void FillKqLbCombox()
        {
            Dictionary<short, string> xiangMuDict = DataClass.GetKqXiangMuDict();
            BindingSource bindingSource = new BindingSource();
            bindingSource.DataSource = xiangMuDict;
            ComboBox comboBox = this.KqLb_ToolStripComboBox.ComboBox;
            comboBox.DataSource = bindingSource;
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
        }
        /// <summary>
        /// Recomputes the time total for each row in dv; rows hidden by the filter are not
        /// enumerated.
        /// </summary>
        private void MakeCqTimeSum()
        {
            foreach (DataRowView drv in this.dv)
                this.MakeOneCqTime(drv);
        }
        /// <summary>
        /// Sums the row's day minutes into cqTimeSum after rounding each day to the tenth of an
        /// hour the grid shows, so the total matches the visible hours: 100 minutes becomes 1.7
        /// hours and counts as 102. It reads dayTimes1 to dayTimes31 whatever the month's length,
        /// so the table must carry all 31 fields.
        /// </summary>
        private void MakeOneCqTime(DataRowView drv)
        {
            int cqTime = 0;
            for (int index = 1; index <= 31; ++index)
            {
                string fldName = "dayTimes" + index.ToString();
                decimal times = DataClass.GetDecimalValue(drv[fldName]);
                decimal hours = Math.Round(times / 60M, 1, MidpointRounding.AwayFromZero);
                decimal minutes = Math.Round(hours * 60M, 0, MidpointRounding.AwayFromZero);
                cqTime += DataClass.GetIntValue(minutes);
            }
            drv["cqTimeSum"] = cqTime;
        }
        private void MakeAllCqDays()
        {
            foreach (DataRowView drv in this.dv)
                this.MakeOneCqDays(drv);
        }
        /// <summary>
        /// Counts into cqDays the days, across all 31 dayLb fields, whose code is a known
        /// attendance type with cqLb equal to 1; blank, unknown and other types add nothing.
        /// </summary>
        private void MakeOneCqDays(DataRowView drv)
        {
            int cqDays = 0;
            for (int index = 1; index <= 31; ++index)
            {
                string fldName = "dayLb" + index.ToString();
                short kqlb = DataClass.GetShortValue(drv[fldName]);
                KqXiangMuStruct kqXiangMuStruct;
                if (kqInit.KqXiangMuDict.TryGetValue(kqlb, out kqXiangMuStruct) && kqXiangMuStruct.cqLb == 1)
                    ++cqDays;
            }
            drv["cqDays"] = cqDays;
        }
        /// <summary>
        /// Recounts the per-type columns for each row in dv, then clears KqlbChangeYn; rows hidden
        /// by the department filter are not recounted.
        /// </summary>
        private void ReportAllCq()
        {
            foreach (DataRowView drv in this.dv)
                this.ReportOneCq(drv);
            this.KqlbChangeYn = false;
        }
        /// <summary>
        /// Counts that already hold a value are reset to 0, but cells never counted stay DBNull.
        /// After the first count a type with no days stays blank, while a recount shows 0 where a
        /// type had days before. Only days up to MaxDays are counted.
        /// </summary>
        private void ReportOneCq(DataRowView drv)
        {
            foreach (KeyValuePair<short, KqXiangMuStruct> keyValuePair in kqInit.KqXiangMuDict)
            {
                string colName = "kq" + keyValuePair.Key.ToString();
                if (drv[colName] != DBNull.Value)
                    drv[colName] = 0;
            }
            if (drv["kq0"] != DBNull.Value)
                drv["kq0"] = 0;
            for (int index = 1; index <= this.MaxDays; ++index)
            {
                string fldName = "dayLb" + index.ToString();
                short kqlb = DataClass.GetShortValue(drv[fldName]);
                // Each day adds one to the column named after its type code, so a day with code 0
                // is counted in kq0, the blank column. A code no longer among the types has no
                // column and is not counted.
                string colName = "kq" + kqlb.ToString();
                if (!this.MonKq_tb.Columns.Contains(colName))
                    continue;
                // Adds one to the current value, so three days of code 2 give kq2 a value of 3.
                drv[colName] = DataClass.GetIntValue(drv[colName]) + 1;
            }
        }
        /// <summary>
        /// Lists each year and month that has MonKq rows, oldest first, as yyyyMM with the month
        /// padded to two digits (year 2024 and month 3 give 202403). Selecting the first entry
        /// raises NyComboBox_SelectedIndexChanged, which does nothing during init.
        /// </summary>
        private void FillNyCombox()
        {
            this.nyLst = new List<string>();
            string strSql = "Select theYear,theMon From MonKq Group By theYear,theMon Order By theYear,theMon";
            DataTable dataTable = DbHelp.FillTable(strSql);
            foreach (DataRowView drv in dataTable.DefaultView)
            {
                int theMon = DataClass.GetIntValue(drv["theMon"]);
                this.nyLst.Add(drv["theYear"].ToString() + theMon.ToString("D2"));
            }
            this.NyComboBox.Items.AddRange(this.nyLst.ToArray());
            // With no saved months nothing is selected, and the empty text makes LoadData fall
            // back to the current month.
            if (this.NyComboBox.Items.Count <= 0)
                return;
            this.NyComboBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Reloads the selected month. It offers to save pending edits, works out the year, month
        /// and MaxDays, reloads the table, rebuilds the columns, reapplies the department filter
        /// and sets the row count.
        /// </summary>
        private void LoadData()
        {
            if (this.initYn)
                return;
            if (this.DataChangeYn && MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                this.SaveData();
            // The row count goes to 0 first so the virtual grid stops reading from the old view
            // while the table and columns are replaced.
            this.exGrid1.RowCount = 0;
            // NyComboBox text is the "yyyyMM" form that FillNyCombox builds, so the year and month
            // come from fixed positions. For example, "202403" gives year 2024 and month 3. With no
            // month saved yet it is empty, and the current month is shown (no rows).
            string ny = this.NyComboBox.Text == "" ? DateTime.Today.ToString("yyyyMM") : this.NyComboBox.Text;
            this.currentYear = DataClass.GetIntValue(ny.Substring(0, 4));
            this.currentMonth = DataClass.GetIntValue(ny.Substring(4, 2));
            this.MaxDays = DateTime.DaysInMonth(this.currentYear, this.currentMonth);
            this.LoadMonData();
            // Unsaved edits of the previous month are gone once it is reloaded.
            this.DataChangeYn = false;
            if (this.ShowIndex == 2 && this.KqlbChangeYn)
                this.ReportAllCq();
            this.initGrid();
            // LoadMonData gives a new view with no filter, so a chosen department has to be
            // filtered again here.
            if (string.IsNullOrEmpty(this.dv.RowFilter) && this.Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
                this.DwFilterData();
            this.exGrid1.RowCount = this.dv.Count;
            this.Info_toolStripStatusLabel.Text = "共" + this.dv.Count.ToString() + "人";
        }
        /// <summary>
        /// Filters dv to the selected department's dwId, for example dwId=5; index 0 of the
        /// department list shows everyone. Because dv is still null before the first load, a
        /// department change then does nothing.
        /// </summary>
        private void DwFilterData()
        {
            if (this.dv == null)
                return;
            // Rows leave the grid before the filter changes, and the count is then taken from the
            // filtered view.
            this.exGrid1.RowCount = 0;
            if (this.Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
            {
                int dwId = DataClass.GetIntValue(this.Dw_toolStripComboBox.ComboBox.SelectedValue);
                this.dv.RowFilter = "dwId=" + dwId.ToString();
            }
            else
                this.dv.RowFilter = "";
            this.exGrid1.RowCount = this.dv.Count;
            this.Info_toolStripStatusLabel.Text = "共" + this.dv.Count.ToString() + "人";
        }
        /// <summary>
        /// Loads the month's MonKq rows with each worker's number, name and department id, and
        /// takes the department name through a left join so workers without a department still
        /// appear. The inner join leaves out rows with no matching worker. Rows come sorted by
        /// department id and then name. Column order is dw, bh, xm, dwId, then the MonKq columns,
        /// which FieldDict relies on.
        /// </summary>
        private void LoadMonData()
        {
            string strSql = "Select d.dwName As dw ,k.* From (Select w.kqbh As bh,w.xm,w.dwId,m.* From MonKq As m Inner Join workers As w On m.workerId=w.id Where theYear={0} And theMon={1}) As k Left Join dwInfo As d On (k.dwId=d.id) Order By k.dwId,k.xm";
            this.MonKq_tb = DbHelp.FillTable(string.Format(strSql, this.currentYear, this.currentMonth));
            this.dv = this.MonKq_tb.DefaultView;
            if (this.FieldDict == null)
            {
                this.FieldDict = new HashSet<string>();
                for (int index = 4; index < this.MonKq_tb.Columns.Count; ++index)
                    this.FieldDict.Add(this.MonKq_tb.Columns[index].ColumnName);
            }
            // Count columns are added after FieldDict is taken, so they are not saved: one int
            // column per attendance type plus kq0, filled by ReportAllCq.
            foreach (KeyValuePair<short, KqXiangMuStruct> keyValuePair in kqInit.KqXiangMuDict)
            {
                this.MonKq_tb.Columns.Add(new DataColumn("kq" + keyValuePair.Key.ToString(), typeof(int)));
            }
            this.MonKq_tb.Columns.Add(new DataColumn("kq0", typeof(int)));
            this.ReportAllCq();
        }
        /// <summary>
        /// Writes the chosen type code into selected cells from DayStartCol onward whose value
        /// reads as 0 through GetShortValue, leaving cells that already have a type unchanged.
        /// Setting Value on a virtual-mode grid cell raises CellValuePushed, which stores the code
        /// in dv, recounts cqDays and marks the data changed.
        /// </summary>
        private void SetSelectCellsKqLb()
        {
            if (this.KqLb_ToolStripComboBox.SelectedIndex <= -1 || this.exGrid1.GetCellCount(DataGridViewElementStates.Selected) <= 0)
                return;
            short kqlb = DataClass.GetShortValue(this.KqLb_ToolStripComboBox.ComboBox.SelectedValue);
            foreach (DataGridViewCell selectedCell in this.exGrid1.SelectedCells)
            {
                if (selectedCell.ColumnIndex >= DayStartCol && DataClass.GetShortValue(selectedCell.Value) == 0)
                    selectedCell.Value = kqlb;
            }
        }
        /// <summary>
        /// Clearing the current cell first ends any cell edit, so a value being typed is pushed
        /// into dv before the table is written. DataClass.SaveData gets the table name, the key
        /// column id and FieldDict, and afterwards the row count is reset from dv and the grid
        /// repainted.
        /// </summary>
        private void SaveData()
        {
            this.exGrid1.CurrentCell = null;
            DataClass.SaveData(this.MonKq_tb, "MonKq", "id", this.FieldDict);
            this.exGrid1.RowCount = this.dv.Count;
            this.exGrid1.Refresh();
            this.DataChangeYn = false;
        }
        /// <summary>
        /// Deletes the selected rows through DataClass.DeleteRows with the grid disabled meanwhile;
        /// nothing happens when no row is selected.
        /// </summary>
        private void Delete()
        {
            if (this.exGrid1.SelectedRows.Count == 0)
                return;
            this.exGrid1.Enabled = false;
            DataClass.DeleteRows(this.MonKq_tb, this.exGrid1, null);
            this.exGrid1.Enabled = true;
        }
        private void initSumTimer()
        {
            this.SumTimer = new System.Timers.Timer();
            // The timer fires once, 200 ms after the last selection change. Its Elapsed is raised
            // on the UI thread through the form, so the grid is read there; CalcCellsKqDay is
            // still told it is a timed sum, which a newer selection may stop.
            this.SumTimer.SynchronizingObject = this;
            this.SumTimer.AutoReset = false;
            this.SumTimer.Interval = 200.0;
            this.SumTimer.Elapsed += new ElapsedEventHandler(this.SumTimer_Elapsed);
        }
        private void SumTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            this.CalcCellsKqDay(true);
        }
        private void exGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
            // Each selection change stops the pending timer and sets SumStopYn, which makes a
            // delayed sum give up.
            this.SumTimer.Enabled = false;
            this.SumStopYn = true;
            // Sums only when the current cell is a value column: above index 3 in the type layout,
            // or from index 3 in the time and count layouts; otherwise the label keeps its text.
            if ((this.ShowIndex != 0 || this.exGrid1.CurrentCellAddress.X <= DayStartCol) && ((this.ShowIndex != 1 || this.exGrid1.CurrentCellAddress.X < DayStartCol) && (this.ShowIndex != 2 || this.exGrid1.CurrentCellAddress.X <= DayStartCol - 1)))
                return;
            // More than 50 selected cells are summed by the timer 200 ms later, with SumStopYn
            // cleared just before so the delayed sum runs unless another change comes first.
            // Smaller selections are summed at once.
            if (this.exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 50)
            {
                this.SumStopYn = false;
                this.SumTimer.Enabled = true;
            }
            else
                this.CalcCellsKqDay(false);
        }
        /// <summary>
        /// Sums the selected cells into the right status label. The type layout counts cells per
        /// type code, and the other layouts add the values that CellValueNeeded supplies, which are
        /// hours in the time layout. An exception during the pass, or a selected cell outside the
        /// value columns in the first two layouts, leaves the label unchanged.
        /// </summary>
        private void CalcCellsKqDay(bool otherThreadYn)
        {
            bool calcYn = true;
            decimal sumVal = 0M;
            Dictionary<short, IntStringClass> tjInfo = new Dictionary<short, IntStringClass>();
            try
            {
                foreach (DataGridViewCell dataGridViewCell in this.exGrid1.SelectedCells)
                {
                    int rowIndex = dataGridViewCell.RowIndex;
                    int columnIndex = dataGridViewCell.ColumnIndex;
                    // A newer selection change has made this delayed sum obsolete.
                    if (this.SumStopYn && otherThreadYn)
                    {
                        calcYn = false;
                        break;
                    }
                    if (this.ShowIndex == 0 && columnIndex <= DayStartCol || this.ShowIndex == 1 && columnIndex < DayStartCol)
                    {
                        calcYn = false;
                        break;
                    }
                    if (this.ShowIndex == 0)
                    {
                        short dayLb = 0;
                        if (this.dv[rowIndex][this.GridFields[columnIndex]] != DBNull.Value)
                            dayLb = Convert.ToInt16(this.dv[rowIndex][this.GridFields[columnIndex]]);
                        // The first time a code is seen its count starts at 1 under the label 其他.
                        // Code 0 is relabelled as blank and known codes take their type name, so
                        // only an unknown code keeps 其他.
                        if (!tjInfo.ContainsKey(dayLb))
                        {
                            IntStringClass iss = new IntStringClass(1, "其他");
                            if (dayLb == 0)
                            {
                                iss.Value = "空白";
                            }
                            else
                            {
                                KqXiangMuStruct kqXiangMuStruct;
                                if (kqInit.KqXiangMuDict.TryGetValue(dayLb, out kqXiangMuStruct))
                                    iss.Value = kqXiangMuStruct.kqName;
                            }
                            tjInfo.Add(dayLb, iss);
                        }
                        else
                            ++tjInfo[dayLb].Code;
                    }
                    else if (this.ShowIndex >= 1)
                        sumVal += DataClass.GetDecimalValue(dataGridViewCell.Value);
                }
            }
            catch
            {
                calcYn = false;
            }
            if (calcYn)
            {
                string txt = "";
                if (this.ShowIndex == 0)
                {
                    txt = "出勤情况：";
                    // Codes are listed in ascending order with the blank count last, and the
                    // trailing comma is cut off. Selecting codes 2, 2 and 0 gives type 2's name
                    // with 2 days, then blank with 1 day.
                    List<short> list = tjInfo.Keys.ToList();
                    list.Sort();
                    foreach (short kqlb in list)
                    {
                        if (kqlb > 0)
                            txt = txt + tjInfo[kqlb].Value + ":" + tjInfo[kqlb].Code.ToString() + " 天,";
                    }
                    if (list.Count > 0 && list[0] == 0)
                        txt = txt + tjInfo[0].Value + ":" + tjInfo[0].Code.ToString() + " 天,";
                    txt = txt.Substring(0, txt.Length - 1);
                }
                else if (this.ShowIndex == 1)
                {
                    txt = "共出勤: " + sumVal.ToString() + " 小时";
                }
                else if (this.ShowIndex == 2)
                {
                    txt = "共计: " + sumVal.ToString() + " 天";
                }
                if (otherThreadYn)
                {
                    // A timed sum updates the label through Invoke, which on the UI thread runs at
                    // once.
                    this.Main_statusStrip.Invoke((Action)(() => this.Count_toolStripStatusLabel.Text = txt));
                }
                else
                {
                    this.Count_toolStripStatusLabel.Text = txt;
                }
            }
        }
        private void NyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadData();
        }
        /// <summary>
        /// Supplies each cell from dv through GridFields. In the time layout, columns from
        /// DayStartCol onward hold minutes and are shown as hours, rounded half away from zero to
        /// one decimal, so 485 minutes shows as 8.1. DBNull passes through unchanged, and a value
        /// that rounds to 0 or less leaves the cell empty.
        /// </summary>
        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            if (this.ShowIndex == 0)
            {
                e.Value = this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]];
            }
            else if (this.ShowIndex == 1)
            {
                if (e.ColumnIndex >= DayStartCol && this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]] != DBNull.Value)
                {
                    decimal times = DataClass.GetDecimalValue(this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]]);
                    decimal hours = Math.Round(times / 60M, 1, MidpointRounding.AwayFromZero);
                    if (hours > 0M)
                    {
                        e.Value = hours;
                        return;
                    }
                }
                else
                {
                    e.Value = this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]];
                    return;
                }
            }
            else
                e.Value = this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]];
        }
        /// <summary>
        /// Writes an edited cell back to dv. Columns before DayStartCol are never written, and
        /// edits in the count layout are dropped.
        /// </summary>
        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex < DayStartCol)
                return;
            if (this.ShowIndex == 0)
            {
                // The code is stored as an int, the row's cqDays is recomputed and its cell
                // repainted; KqlbChangeYn makes the count layout recount the next time it is
                // shown.
                this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]] = DataClass.GetIntValue(e.Value);
                this.MakeOneCqDays(this.dv[e.RowIndex]);
                this.exGrid1.InvalidateCell(this.exGrid1["cqDays", e.RowIndex]);
                this.KqlbChangeYn = true;
                this.DataChangeYn = true;
            }
            else
            {
                if (this.ShowIndex != 1)
                    return;
                // Typed hours are stored as whole minutes, so 7.5 becomes 450, and then cqTimeSum
                // is recomputed and repainted.
                decimal hours = DataClass.GetDecimalValue(e.Value);
                decimal times = Math.Round(hours * 60M, 0, MidpointRounding.AwayFromZero);
                this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]] = DataClass.GetDecimalValue(times);
                this.MakeOneCqTime(this.dv[e.RowIndex]);
                this.exGrid1.InvalidateCell(this.exGrid1["cqTimeSum", e.RowIndex]);
                this.DataChangeYn = true;
            }
        }
        /// <summary>
        /// Conversion errors are logged to the console and cancelled; because this handler exists,
        /// the grid's default error dialog is not shown.
        /// </summary>
        private void exGrid1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Console.WriteLine("colIndex:{0},ex:{1}", e.ColumnIndex, e.Exception.Message);
            e.Cancel = true;
        }
        /// <summary>
        /// The grid is emptied first because its columns and GridFields are about to change, and
        /// the write button works only in the type layout. During init only ShowIndex and the
        /// button are set. Counts are refreshed first if types were edited since the last count.
        /// </summary>
        private void Show_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.exGrid1.RowCount = 0;
            this.ShowIndex = this.Show_comboBox.SelectedIndex;
            this.WriteSelectCells_ToolStripButton.Enabled = this.ShowIndex == 0;
            if (this.initYn)
                return;
            if (this.ShowIndex == 2 && this.KqlbChangeYn)
                this.ReportAllCq();
            this.initGrid();
            this.exGrid1.RowCount = this.dv.Count;
        }
        /// <summary>
        /// Colours the type layout's day cells with their type's colour; empty cells and code 0
        /// keep the default.
        /// </summary>
        private void exGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this.ShowIndex != 0 || e.ColumnIndex <= DayStartCol || this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]] == DBNull.Value)
                return;
            short kqlb = Convert.ToInt16(this.dv[e.RowIndex][this.GridFields[e.ColumnIndex]]);
            if (kqlb == 0)
                return;
            KqXiangMuStruct kqXiangMuStruct;
            // A colour of zero means no colour has been set for the type, so the default colour is
            // kept, as it is for a code no longer among the types.
            if (kqInit.KqXiangMuDict.TryGetValue(kqlb, out kqXiangMuStruct) && kqXiangMuStruct.kqColor != Color.FromArgb(0))
            {
                e.CellStyle.ForeColor = kqXiangMuStruct.kqColor;
                e.FormattingApplied = true;
            }
        }
        private void WriteSelectCells_ToolStripButton_Click(object sender, EventArgs e)
        {
            this.SetSelectCellsKqLb();
        }
        private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DwFilterData();
        }
        /// <summary>
        /// Frees the table and the timer once the form has closed.
        /// </summary>
        private void MonKqFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.MonKq_tb.Dispose();
            this.SumTimer.Close();
            this.SumTimer.Dispose();
        }
        private void SaveData_toolStripButton_Click(object sender, EventArgs e)
        {
            this.SaveData();
        }
        /// <summary>
        /// Deletes through DataClass.DeleteRows and marks the data changed, so the save question
        /// comes up later.
        /// </summary>
        private void DeletetoolStripButton_Click(object sender, EventArgs e)
        {
            DataClass.DeleteRows(this.MonKq_tb, this.exGrid1, null);
            this.DataChangeYn = true;
        }
        private void Exit_toolStripButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Offers to save unsaved edits; answering no closes the form without saving.
        /// </summary>
        private void MonKqFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.DataChangeYn || MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                return;
            this.SaveData();
        }
        private void Find_toolStripButton_Click(object sender, EventArgs e)
        {
            // Gives the grid's find the xm column under the heading 姓名 before searching.
            this.exGrid1.ExFindColValues = new Dictionary<string, string>();
            this.exGrid1.ExFindColValues.Add("xm", "姓名");
            this.exGrid1.exFind();
        }
        private void ExportData_ToolStripButton_Click(object sender, EventArgs e)
        {
            this.exGrid1.ExportToExcel();
        }
    }
}
