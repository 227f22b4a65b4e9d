/*
 * Shows a chosen worker's monthly attendance records next to a list of active workers, with
 * filters by department and year and three display modes. Both grids run in virtual mode. WorkerTb
 * feeds the left list, and KqTb, seen through dv, feeds the right grid. GridFields follows the
 * right grid's column order, so a column index maps to a data field. Entering a worker row reloads
 * KqTb for that worker and fills per-code day counters. Changing the selection in the right grid
 * sums the selected cells into the status bar, either at once or through a one-shot timer for
 * large selections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Timers;

namespace CyveNia
{
    public partial class kqHistroyFrm : Form
    {
        private const int DayStartCol = 2;      //从第几列开始为日期

        /// <summary>
        /// Holds the current worker's MonKq rows, plus one Int32 counter column per attendance code
        /// and kq0 for blank days. It is built once, then cleared and refilled for each worker.
        /// </summary>
        private DataTable KqTb=null;
        /// <summary>
        /// KqTb's default view, kept for the form's life so the year RowFilter survives reloads.
        /// Every right-grid row index refers to it.
        /// </summary>
        private DataView dv = null;
        private DataTable WorkerTb = null;
        /// <summary>
        /// Data field name for each right-grid column, in the same order as exGrid1.Columns. It is
        /// rebuilt with the columns in initGrid.
        /// </summary>
        private List<string> GridFields = null;

        /// <summary>
        /// Follows Show_comboBox.SelectedIndex. Value 2 shows the per-code day counts.
        /// </summary>
        private int ShowIndex = 0;              //指示显示类别 0:显示考勤类别，1：显示考勤时间
        /// <summary>
        /// Index into WorkerTb.DefaultView, so it refers to the filtered view, not the table. It is
        /// -1 until a row is entered.
        /// </summary>
        private int CurrentRowIndex = -1;       //左边选择行

        private System.Timers.Timer SumTimer = null;
        private bool SumStopYn = false;         //停止计算标志

        public kqHistroyFrm()
        {
            InitializeComponent();
        }

        private void kqHistroyFrm_Load(object sender, EventArgs e)
        {
            init();
        }

        /// <summary>
        /// Order matters here: dv must exist before Show_comboBox.SelectedIndex = 0 and
        /// FillYearCombox raise their change handlers, since both handlers work through dv.
        /// DwFilter does nothing until LoadWokersTb has loaded WorkerTb.
        /// </summary>
        private void init()
        {
            this.Icon = CyveNia.Properties.Resources._3333;
            initSumTimer();
            initGrid();
            InitKqMxTb();

            Show_comboBox.SelectedIndex = 0;
            KqClass.FillDwCombox(Dw_toolStripComboBox.ComboBox);
            FillYearCombox();
            LoadWokersTb();
        }

        private void InitKqMxTb()
        {
            // The always-false condition returns no rows, so only the MonKq column layout is
            // loaded.
            string mxsql = "Select * From MonKq Where 1<>1";
            KqTb = DbHelp.FillSchemaTable(mxsql);
            DataColumn dcol = null;
            foreach (KeyValuePair<short, KqXiangMuStruct> vp in kqInit.KqXiangMuDict)
            {
                // Counter columns are named kq plus the code, the same names that ReportOneCq
                // writes and that mode 2 shows.
                dcol = new DataColumn("kq" + vp.Key.ToString(), typeof(Int32));
                KqTb.Columns.Add(dcol);
            }
            DataColumn dcol1 = new DataColumn("kq0", typeof(Int32));
            KqTb.Columns.Add(dcol1);
            dv = KqTb.DefaultView;
        }

        private void FillYearCombox()
        {
            YearComboBox.Items.Clear();
            string mxsql = "Select theYear From MonKq Group By theYear Order By theYear";
            DataTable tb = DbHelp.FillTable(mxsql);

            // Index 0 is the all-years entry. YearFilter treats any index above 0 as a year and
            // uses the item text in the filter.
            List<string> years = new List<string>();
            years.Add("所有年度");
            int theYear;
            foreach (DataRowView tmpdrv in tb.DefaultView)
            {
                theYear = DataClass.GetIntValue(tmpdrv["theYear"]);
                years.Add(theYear.ToString());
            }
            YearComboBox.Items.AddRange(years.ToArray());
            // Setting the index raises SelectedIndexChanged, which runs YearFilter. dv already
            // exists at that point.
            YearComboBox.SelectedIndex = 0;
        }

        //定义考勤月份格子
        private void initGrid()
        {
            // GridFields and both column lists are rebuilt together, so column i, its
            // exColPropertyClass and GridFields[i] stay aligned.
            GridFields = new List<string>();
            exGrid1.SuspendLayout();
            exGrid1.Columns.Clear();
            exGrid1.ExColPros.Clear();
            FunctionsClass.AddCol("theYear", "年度", 40, GlControl.GridColumnInputType.intCol, GridFields, exGrid1);
            FunctionsClass.AddCol("theMon", "月份", 40, GlControl.GridColumnInputType.intCol, GridFields, exGrid1);
            // Modes 0 and 1 share one layout: year, month, a total column at index 2, then days 1
            // to 31 at indexes 3 to 33.
            if (ShowIndex == 0)
            {
                FunctionsClass.AddCol("cqDays", "出勤天数", 80, GlControl.GridColumnInputType.intCol, GridFields, exGrid1);
            }
            else if (ShowIndex == 1)
            {
                FunctionsClass.AddCol("cqTimeSum", "出勤时间", 80, GlControl.GridColumnInputType.Decimal, GridFields, exGrid1);
            }
            if (ShowIndex < 2)
            {
                Dictionary<short, string> kqDict = DataClass.GetKqXiangMuDict();
                for (int ii = 1; ii <= 31; ii++)
                {
                    DataGridViewColumn dgvCol = null;
                    GlControl.exGrid.exColPropertyClass colexPro = new GlControl.exGrid.exColPropertyClass();
                    if (ShowIndex == 0)
                    {
                        // Day cells show codes through a combo column whose items come from
                        // kqDict. The bound field is dayLb plus the day number.
                        dgvCol = new DataGridViewComboBoxColumn();
                        colexPro.ColumnInputType = GlControl.GridColumnInputType.comboCol;
                        DataClass.SetComboCol((DataGridViewComboBoxColumn)dgvCol, colexPro, kqDict);
                        dgvCol.DataPropertyName = "dayLb" + ii.ToString();
                    }
                    else
                    {
                        dgvCol = new DataGridViewTextBoxColumn();
                        // Time columns read dayTimes fields, and CellValueNeeded converts them to
                        // hours.
                        dgvCol.DataPropertyName = "dayTimes" + ii.ToString();
                        colexPro.ColumnInputType=GlControl.GridColumnInputType.Decimal;
                        colexPro.ColMaxLength = 8;
                    }
                    dgvCol.HeaderText = ii.ToString();
                    GridFields.Add(dgvCol.DataPropertyName);
                    dgvCol.Width = 35;
                    dgvCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                    exGrid1.Columns.Add(dgvCol);
                    exGrid1.ExColPros.Add(colexPro);
                }
            }
            // Mode 2 has no total column, so counter columns start at index 2, in the dictionary's
            // order, with kq0 last.
            if (ShowIndex == 2)     //增加考勤名称列
            {
                string kqColName;
                foreach (KeyValuePair<short, KqXiangMuStruct> vp in kqInit.KqXiangMuDict)
                {
                    kqColName = "kq" + vp.Key.ToString();
                    FunctionsClass.AddCol(kqColName, vp.Value.kqName, 40, GlControl.GridColumnInputType.intCol, GridFields, exGrid1);
                }
                FunctionsClass.AddCol("kq0", "空白", 40, GlControl.GridColumnInputType.intCol, GridFields, exGrid1);
            }
            exGrid1.ResumeLayout();
        }

        //生成左边雇员工卡数据表
        private void LoadWokersTb()
        {
            // Only active workers are listed. The left grid reads cells by position, so kqBh and
            // xm must stay the first two selected columns to match 工号 and 姓名.
            string sql = "Select kqBh,xm,dwId,id From workers Where zaiZhi=true Order By dwId,xm";
            WorkerTb = DbHelp.FillTable(sql);
            exGrid_List.RowCount = WorkerTb.DefaultView.Count;
        }
        //装入数据
        private void LoadKqMxData()
        {
            if (CurrentRowIndex < 0) return;
            // The worker id is taken from the filtered view at the entered row.
            int wkId = DataClass.GetIntValue(WorkerTb.DefaultView[CurrentRowIndex]["id"]);
            string mxsql = "Select * From MonKq Where workerId=" + wkId.ToString();
            // RowCount is set to 0 before the table is cleared, so the virtual grid requests no
            // rows that are gone.
            exGrid1.RowCount = 0;
            KqTb.Rows.Clear();
            DbHelp.FillTableData(mxsql, KqTb);
            // Counts are computed over every row, also those the current year filter hides, so
            // they are there when the filter is later removed.
            ReportAllCq();
            exGrid1.RowCount = dv.Count;
            // Counts only the rows left visible by the year filter.
            Info_toolStripStatusLabel.Text = "共有：" + dv.Count + "条考勤记录";
        }
        //左边画面按部门过滤
        private void DwFilter()
        {
            if (WorkerTb == null) return;
            //限制行数加快绑定速度
            exGrid_List.RowCount = 0;
            // Index 0 stands for all departments and clears the filter.
            if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
            {
                int dwId = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
                WorkerTb.DefaultView.RowFilter = "dwId=" + dwId.ToString();
            }
            else
            {
                WorkerTb.DefaultView.RowFilter = "";
            }
            exGrid_List.RowCount = WorkerTb.DefaultView.Count;
        }
        //右边表格按年度过滤
        private void YearFilter()
        {
            if (dv == null) return;
            // Setting the count to 0 first stops the virtual grid from asking for rows beyond the
            // newly filtered view.
            exGrid1.RowCount = 0;
            if (YearComboBox.SelectedIndex > 0)
            {
                // The item text is a year number taken from MonKq, so theYear is compared with it
                // directly.
                dv.RowFilter = "theYear=" + YearComboBox.Text;
            }
            else
            {
                dv.RowFilter = "";
            }
            exGrid1.RowCount = dv.Count;
        }

        //请求左边显示带考勤记录的数据
        private void exGrid_List_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // ColumnIndex picks WorkerTb columns by position: 0 is kqBh and 1 is xm. The grid
                // columns' DataPropertyName is not used here.
                e.Value = WorkerTb.DefaultView[e.RowIndex][e.ColumnIndex];
            }
        }

        //请求右边显示带考勤记录的数据
        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (ShowIndex == 0)
            {
                e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
            }
            else if (ShowIndex == 1)
            {
                // Stored times from column 2 on are divided by 60 and rounded to one decimal, away
                // from zero. For example, 450 gives 7.5 and 25 gives 0.4, while 2 gives 0.0 and
                // stays blank because only values above 0 are shown. Null cells go to the else
                // branch.
                if(e.ColumnIndex>=2 && dv[e.RowIndex][GridFields[e.ColumnIndex]]!=DBNull.Value)
                {
                    decimal theVal = DataClass.GetDecimalValue(dv[e.RowIndex][GridFields[e.ColumnIndex]]);
                    theVal = Math.Round(theVal / 60M, 1, MidpointRounding.AwayFromZero);
                    if (theVal > 0M)
                    {
                        e.Value = theVal;
                    }
                }
                else
                {
                    e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
                }
            }
            else
            {
                // Mode 2 shows the counters that ReportOneCq wrote.
                e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
            }
        }

        //初始化 时间
        private void initSumTimer()
        {
            SumTimer = new System.Timers.Timer();
            // Elapsed is raised on the UI thread through the form, so the grid is read there.
            SumTimer.SynchronizingObject = this;
            // With AutoReset off, each arming of the timer raises Elapsed only once.
            SumTimer.AutoReset = false;
            SumTimer.Interval = 200;
            SumTimer.Elapsed += new System.Timers.ElapsedEventHandler(SumTimer_Elapsed);
        }

        //受选择格子改变时加入数据
        private void SumTimer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            CalcCellsKqDay(true);
        }

        private void kqHistroyFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SumTimer.Close();
            SumTimer.Dispose();
        }

        /// <summary>
        /// Cancels any pending timed sum and raises the stop flag so a timed sum abandons its
        /// pass. The flag is only cleared again just before the timer is re-armed.
        /// </summary>
        private void exGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
            SumTimer.Enabled = false;
            SumStopYn = true;
            // The current cell must be past column 2 in modes 0 and 2, or at column 2 or beyond in
            // mode 1, where column 2 is the time total. Otherwise the status text keeps its last
            // value.
            if (ShowIndex == 0 && exGrid1.CurrentCellAddress.X > 2
                || ShowIndex == 1 && exGrid1.CurrentCellAddress.X >= 2
                || ShowIndex == 2 && exGrid1.CurrentCellAddress.X > 2
                )
            {
                // Above 50 selected cells the sum runs on the timer after 200 ms, so dragging
                // across many cells does not stall the UI. Smaller selections are summed at once.
                if (exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 50)
                {
                    SumStopYn = false;
                    SumTimer.Enabled = true;     //通过定时执行，避免卡住界面
                }
                else
                {
                    CalcCellsKqDay(false);
                }
            }
        }

        //计算选择框数值
        private void CalcCellsKqDay(bool otherThreadYn)
        {
            bool runYn = true;
            decimal totvalue = 0M;
            // Maps each code to its count (Code) and its display name (Value).
            Dictionary<short, IntStringClass> kqValues = new Dictionary<short, IntStringClass>();
            int rIndex, cIndex;
            short kqValue;
            IntStringClass kqVal;
            KqXiangMuStruct tmpStruct;
            try
            {
                foreach (DataGridViewCell cell in exGrid1.SelectedCells)
                {
                    rIndex = cell.RowIndex;
                    cIndex = cell.ColumnIndex;
                    // The stop flag only aborts the timed pass. A direct call always finishes.
                    if (SumStopYn)
                    {
                        if (otherThreadYn)
                        {
                            runYn = false;
                            break;
                        }
                    }
                    // Any selected cell in the year or month columns, or the day count of mode 0,
                    // cancels the whole result, so no status text is written for that selection.
                    if (ShowIndex == 0 && cIndex <= 2
                        || ShowIndex >= 1 && cIndex < 2
                        )
                    {
                        runYn = false;
                        break;
                    }

                    if (ShowIndex == 0)
                    {
                        // Empty day cells count as code 0.
                        kqValue=(short)0;
                        if (dv[rIndex][GridFields[cIndex]] != DBNull.Value)
                        {
                            kqValue = Convert.ToInt16(dv[rIndex][GridFields[cIndex]]);
                        }
                        if (!kqValues.ContainsKey(kqValue))
                        {
                            // A new code starts at count 1 with the fallback name 其他. That name is
                            // replaced by 空白 for code 0, or by the code's name when KqXiangMuDict
                            // has it.
                            kqVal = new IntStringClass(1, "其他");
                            if (kqValue == 0)
                            {
                                kqVal.Value = "空白";
                            }
                            else if (kqInit.KqXiangMuDict.TryGetValue(kqValue, out tmpStruct))
                            {
                                kqVal.Value = tmpStruct.kqName;
                            }
                            kqValues.Add(kqValue, kqVal);
                        }
                        else
                        {
                            kqValues[kqValue].Code++;
                        }
                    }
                    else if(ShowIndex >= 1)
                    {
                        // Modes 1 and 2 add up the displayed cell values. So mode 1 sums hours
                        // after the division by 60, and mode 2 sums day counts.
                        totvalue += DataClass.GetDecimalValue(cell.Value);
                    }
                }
            }
            catch
            {
                // Any exception during the pass drops the result and leaves the status text
                // unchanged.
                runYn = false;
            }
            if (runYn)
            {
                string txt = "";
                if (ShowIndex == 0)
                {
                    txt = "出勤情况：";
                    // Nonzero codes are listed first in ascending order, then the blank count, and
                    // the trailing comma is cut off. For example, selected codes 3, 3, 0 and 1
                    // give the name of code 1 with 1 天, then the name of code 3 with 2 天, then
                    // 空白:1 天.
                    List<short> kiKeys = kqValues.Keys.ToList();
                    kiKeys.Sort();
                    foreach (short vi in kiKeys)
                    {
                        if (vi > 0)
                        {
                            txt += kqValues[vi].Value + ":" + kqValues[vi].Code.ToString() + " 天,";
                        }
                    }
                    if (kiKeys.Count > 0 && kiKeys[0] == 0)
                    {
                        txt += kqValues[0].Value + ":" + kqValues[0].Code.ToString() + " 天,";
                    }
                    txt = txt.Substring(0, txt.Length - 1);
                }
                else if (ShowIndex == 1)
                {
                    txt = "共出勤: " + totvalue.ToString() + " 小时";
                }
                else if (ShowIndex == 2)
                {
                    txt = "共计: " + totvalue.ToString() + " 天";
                }
                if (otherThreadYn)
                {
                    // The timed pass writes the label through Invoke on the status strip.
                    Action act = () => { Count_toolStripStatusLabel.Text = txt; };
                    Main_statusStrip.Invoke(act);
                }
                else
                {
                    Count_toolStripStatusLabel.Text = txt;
                }
            }
        }

        private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DwFilter();
        }

        private void YearComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            YearFilter();
        }

        private void exGrid_List_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Each row entry reloads the right grid for that worker.
            CurrentRowIndex = e.RowIndex;
            LoadKqMxData();
        }

        private void Show_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dv == null) return;
            // The row count is set to 0 before the columns are rebuilt, so no cell is requested
            // while GridFields is only half built.
            exGrid1.RowCount = 0;
            // The combo items follow the mode numbers: 0 for categories, 1 for times, 2 for the
            // summary.
            ShowIndex = Show_comboBox.SelectedIndex;
            initGrid();
            exGrid1.RowCount = dv.Count;
        }

        private void Exit_toolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        //设置 格子的前景颜色
        private void exGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the day columns of mode 0 are coloured; columns 0 to 2 keep the default style.
            if (ShowIndex == 0 && e.ColumnIndex > 2)
            {
                if (dv[e.RowIndex][GridFields[e.ColumnIndex]] != DBNull.Value)
                {
                    short kqValue = Convert.ToInt16(dv[e.RowIndex][GridFields[e.ColumnIndex]]);
                    KqXiangMuStruct kqStruct;
                    // A code no longer in KqXiangMuDict keeps the default colour. An all-zero
                    // colour means no custom colour.
                    if (kqValue != 0 && kqInit.KqXiangMuDict.TryGetValue(kqValue, out kqStruct))
                    {
                        Color cr = kqStruct.kqColor;
                        if (cr != Color.FromArgb(0))
                        {
                            e.CellStyle.ForeColor = cr;
                            e.FormattingApplied = true;
                        }
                    }
                }
            }
        }

        //统计出勤日
        private void ReportAllCq()
        {
            foreach (DataRowView tmpdrv in new DataView(KqTb))
            {
                ReportOneCq(tmpdrv);
            }
        }

        private void ReportOneCq(DataRowView drv)
        {
            int theYear = DataClass.GetIntValue(drv["theYear"]);
            int theMon = DataClass.GetIntValue(drv["theMon"]);
            // DaysInMonth limits the loop to real days, so dayLb29 to dayLb31 of a 28-day month
            // are not counted. It throws if theMon is outside 1 to 12.
            int dayDays = DateTime.DaysInMonth(theYear, theMon);

            string tbCol;
            short kqCode;
            string kqCol;
            int kqValue;
            for (int ii = 1; ii <= dayDays; ii++)
            {
                tbCol = "dayLb" + ii.ToString();
                kqCode = DataClass.GetShortValue(drv[tbCol]);
                kqCol = "kq" + kqCode.ToString();
                // Only the codes in KqXiangMuDict plus kq0 have columns; a code no longer among
                // the types is not counted.
                if (!KqTb.Columns.Contains(kqCol))
                {
                    continue;
                }
                // Each day adds 1 to the counter for its code. For example, days coded 3, 3 and 0
                // add 2 to kq3 and 1 to kq0. The write goes into the KqTb row, so dv shows it.
                kqValue = DataClass.GetIntValue(drv[kqCol]);
                kqValue += 1;
                drv[kqCol] = kqValue;
            }
        }

        //查询 员工
        private void Find_toolStripButton_Click(object sender, EventArgs e)
        {
            // A new map is built each time, linking the grid column name Col_xm to the caption 姓名,
            // before exFind runs.
            exGrid_List.ExFindColValues = new Dictionary<string, string>();
            exGrid_List.ExFindColValues.Add("Col_xm", "姓名");
            exGrid_List.exFind();
        }
    }
}
