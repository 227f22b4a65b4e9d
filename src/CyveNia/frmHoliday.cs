/*
 * Shows and edits one year's holiday entries in a virtual-mode grid that holds no data of its own.
 * Choosing a year sets CurrentYear and reloads DataLst from MainXml. The grid then reads each cell
 * from DataLst through CellValueNeeded and writes edits back through CellValuePushed. Add, delete
 * and auto-fill change DataLst and then resize the grid. Saving fills in the day counts and writes
 * the list only if MainXml's check passes. Switching year or closing the form does not save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GlControl;
using static CyveNia.xmlData;

namespace CyveNia
{
    /// <summary> 节假日设置: 一年的节假日、法定假日和调休日 </summary>
    public class frmHoliday : Form
    {
        private System.ComponentModel.IContainer components = null;
        internal ToolStrip ToolStrip1;
        private ToolStripLabel toolStripLabel1;
        internal ToolStripComboBox Year_toolStripComboBox;
        internal ToolStripButton AddNewToolStripButton;
        internal ToolStripButton DelToolStripButton;
        internal ToolStripButton AutoWriteToolStripButton;
        internal ToolStripButton SaveToolStripButton;
        internal ToolStripButton ExitToolStripButton;
        /// <summary>
        /// Virtual-mode grid. Row i shows DataLst[i]; column i is the field in the switches of
        /// CellValueNeeded and CellValuePushed.
        /// </summary>
        internal exGrid exGrid1;
        private DataGridViewTextBoxColumn Col_Name;
        private DataGridViewTextBoxColumn Col_hsd;
        private DataGridViewTextBoxColumn Col_hed;
        private DataGridViewTextBoxColumn Col_lsd;
        private DataGridViewTextBoxColumn Col_led;
        private DataGridViewTextBoxColumn Col_txd1;
        private DataGridViewTextBoxColumn Col_txd2;
        private DataGridViewTextBoxColumn Col_txd3;

        /// <summary> 当前年度的节假日 </summary>
        internal List<HolidayData> DataLst = new List<HolidayData>();
        /// <summary>
        /// Set from the year combo's text and passed to every MainXml load, check, save and
        /// auto-fill call.
        /// </summary>
        internal int CurrentYear;

        public frmHoliday()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order here must match the ExColPros entries added in init and the indices 0 to 7
        /// in both cell-value switches.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.ToolStrip1 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.Year_toolStripComboBox = new ToolStripComboBox();
            this.AddNewToolStripButton = new ToolStripButton();
            this.DelToolStripButton = new ToolStripButton();
            this.AutoWriteToolStripButton = new ToolStripButton();
            this.SaveToolStripButton = new ToolStripButton();
            this.ExitToolStripButton = new ToolStripButton();
            this.exGrid1 = new exGrid();
            this.Col_Name = new DataGridViewTextBoxColumn();
            this.Col_hsd = new DataGridViewTextBoxColumn();
            this.Col_hed = new DataGridViewTextBoxColumn();
            this.Col_lsd = new DataGridViewTextBoxColumn();
            this.Col_led = new DataGridViewTextBoxColumn();
            this.Col_txd1 = new DataGridViewTextBoxColumn();
            this.Col_txd2 = new DataGridViewTextBoxColumn();
            this.Col_txd3 = new DataGridViewTextBoxColumn();
            this.ToolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.AutoSize = false;
            this.ToolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabel1,
            this.Year_toolStripComboBox,
            this.AddNewToolStripButton,
            this.DelToolStripButton,
            this.AutoWriteToolStripButton,
            this.SaveToolStripButton,
            this.ExitToolStripButton});
            this.ToolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.ToolStrip1.Location = new Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new Size(700, 25);
            this.ToolStrip1.TabIndex = 16;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(32, 25);
            this.toolStripLabel1.Text = "年度";
            // 
            // Year_toolStripComboBox
            // 
            this.Year_toolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Year_toolStripComboBox.FlatStyle = FlatStyle.Standard;
            this.Year_toolStripComboBox.Name = "Year_toolStripComboBox";
            this.Year_toolStripComboBox.Size = new Size(75, 25);
            this.Year_toolStripComboBox.SelectedIndexChanged += new EventHandler(this.Year_toolStripComboBox_SelectedIndexChanged);
            // 
            // AddNewToolStripButton
            // 
            this.AddNewToolStripButton.ImageTransparentColor = Color.Magenta;
            this.AddNewToolStripButton.Name = "AddNewToolStripButton";
            this.AddNewToolStripButton.Size = new Size(52, 21);
            this.AddNewToolStripButton.Text = "新增(&A)";
            this.AddNewToolStripButton.Click += new EventHandler(this.AddNewToolStripButton_Click);
            // 
            // DelToolStripButton
            // 
            this.DelToolStripButton.ImageTransparentColor = Color.Magenta;
            this.DelToolStripButton.Name = "DelToolStripButton";
            this.DelToolStripButton.Size = new Size(53, 21);
            this.DelToolStripButton.Text = "删除(&D)";
            this.DelToolStripButton.ToolTipText = "删除选中的行";
            this.DelToolStripButton.Click += new EventHandler(this.DelToolStripButton_Click);
            // 
            // AutoWriteToolStripButton
            // 
            this.AutoWriteToolStripButton.ImageTransparentColor = Color.Magenta;
            this.AutoWriteToolStripButton.Name = "AutoWriteToolStripButton";
            this.AutoWriteToolStripButton.Size = new Size(76, 21);
            this.AutoWriteToolStripButton.Text = "自动填写(&W)";
            this.AutoWriteToolStripButton.ToolTipText = "按节假日模板填写本年度的节假日";
            this.AutoWriteToolStripButton.Click += new EventHandler(this.AutoWriteToolStripButton_Click);
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Size = new Size(51, 21);
            this.SaveToolStripButton.Text = "保存(&S)";
            this.SaveToolStripButton.Click += new EventHandler(this.SaveToolStripButton_Click);
            // 
            // ExitToolStripButton
            // 
            this.ExitToolStripButton.ImageTransparentColor = Color.Magenta;
            this.ExitToolStripButton.Name = "ExitToolStripButton";
            this.ExitToolStripButton.Size = new Size(52, 21);
            this.ExitToolStripButton.Text = "退出(&X)";
            this.ExitToolStripButton.Click += new EventHandler(this.ExitToolStripButton_Click);
            // 
            // exGrid1
            // 
            this.exGrid1.AllowUserToAddRows = false;
            this.exGrid1.AllowUserToDeleteRows = false;
            this.exGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.exGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.exGrid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.exGrid1.Columns.AddRange(new DataGridViewColumn[] {
            this.Col_Name,
            this.Col_hsd,
            this.Col_hed,
            this.Col_lsd,
            this.Col_led,
            this.Col_txd1,
            this.Col_txd2,
            this.Col_txd3});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(169, 178, 202);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.exGrid1.DefaultCellStyle = dataGridViewCellStyle2;
            this.exGrid1.EnableHeadersVisualStyles = false;
            this.exGrid1.ExCanSelectColumnYn = true;
            this.exGrid1.ExCanSortYn = false;
            // Date text that does not parse is rejected on input and the old value comes back.
            this.exGrid1.exCheckDataYn = true;
            this.exGrid1.ExDataView = null;
            this.exGrid1.ExFindColValues = null;
            this.exGrid1.ExFindDefColName = "";
            this.exGrid1.HaveDataViewYn = false;
            this.exGrid1.Location = new Point(0, 28);
            this.exGrid1.Name = "exGrid1";
            this.exGrid1.PasteCheckYn = true;
            this.exGrid1.PasteYn = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(169, 178, 202);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.exGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.exGrid1.RowTemplate.Height = 23;
            this.exGrid1.Size = new Size(700, 372);
            this.exGrid1.TabIndex = 26;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellValueNeeded += new DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CellValuePushed += new DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
            // 
            // Col_Name
            // 
            this.Col_Name.HeaderText = "节假日名称";
            this.Col_Name.MaxInputLength = 20;
            this.Col_Name.Name = "Col_Name";
            this.Col_Name.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_Name.Width = 100;
            // 
            // Col_hsd
            // 
            this.Col_hsd.HeaderText = "休假开始";
            this.Col_hsd.Name = "Col_hsd";
            this.Col_hsd.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_hsd.Width = 80;
            // 
            // Col_hed
            // 
            this.Col_hed.HeaderText = "休假结束";
            this.Col_hed.Name = "Col_hed";
            this.Col_hed.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_hed.Width = 80;
            // 
            // Col_lsd
            // 
            this.Col_lsd.HeaderText = "法定假开始";
            this.Col_lsd.Name = "Col_lsd";
            this.Col_lsd.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_lsd.Width = 80;
            // 
            // Col_led
            // 
            this.Col_led.HeaderText = "法定假结束";
            this.Col_led.Name = "Col_led";
            this.Col_led.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_led.Width = 80;
            // 
            // Col_txd1
            // 
            this.Col_txd1.HeaderText = "调休上班1";
            this.Col_txd1.Name = "Col_txd1";
            this.Col_txd1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_txd1.Width = 80;
            // 
            // Col_txd2
            // 
            this.Col_txd2.HeaderText = "调休上班2";
            this.Col_txd2.Name = "Col_txd2";
            this.Col_txd2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_txd2.Width = 80;
            // 
            // Col_txd3
            // 
            this.Col_txd3.HeaderText = "调休上班3";
            this.Col_txd3.Name = "Col_txd3";
            this.Col_txd3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_txd3.Width = 80;
            // 
            // frmHoliday
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 400);
            this.Controls.Add(this.exGrid1);
            this.Controls.Add(this.ToolStrip1);
            this.Name = "frmHoliday";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "节假日设置";
            this.Load += new EventHandler(this.frmHoliday_Load);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        private void frmHoliday_Load(object sender, EventArgs e)
        {
            init();
        }

        void init()
        {
            this.Icon = Properties.Resources._3333;
            // One entry per grid column, in column order: the name, then seven dates.
            exGrid.exColPropertyClass p = new exGrid.exColPropertyClass();
            p.ColMaxLength = 20;
            exGrid1.ExColPros.Add(p);
            // Starts at 1 because column 0 is the name, so eight columns give seven date entries.
            for (int i = 1; i < exGrid1.ColumnCount; i++)
            {
                p = new exGrid.exColPropertyClass();
                p.ColumnInputType = GridColumnInputType.DateColumn;
                exGrid1.ExColPros.Add(p);
            }
            // Selecting the current year raises SelectedIndexChanged, which loads its data.
            FunctionsClass.FillYearCombo(1950, 2050, Year_toolStripComboBox.ComboBox);
        }

        /// <summary>
        /// Replaces DataLst entirely, so any unsaved edits to the previous year's list are dropped.
        /// </summary>
        void LoadData()
        {
            // A year never saved has no entries; the grid then starts empty.
            DataLst = MainXml.GetHolidayData(CurrentYear) ?? new List<HolidayData>();
            ShowData();
        }

        /// <summary> The row count is reset to 0 first, so every row asks for its values again. </summary>
        void ShowData()
        {
            exGrid1.RowCount = 0;
            exGrid1.RowCount = DataLst.Count;
        }

        void SaveData()
        {
            // Clearing CurrentCell ends any open edit, so its value is pushed before saving.
            exGrid1.CurrentCell = null;
            foreach (HolidayData data in DataLst)
            {
                if (data.Name == null)
                    data.Name = "";
                // Counts both ends of the range: a start on the 1st and an end on the 7th gives 6
                // + 1 = 7 days.
                data.days = (data.HolidayEndDate - data.HolidayStartDate).Days + 1;
            }
            // When the check returns false nothing is written, but DataLst keeps its edits and the
            // values filled in above.
            if (MainXml.CheckHolidayData(DataLst, CurrentYear))
            {
                MainXml.SaveHolidayData(CurrentYear, DataLst);
            }
        }

        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Rows outside DataLst get no value and stay blank.
            if (e.RowIndex < 0 || e.RowIndex >= DataLst.Count)
                return;
            HolidayData data = DataLst[e.RowIndex];
            // Dates show as yyyy-MM-dd; MinDate (no date) shows empty.
            switch (e.ColumnIndex)
            {
                case 0: e.Value = data.Name; break;
                case 1: e.Value = FunctionsClass.GetStringFromDate(data.HolidayStartDate); break;
                case 2: e.Value = FunctionsClass.GetStringFromDate(data.HolidayEndDate); break;
                case 3: e.Value = FunctionsClass.GetStringFromDate(data.LegalStartDate); break;
                case 4: e.Value = FunctionsClass.GetStringFromDate(data.LegalEndDate); break;
                case 5: e.Value = FunctionsClass.GetStringFromDate(data.TiaoXiuDate1); break;
                case 6: e.Value = FunctionsClass.GetStringFromDate(data.TiaoXiuDate2); break;
                case 7: e.Value = FunctionsClass.GetStringFromDate(data.TiaoXiuDate3); break;
            }
        }

        /// <summary>
        /// Each edit goes straight into the HolidayData object held in DataLst, so saving reads the
        /// list rather than the grid.
        /// </summary>
        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= DataLst.Count)
                return;
            HolidayData data = DataLst[e.RowIndex];
            // Empty or cleared (DBNull) text gives "" for the name and MinDate for a date.
            string s = Convert.ToString(e.Value).Trim();
            DateTime dt;
            // Any text that does not parse becomes MinDate. For column 0, dt is computed but not
            // used.
            if (!DateTime.TryParse(s, out dt))
                dt = FunctionsClass.MinDate;
            switch (e.ColumnIndex)
            {
                // The name is stored trimmed.
                case 0: data.Name = s; break;
                case 1: data.HolidayStartDate = dt; break;
                case 2: data.HolidayEndDate = dt; break;
                case 3: data.LegalStartDate = dt; break;
                case 4: data.LegalEndDate = dt; break;
                case 5: data.TiaoXiuDate1 = dt; break;
                case 6: data.TiaoXiuDate2 = dt; break;
                case 7: data.TiaoXiuDate3 = dt; break;
            }
        }

        private void Year_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ends any open edit while DataLst still holds the old year. Otherwise the pending
            // value would be pushed into the new year's list at the same row index.
            exGrid1.CurrentCell = null;
            // The combo's text is the year number itself.
            CurrentYear = Convert.ToInt32(Year_toolStripComboBox.Text);
            LoadData();
        }

        private void AddNewToolStripButton_Click(object sender, EventArgs e)
        {
            // The name is set to empty rather than null, so the name cell shows blank.
            HolidayData data = new HolidayData();
            data.Name = "";
            DataLst.Add(data);
            // Only the row count needs to grow, because the existing rows keep their values.
            exGrid1.RowCount = DataLst.Count;
        }

        /// <summary> 删除选中的行 </summary>
        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            // The selected rows are read before CurrentCell is cleared to end any open edit.
            List<int> selLst = new List<int>();
            // Walks from the last row down, so each RemoveAt deletes a higher index first and the
            // indices still to remove do not shift. For example, with rows 1 and 3 selected, row 3
            // goes and then row 1. Going upward, removing row 1 first would shift old row 3 to
            // index 2, and the next RemoveAt(3) would hit old row 4.
            for (int k = exGrid1.RowCount - 1; k >= 0; k--)
            {
                if (exGrid1.Rows[k].Selected)
                    selLst.Add(k);
            }
            exGrid1.CurrentCell = null;
            foreach (int k in selLst)
            {
                DataLst.RemoveAt(k);
            }
            ShowData();
        }

        private void AutoWriteToolStripButton_Click(object sender, EventArgs e)
        {
            // Pushes any open edit into DataLst before the auto-fill reads or replaces it.
            exGrid1.CurrentCell = null;
            // Asks before replacing rows already in the list; the list is left as is on No.
            MainXml.AutoWriteHolidayData(DataLst, CurrentYear);
            // Resets the rows because the auto-fill may change how many entries there are.
            ShowData();
        }

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            // Closing does not call SaveData, so edits made since the last save are not written.
            Close();
        }
    }
}
