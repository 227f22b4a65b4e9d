/*
 * Builds a per-employee attendance summary over a range of months. On load it creates an in-memory
 * table of employee fields plus one count column per configured attendance type and a "kq0"
 * column, and a virtual-mode grid whose columns follow the same names. Loading queries the monthly
 * records in the chosen year-month range and folds each worker's months into one row, summing
 * attendance days and counting each day's code. The grid then pulls values on demand from a
 * DataView of that table filtered by department. Selecting cells right of the name column shows
 * their total in the status bar, deferred by a timer when the selection is large.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Timers;

using GlControl;

namespace CyveNia
{
    /// <summary>
    /// 多月考勤汇总
    /// </summary>
    public partial class YearKqFrm : Form
    {
        /// <summary>
        /// Holds the year-month strings built by FillNyCombox; LoadData later reads the selected
        /// text back as a number.
        /// </summary>
        private List<string> nyLst ;//加入年月comboBox中的年月字串
#region fields

        /// <summary>
        /// View over KqTb that the grid reads from; it stays null until the first load, which
        /// DwFilterData checks before filtering.
        /// </summary>
        private DataView dv;
        private DataTable KqTb;
        private List<string> GridFields;
        /// <summary>
        /// Next KqTb row index to store in rowDict; it restarts at 0 with rowDict on every load.
        /// </summary>
        private int rowCount;
        private Dictionary<int, int> rowDict;//workerId与行号组成的字典

        /// <summary>
        /// Grid columns 0 to 2 hold department, number and name; only cells in a column with a
        /// higher index, cqDays and the kq count columns, are summed.
        /// </summary>
        private int DayStartCol = 2;
#endregion

#region timer

        private System.Timers.Timer SumTimer;
        //表示有选择单元格时的计数延时timer
        private bool SumStopYn;
        //是否进行选择单元格合计标记  

#endregion
               
        public YearKqFrm()
        {
            InitializeComponent();
        }

        private void YearKqFrm_Load(object sender, EventArgs e)
        {
            init();
        }
        private void init()
        {
            Icon = CyveNia.Properties.Resources._3333;

            // InitKqTb and initGrid both walk kqInit.KqXiangMuDict, so the table and the grid get
            // a column for the same attendance types.
            InitKqTb();
            initGrid();

            // Filling the department combo can raise SelectedIndexChanged; DwFilterData returns
            // early then because dv is still null.
            KqClass.FillDwCombox(Dw_toolStripComboBox.ComboBox);
            FillNyCombox();

            initSumTimer();
        }
        private void FillNyCombox()
        {
            nyLst = new List<string>();
            // One row per distinct year and month present in MonKq, oldest first.
            string sql =
                "Select theYear,theMon " +
                "From MonKq " +
                "Group By theYear,theMon " +
                "Order By theYear,theMon";
            DataTable tb = DbHelp.FillTable(sql);
            int theMon;
            foreach (DataRowView dRow in tb.DefaultView)
            {
                //初始化年月字串
                theMon = DataClass.GetIntValue(dRow["theMon"]);
                // The month is padded to two digits so the text equals year*100+month, e.g. 2023
                // and 5 give "202305", the number LoadData compares against.
                nyLst.Add(dRow["theYear"].ToString() + theMon.ToString("D2"));
            }

            QsNyComboBox.Items.AddRange(nyLst.ToArray());

            // Both combos get the same list, so each end of a range is a month that has records.
            ZzNyComboBox.Items.AddRange(nyLst.ToArray());
        }
        /// <summary>
        /// 初始化KqTb
        /// </summary>
        private void InitKqTb()
        {
            KqTb = new DataTable();

            string[] cols = new string[] { "dwId", "workerId", "dw", "bh", "xm", "cqDays" };
            Type[] types = new Type[] { typeof(int), typeof(int), typeof(string), typeof(string), typeof(string), typeof(int) };
            int[] widths = new int[] { 0, 0, 30, 30, 20, 0 };
            int i;
            for (i = 0; i < cols.Length; i++)
            {
                KqClass.AddDataColumn(KqTb, cols[i], types[i], widths[i]);
            }
            
            DataColumn col = null;
            
            // One int count column per attendance type, named "kq" plus its key, e.g. key 3 gives
            // "kq3"; ReportOneCq increments these.
            foreach (KeyValuePair<short, KqXiangMuStruct> kqPair in kqInit.KqXiangMuDict)
            {
                col = new DataColumn("kq" + kqPair.Key.ToString(), typeof(int));
                KqTb.Columns.Add(col);
            }

            // Counts the days whose code is 0; the grid shows it under the caption 空白.
            col = new DataColumn("kq0", typeof(int));
            KqTb.Columns.Add(col);
        }

        private void initGrid()
        {
            // exGrid1_CellValueNeeded maps a grid column index to a KqTb column name through
            // GridFields, so it must list the columns in the order AddCol adds them.
            GridFields = new List<string>();
            int[] colWidths = new int[] { 80, 80, 80, 50 };
            string[] colNames = new string[] { "dw", "bh", "xm", "cqDays" };
            string[] colCaps = new string[] { "部门", "员工编号", "姓名", "出勤天数" };
            GridColumnInputType[] inTypes = new GridColumnInputType[]{
                GridColumnInputType.TextColumm, 
                GridColumnInputType.TextColumm, 
                GridColumnInputType.TextColumm, 
                default(GridColumnInputType)
            };

            exGrid1.SuspendLayout();
            // Columns and ExColPros are cleared first so a repeated call does not keep earlier
            // columns.
            exGrid1.Columns.Clear();
            exGrid1.ExColPros.Clear();
            int i;
            for (i = 0; i < colNames.Length; i++)
            {
                FunctionsClass.AddCol(colNames[i], colCaps[i], colWidths[i], inTypes[i], GridFields, exGrid1);
            }

            string colName;
            foreach (KeyValuePair<short, KqXiangMuStruct> kqPair in kqInit.KqXiangMuDict)
            {
                colName = "kq" + kqPair.Key.ToString();
                FunctionsClass.AddCol(colName, kqPair.Value.kqName, 40, GridColumnInputType.intCol, GridFields, exGrid1);
            }

            FunctionsClass.AddCol("kq0", "空白", 40, GridColumnInputType.intCol, GridFields, exGrid1);
            exGrid1.ResumeLayout();
        }

        private void LoadData()
        {
            // Nothing is loaded until both ends of the range are chosen.
            if (QsNyComboBox.SelectedIndex == -1 || ZzNyComboBox.SelectedIndex == -1)
            {
                return;
            }

            int startNy = DataClass.GetIntValue(QsNyComboBox.Text);
            int endNy = DataClass.GetIntValue(ZzNyComboBox.Text);
            // An inverted range, e.g. 202306 to 202303, returns and leaves the current grid as it
            // was.
            if (startNy > endNy)
            {
                return;
            }

            
            // Months are matched on theYear*100+theMon, the same number FillNyCombox put in the
            // combos; dayLb1 to dayLb31 hold one attendance code per day. The left join keeps
            // records whose dwId has no dwInfo row.
            string sql =
                @"Select d.dwName As dw,k.* From 
                    (Select w.kqbh As bh,w.xm,w.dwId,m.workerId,m.theYear,m.theMon,m.cqDays,
                    m.dayLb1,m.dayLb2,m.dayLb3,m.dayLb4,m.dayLb5,m.dayLb6,m.dayLb7,m.dayLb8,m.dayLb9,m.dayLb10,
                    m.dayLb11,m.dayLb12,m.dayLb13,m.dayLb14,m.dayLb15,m.dayLb16,m.dayLb17,m.dayLb18,m.dayLb19,m.dayLb20,
                    m.dayLb21,m.dayLb22,m.dayLb23,m.dayLb24,m.dayLb25,m.dayLb26,m.dayLb27,m.dayLb28,m.dayLb29,m.dayLb30,
                    m.dayLb31
                        From MonKq As m Inner Join workers As w On m.workerId=w.id 
			            Where theYear*100+theMon>={0} And theYear*100+theMon<={1}) As k Left Join dwInfo As d On (k.dwId=d.id)
                    Order By k.dwId,k.xm";
            // Only the two parsed integers are placed into the query text.
            sql = string.Format(sql,startNy,endNy);
            DataTable tb =DbHelp.FillTable(sql);
            ReportAllCq(tb);
        }
        private void ReportAllCq(DataTable tb)
        {
            // RowCount goes to 0 before KqTb is cleared so the virtual grid requests no values
            // from rows that are gone.
            exGrid1.RowCount = 0;
            KqTb.Rows.Clear();

            rowDict =new Dictionary<int,int>();
            rowCount = 0;
            
            foreach (DataRow oRow in tb.Rows )
            {
                // Several monthly records of one worker are merged into the same KqTb row.
                ReportOneCq(oRow);
            }

            // dv is set only after all rows are built; DwFilterData then reapplies the current
            // department choice and sets the grid row count.
            dv = KqTb.DefaultView;
            DwFilterData();
        }
        private void ReportOneCq(DataRow oRow)
        {
            
            int rowNo=0;
            int workerId = DataClass.GetIntValue(oRow["workerId"]);
            DataRow row=null;
            
            bool addInitYn=false;
            if(rowDict.TryGetValue(workerId,out rowNo))
            {
                row=KqTb.Rows[rowNo];
            }
            else
            {
                row=KqTb.NewRow();
                KqTb.Rows.Add(row);

                // The stored index equals rowCount because the new row was just appended at the
                // end of KqTb.
                rowDict.Add(workerId, rowCount);
                rowCount += 1;

                addInitYn = true;
            }

            if (addInitYn)
            {
                // Identity fields are copied only from the worker's first record, in the query's
                // dwId, xm order.
                string[] inits = new string[] { "dwId", "workerId", "dw", "bh", "xm" };
                foreach (string col in inits)
                {
                    row[col] = oRow[col];
                }
            }

            // Attendance days are summed over every month in the range.
            row["cqDays"] = DataClass.GetIntValue(row["cqDays"]) + DataClass.GetIntValue(oRow["cqDays"]);

            int theYear = DataClass.GetIntValue(oRow["theYear"]);
            int theMon = DataClass.GetIntValue(oRow["theMon"]);
            // Only days that exist in that month are read, e.g. February 2024 has 29, so dayLb30
            // and dayLb31 are skipped.
            int days = DateTime.DaysInMonth(theYear,theMon);
            string dayCol;
            short kqXm;
            string kqColName;
            int colValue;
            for (int i = 1; i <= days; i++)
            {
                dayCol = "dayLb" + i.ToString();
                kqXm = DataClass.GetShortValue(oRow[dayCol]);
                // Only configured codes and 0 have a "kq" column in KqTb; a code no longer among
                // the types is not counted.
                kqColName = "kq"+kqXm.ToString();
                if (!KqTb.Columns.Contains(kqColName))
                {
                    continue;
                }
                // Each day adds one to the column of its code, so code 3 on 4 days in each of two
                // months gives kq3 = 8.
                colValue = DataClass.GetIntValue(row[kqColName]);
                colValue++;
                row[kqColName] = colValue;
            }
        }
        private void DwFilterData()
        {
            if (dv == null)
            {
                return;
            }

            // The grid row count is zeroed while the filter changes so it never reads past the new
            // view length.
            exGrid1.RowCount = 0; 
            // Index 0 of the department combo clears the filter; any later index filters on its
            // SelectedValue.
            if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
            {
                int dwId = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
                dv.RowFilter = "dwId=" + dwId.ToString();
            }
            else
            {
                dv.RowFilter = "";
            }
            exGrid1.RowCount = dv.Count;
            // Shows how many workers pass the current filter.
            Info_toolStripStatusLabel.Text = "共" + dv.Count.ToString() + "人";
        }
        #region sum timer

        private void initSumTimer()
        {
            
            SumTimer = new System.Timers.Timer();
            // Elapsed is raised on the UI thread through the form, so the grid is read there.
            SumTimer.SynchronizingObject = this;
            SumTimer.AutoReset = false;//只用作延时,只响应一次
            // Delay in milliseconds before a large selection is summed.
            SumTimer.Interval = 200;
            SumTimer.Elapsed += new ElapsedEventHandler(SumTimer_Elapsed);
            
        }
        private void SumTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            // Passing true lets a newer selection stop this sum through SumStopYn.
            CalcCellsKqDay(true);
        }
        #endregion
        #region 自动合计

        private void exGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
            // Any pending delayed sum is cancelled, and SumStopYn tells a delayed sum to stop and
            // leave the label unchanged.
            SumTimer.Enabled = false;
            SumStopYn = true;
            // Sums only when the current cell is in a summed column.
            if (exGrid1.CurrentCellAddress.X > DayStartCol)
            {
                // More than 50 selected cells are summed after the timer delay instead of at once.
                if (exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 50)
                {
                    SumStopYn = false;
                    // The timer calls CalcCellsKqDay with true, so a newer selection can stop
                    // that delayed sum.
                    SumTimer.Enabled = true;
                    return;
                }
                // Small selections are summed at once with false, which ignores SumStopYn.
                CalcCellsKqDay(false);
            }
        }
        private void CalcCellsKqDay(bool otherThreadYn)
        {
            bool calcYn = true;
            int totalSum = 0;
            try
            {
                int col;
                foreach (DataGridViewCell dCell in exGrid1.SelectedCells)
                {
                    col = dCell.ColumnIndex;
                    // Checked per cell, so a delayed sum can stop partway and leave the label as
                    // it was.
                    if (SumStopYn)
                    {
                        if (otherThreadYn)
                        {
                            calcYn = false;
                            break;
                        }
                    }
                    // Selected cells in columns 0 to 2 are skipped.
                    if (col > DayStartCol)
                    {
                        totalSum += DataClass.GetIntValue(dCell.Value);
                        
                    }
                }
            }
            catch
            {
                // If reading the selected cells throws, the label is simply left unchanged.
                calcYn = false;
            }
            if (calcYn)
            {

                Action action = delegate()
                {
                    Count_toolStripStatusLabel.Text = "计：" + totalSum.ToString();
                };

                if (otherThreadYn)
                {
                    // A timed sum updates the label through Invoke, which on the UI thread runs
                    // at once.
                    Main_statusStrip.Invoke(action);
                }
                else
                {
                    Count_toolStripStatusLabel.Text = "计：" + totalSum.ToString();
                }

            }
        }
        #endregion
        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // e.RowIndex indexes the filtered view, not KqTb, and GridFields turns the grid
                // column index into the KqTb column name.
                e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
            }
        }

        private void LoadData_toolStripButton_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DwFilterData();
        }

        private void YearKqFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // KqTb and the timer are released when the form closes.
            KqTb.Dispose();
            SumTimer.Close();
            SumTimer.Dispose();
        }

        private void Exit_toolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Find_toolStripButton_Click(object sender, EventArgs e)
        {
            // The search is set to the xm column, captioned 姓名, before exFind runs.
            exGrid1.ExFindColValues = new Dictionary<string, string>();
            exGrid1.ExFindColValues.Add("xm", "姓名");
            exGrid1.exFind();
        }
    }
}
