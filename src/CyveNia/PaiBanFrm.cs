/*
 * Edits a month's shift schedule in a virtual-mode grid whose rows are a DataView over kqPaiBan
 * rows joined with workers, filtered by the chosen year, month and optional department. The grid
 * has four fixed columns followed by one combo column per day, and FieldColLst maps each grid
 * column index to its field name for CellValueNeeded and CellValuePushed. A year or month change
 * rebuilds the columns and then reloads; a department change only reloads. DataChangeYn records
 * unsaved changes and triggers the save prompt on reload and on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GlControl;

namespace CyveNia
{

	public partial class PaiBanFrm : Form
	{
		/// <summary>
		/// Count of fixed columns (department, kqBh, name, day count); day columns start at this
		/// index, and initGrid removes only columns from here on.
		/// </summary>
		const int baseColCount = 4;
		/// <summary>
		/// Keeps initGrid and LoadData from running until init has filled every combo and DwBcDict.
		/// </summary>
		bool initYn = true;


		int currentYear;
		int currentMonth;
		int CurrentDwId;
		/// <summary>
		/// Days in the current month, which is the count of day columns and the loop bound over the
		/// fields day1..dayN.
		/// </summary>
		int MaxDays;
		DataTable tbl;
		/// <summary>
		/// Highest kqPaiBan id at load; AppendWorkers increments it for each new row, so existing
		/// ids 1..120 give new rows 121, 122 and so on.
		/// </summary>
		int MaxId;
		/// <summary>
		/// One field name per grid column, in column order; it equals the column Name, so day
		/// columns read the fields day1..dayN.
		/// </summary>
		List<string> FieldColLst;
		DataView dv;
		/// <summary>
		/// One flag per day index: 0 for a workday, 1 for Saturday or Sunday; AutoPaiBan fills only
		/// days flagged 0.
		/// </summary>
		List<int> WorkLbLst;
		/// <summary>
		/// workerIds already present in the view, so AppendWorkers skips them.
		/// </summary>
		HashSet<int> idDict;
		Dictionary<short, string> bcDict;
		/// <summary>
		/// Department id to that department's default shift, used when a worker's own shift is 0.
		/// </summary>
		Dictionary<int, int> DwBcDict;
		bool DataChangeYn;


		public PaiBanFrm()
		{
			InitializeComponent();
		}

		private void PaiBanFrm_Load(object sender, EventArgs e)
		{
			init();
		}

		void init()
		{
			this.Icon = Properties.Resources._3333;


			FunctionsClass.FillYearCombo(2000, 2050, YearToolStripComboBox.ComboBox);
            FunctionsClass.FillMonthCombo(MonthToolStripComboBox.ComboBox); 
			KqClass.FillDwCombox(Dw_toolStripComboBox.ComboBox);
            FillBanCiCombox();

            DwBcDict = new Dictionary<int, int>();
            KqClass.FillDwBcDict(DwBcDict);

            // Clearing the flag only here means initGrid and LoadData run with the year, month and
            // department the filled combos now hold.
            initYn = false;

            initGrid();
			LoadData();

		}

         void FillBanCiCombox()
        {


            bcDict = new Dictionary<short, string>();
            KqClass.FillBanciDict(bcDict, true);

            BindingSource bs = new BindingSource();
            bs.DataSource = bcDict;
            ComboBox combo = BanCi_ToolStripComboBox.ComboBox;
            combo.DataSource = bs;
            combo.ValueMember = "Key";
            combo.DisplayMember = "Value";
           
        }

        void initGrid()
        {
            if (initYn)
                return;
			
			 
			exGrid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
			exGrid1.ColumnHeadersHeight = 60;
			// DaysInMonth and the per-day DateTime need a real year and month, so nothing is built
			// until both are chosen.
			if (currentYear == 0 || currentMonth == 0)
                return;
			 

			// Rows are dropped first so the virtual grid requests no values while columns change.
			exGrid1.RowCount = 0;

			//删除列
			MaxDays = DateTime.DaysInMonth(currentYear, currentMonth);
			WorkLbLst = new List<int>();
			exGrid1.SuspendLayout();
			// Removing from the end keeps the remaining indices valid.
			for (int col = exGrid1.ColumnCount - 1; col >= baseColCount; col--)
				exGrid1.Columns.RemoveAt(col);

			//重新添加列
			for (int col = 0; col < MaxDays; col++)
			{
				var dt = new DateTime(currentYear, currentMonth, col + 1);
				var wk = dt.DayOfWeek;
				var weekName = kqInit.WeekDict[wk];
                DataGridViewComboBoxColumn ccol = new DataGridViewComboBoxColumn();
                ccol.Name = "day" + (col+1).ToString();
                ccol.SortMode = DataGridViewColumnSortMode.NotSortable;
                // Puts the day number and weekday name on separate lines; the 60-pixel header
                // height set above leaves room for them.
                ccol.HeaderText =(col+1).ToString() + "\r\n\r\n" + weekName ;
                WorkLbLst.Add(0);
                if (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
                {
                    ccol.HeaderCell.Style.ForeColor = Color.Blue;
                    ccol.DefaultCellStyle.ForeColor = Color.Blue;
                    WorkLbLst[col] = 1;
                }
				ccol.Width = 42;
                ccol.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
				exGrid1.Columns.Add(ccol);

			}
			KqClass.SetHolidayCol(currentYear, currentMonth, exGrid1);
            exGrid1.ResumeLayout();
             
			// ExColPros is rebuilt with one entry per column, in the same order as the columns.
			exGrid1.ExColPros.Clear();


			FieldColLst = new List<string>();
			for (int col = 0; col < exGrid1.ColumnCount; col++)
			{
				exGrid.exColPropertyClass exp = new exGrid.exColPropertyClass();
				// Columns 1 to 3 are text; column 0 lists departments and every day column lists
				// shifts, so a 30-day month gives 34 columns and 34 entries.
				if (col > 0 && col < baseColCount)
				{
					exp.ColumnInputType = GridColumnInputType.TextColumm;
				}
				else
				{
					exp.ColumnInputType = GridColumnInputType.comboCol;
                    if (col == 0)
                    {
                        Dictionary<short, string> DwDict = new Dictionary<short, string>();

                        KqClass.FillDwDict(DwDict, null);

                      
                        DataClass.SetComboCol((DataGridViewComboBoxColumn)(exGrid1.Columns[col]), exp, DwDict);
                    }
                    else
                    {
                        DataClass.SetComboCol((DataGridViewComboBoxColumn)(exGrid1.Columns[col]), exp, bcDict);
                    }

				}
				exGrid1.ExColPros.Add(exp);
				FieldColLst.Add(exGrid1.Columns[col].Name);
			}
		}

         void LoadData()
        {
             
             if (initYn)
                return;
			// Unsaved edits of the shown month are offered for saving before another is read.
			if (DataChangeYn && MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				SaveData();
			// Cleared whatever the answer, so choosing No discards the edits.
			DataChangeYn = false;
			// The grid is emptied before tbl and dv are replaced so it never reads rows from the
			// old view.
			exGrid1.RowCount = 0;

			string strSql = "Select w.xm,w.kqBh,w.banCi,p.* From kqPaiBan As p Inner Join workers As w On p.workerId=w.id Where ";
			// Department 0 means all departments.
			if (CurrentDwId != 0)
				strSql += "p.dwId=" + CurrentDwId + " And ";
			strSql += "p.theYear=" + currentYear + " And p.theMon=" + currentMonth;
			strSql += " Order By p.dwId,w.xm";
			tbl = DbHelp.FillTable(strSql);

			dv = tbl.DefaultView;
			// A worker with no own shift takes their department's default, as in AppendWorkers.
			// banCi is not saved, so the rows stay unchanged and a save does not rewrite them.
			foreach (DataRowView drv in dv)
				if (DataClass.GetIntValue(drv["banCi"]) == 0)
					drv["banCi"] = DwBcDict[DataClass.GetIntValue(drv["dwId"])];
			tbl.AcceptChanges();
			exGrid1.RowCount = dv.Count;

			// idDict, MaxId and FieldDict are all rebuilt from the freshly loaded table.
			FillIdDict();

            MaxId = DataClass.GetMaxId("id", "kqPaiBan");
            GetFieldDict();

        }

         void FillIdDict()
        {
            idDict = new HashSet<int>();
            foreach (DataRowView drv in dv)
            {
                idDict.Add(DataClass.GetIntValue(drv["workerId"]));
            }
        }

         void AppendWorkers()
        {
            // Only workers flagged zaiZhi are offered, filtered by department when one is chosen.
            string strSql = "Select * From workers Where zaiZhi=true ";

            if (CurrentDwId != 0)
                strSql += "And dwId=" + CurrentDwId;
            strSql += " Order By dwId,xm";
            DataTable workerTb = DbHelp.FillTable(strSql);
            foreach (DataRowView workerDrv in workerTb.DefaultView)
            {

                var workerId = DataClass.GetIntValue(workerDrv["id"]);
                // A worker already in the month's rows is skipped, so pressing the button twice
                // adds nobody new.
                if (!idDict.Contains(workerId))
                {
                    var newRow = tbl.NewRow();
                    MaxId++;
                    newRow["id"] = MaxId;
                    newRow["workerId"] = workerId;
                    newRow["xm"] = workerDrv["xm"];
                    newRow["kqBh"] = workerDrv["kqBh"];
                    // The worker's own shift is used, or the department default when it is 0.
                    newRow["banCi"] = workerDrv["banCi"];
                    int bc = DataClass.GetIntValue(workerDrv["banCi"]);
                    if (bc == 0)
                    {
                        int dw = DataClass.GetIntValue(workerDrv["dwId"]);
                        newRow["banCi"] = DwBcDict[dw];
                    }
                    newRow["dwId"] = workerDrv["dwId"];
                    newRow["theYear"] = currentYear;
                    newRow["theMon"] = currentMonth;
                    // Added to tbl, the row appears in dv, the table's DefaultView, so the row
                    // count below includes it.
                    tbl.Rows.Add(newRow);
                    idDict.Add(workerId);
                    DataChangeYn = true;
                }


            }
            exGrid1.RowCount = dv.Count;
        }


        /// <summary>
        /// Fills only empty cells on workdays and keeps any shift already entered. It then recounts
        /// each row, repaints it and marks the data changed, because these writes go to the view and
        /// not through CellValuePushed.
        /// </summary>
        void AutoPaiBan()
        {
            for (int row = 0; row < dv.Count; row++)
            {
                var drv = dv[row];
                // The row's shift was already defaulted from the department at load or append.
                int banCi = DataClass.GetIntValue(drv["banCi"]);
                for (int day = 0; day < MaxDays; day++)
                {
                    string fldName = "day" + (day + 1);
                    // A row with shift 2 and day5 empty on a workday gets 2; a weekend or an
                    // already filled day is left alone.
                    if (DataClass.GetIntValue(drv[fldName]) == 0)
                        if (WorkLbLst[day] == 0)
                            drv[fldName] = banCi;
                }
                CalcPaibanDays(row);
               exGrid1.InvalidateRow(row);
            }
            DataChangeYn = true;
        }


        void SetSelectCellsBanCi()
        {
            // Does nothing unless a shift is chosen and at least one cell is selected.
            if (BanCi_ToolStripComboBox.SelectedIndex > -1)
                if (exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 0)
                {
                    int banCi = DataClass.GetIntValue(BanCi_ToolStripComboBox.ComboBox.SelectedValue);
                    foreach (DataGridViewCell cell in exGrid1.SelectedCells)
                    {
                        // Only day columns take the shift; other selected cells are ignored.
                        // Setting Value on a virtual grid raises CellValuePushed, which stores the
                        // value, recounts the row and marks it changed.
                        if (exGrid1.Columns[cell.ColumnIndex].Name.StartsWith("day"))
                            cell.Value = banCi;
                    }


                }

        }

         void SaveData()
        {
            // Clearing the current cell ends any open edit, so its value is pushed into the view
            // before saving.
            exGrid1.CurrentCell = null;
            // Only the kqPaiBan columns in FieldDict are written; the joined worker columns are
            // left out.
            DataClass.SaveData(tbl, "kqPaiBan", "id", FieldDict);
            exGrid1.RowCount = dv.Count;
            exGrid1.Refresh();
            DataChangeYn = false;
        }

        HashSet<string> FieldDict;
        void GetFieldDict()
        {
            FieldDict = new HashSet<string>();
            // The test is a substring match against this comma string, so any column name that
            // occurs inside it is skipped.
            string skips = "xm,kqBh,banCi";
            foreach (DataColumn dc in tbl.Columns)
            {
                if (!skips.Contains(dc.ColumnName))
                {
                    FieldDict.Add(dc.ColumnName);
                }
            }
        }

        /// <summary>
        /// Counts days with a non-zero shift into PaiBanCqDays; a row with 22 filled days stores
        /// 22.
        /// </summary>
        void CalcPaibanDays(int rowIndex)
        {
            var drv = dv[rowIndex];
            int workDays = 0;
            for (int day = 0; day < MaxDays; day++)
            {
                string fldName = "day" + (day + 1);
                if (DataClass.GetIntValue(drv[fldName]) != 0)
                    workDays++;
            }
            drv["PaiBanCqDays"] = workDays;
        }

        protected void tbl_RowChanged(object sender, DataRowChangeEventArgs e)
        {

        }

        private void YearToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentYear = DataClass.GetIntValue(YearToolStripComboBox.Text);
            // Columns are rebuilt before loading because FieldColLst and the day columns depend on
            // the month.
            initGrid();
            LoadData();
        }

        private void MonthToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentMonth = DataClass.GetIntValue(MonthToolStripComboBox.Text);
            initGrid();
            LoadData();
        }

        private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CurrentDwId = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
            // The department filter does not change the columns, so only the data is reloaded.
            LoadData();
        }

        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
			
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                e.Value = dv[e.RowIndex][FieldColLst[e.ColumnIndex]];
            }
        }

        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {

            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // A cleared cell is stored as DBNull.
                dv[e.RowIndex][FieldColLst[e.ColumnIndex]] = e.Value == null ? DBNull.Value : e.Value;
                // Only day columns change the count, but the count cell is repainted in every
                // case.
                if (e.ColumnIndex >= baseColCount)
                {
                    CalcPaibanDays(e.RowIndex);
                }
                exGrid1.InvalidateCell(exGrid1["PaiBanCqDays", e.RowIndex]);
                DataChangeYn = true;
            }
        }

        private void AppenToolStripButton_Click(object sender, EventArgs e)
        {
            AppendWorkers();
        }

        private void exGrid1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Console.WriteLine("错误:" + e.ColumnIndex);
            // Cancelling suppresses the grid's default error dialog; only the column index is
            // logged.
            e.Cancel = true;
        }

        private void AutoWriteToolStripButton_Click(object sender, EventArgs e)
        {
            AutoPaiBan();
        }

        private void WriteSelectCells_ToolStripButton_Click(object sender, EventArgs e)
        {
            SetSelectCellsBanCi();
        }

        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            DataClass.DeleteRows(tbl, exGrid1);
            // idDict is rebuilt so a deleted worker can be appended again.
            FillIdDict();
            DataChangeYn = true;
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void FindToolStripButton_Click(object sender, EventArgs e)
        {
            // Find searches the xm column, labelled with the name caption.
            exGrid1.ExFindColValues = new Dictionary<string, string>();
            exGrid1.ExFindColValues.Add("xm", "姓名");
            exGrid1.exFind();
        }

        private void PaiBanFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only if something was edited, deleted, appended or auto-filled
            // through the tracked paths since the last save.
            if (DataChangeYn && MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                SaveData();
            }
        }
    }
}
