/*
 * Shows one grid row per employee and month, with a column for each day, and lets the user edit,
 * tally and save those rows. MakeMonKq must be called first: it groups per-day records into
 * MonKq_tb, fills nyLst and builds dv, which the Load handler then reads. bhDateBanciDict must
 * also be set before the form loads, because init reads its Count. On load, init fills the three
 * filter combo boxes, fills empty day codes through SetHolidayKq and SetDayLb, and calls LoadData,
 * which filters dv and rebuilds the columns for the chosen view. The grid runs in virtual mode:
 * CellValueNeeded and CellValuePushed read and write dv through GridFields, and edits recount the
 * row's totals. SaveData writes each loaded month to the MonKq table as INSERT or UPDATE
 * statements over kqInit.conn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GlControl;
using System.Timers;
using System.Threading;
using System.Data.OleDb;

namespace CyveNia
{
    public class Mon_ResultFrm : Form
    {
        /// <summary>
        /// Index compared with grid column indexes. In the category view, columns 0 to 3 are dw,
        /// bh, xm and cqDays, so day columns start at index 4. In the time view, index 3 is
        /// cqTimeSum.
        /// </summary>
        private const int DayStartCol = 3;
        private IContainer components;
        private exGrid exGrid1;
        private StatusStrip Main_statusStrip;
        private ToolStripStatusLabel Info_toolStripStatusLabel;
        private ToolStripStatusLabel Count_toolStripStatusLabel;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox Dw_toolStripComboBox;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox NyComboBox;
        private ToolStripLabel toolStripLabel3;
        private ToolStripComboBox Show_comboBox;
        private ToolStripComboBox KqLb_ToolStripComboBox;
        /// <summary>
        /// View over MonKq_tb. Grid row i is dv[i], so the sort and RowFilter set by SetHolidayKq
        /// and LoadData decide which row each grid index shows.
        /// </summary>
        private DataView dv;
        /// <summary>
        /// One row per bh and year-month, built by MakeMonKq, with 31 dayTimes and 31 dayLb fields
        /// plus tally and kq counter columns.
        /// </summary>
        private DataTable MonKq_tb;
        /// <summary>
        /// Distinct year-month strings in the order they first appear in the input: four-digit year
        /// followed by two-digit month.
        /// </summary>
        private List<string> nyLst;
        /// <summary>
        /// Kept parallel to the grid's columns: entry i is the dv field shown in column i. It is
        /// rebuilt with the columns in initGrid.
        /// </summary>
        private List<string> GridFields;
        /// <summary>
        /// Month last shown by LoadData. Both fields start at 0, so the first LoadData always runs
        /// ReportAllCq.
        /// </summary>
        private int currentYear;
        private int currentMonth;
        /// <summary>
        /// Day count of the selected month. LoadData sets it before ReportAllCq and initGrid use
        /// it.
        /// </summary>
        private int MaxDays;
        /// <summary>
        /// Selected index of Show_comboBox: 0 shows day codes, 1 shows day times, 2 shows per-item
        /// counts.
        /// </summary>
        private int ShowIndex;
        /// <summary>
        /// Set when a day code is edited or the dw filter changes, so the next LoadData in view 2
        /// recounts the kq columns.
        /// </summary>
        private bool KqlbChangeYn;
        /// <summary>
        /// True when bhDateBanciDict has entries, so SetDayLb looks up per-day entries only when
        /// there are any.
        /// </summary>
        private bool bhDateBanciYn;
        private System.Timers.Timer SumTimer;
        /// <summary>
        /// Set on every current-cell change. A timed tally that sees it set stops without writing
        /// the status label.
        /// </summary>
        private bool SumStopYn;
        private ToolStripButton WriteSelectCells_ToolStripButton;
        private ToolStripButton SaveData_toolStripButton;
        private ToolStripButton Find_toolStripButton;
        private ToolStripButton Exit_toolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ExportData_ToolStripButton;
        private ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// Disposes the designer components, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. exGrid1 is put in VirtualMode, so cells are read through
        /// CellValueNeeded and written through CellValuePushed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mon_ResultFrm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            Main_statusStrip = new StatusStrip();
            Info_toolStripStatusLabel = new ToolStripStatusLabel();
            Count_toolStripStatusLabel = new ToolStripStatusLabel();
            toolStrip1 = new ToolStrip();
            toolStripLabel2 = new ToolStripLabel();
            Dw_toolStripComboBox = new ToolStripComboBox();
            toolStripLabel1 = new ToolStripLabel();
            NyComboBox = new ToolStripComboBox();
            toolStripLabel3 = new ToolStripLabel();
            Show_comboBox = new ToolStripComboBox();
            WriteSelectCells_ToolStripButton = new ToolStripButton();
            KqLb_ToolStripComboBox = new ToolStripComboBox();
            SaveData_toolStripButton = new ToolStripButton();
            Find_toolStripButton = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            Exit_toolStripButton = new ToolStripButton();
            exGrid1 = new GlControl.exGrid();
            ExportData_ToolStripButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            Main_statusStrip.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(exGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // Main_statusStrip
            // 
            Main_statusStrip.Items.AddRange(new ToolStripItem[] {
            Info_toolStripStatusLabel,
            Count_toolStripStatusLabel});
            Main_statusStrip.Location = new System.Drawing.Point(0, 565);
            Main_statusStrip.Name = "Main_statusStrip";
            Main_statusStrip.Size = new System.Drawing.Size(1004, 22);
            Main_statusStrip.TabIndex = 30;
            Main_statusStrip.Text = "statusStrip1";
            // 
            // Info_toolStripStatusLabel
            // 
            Info_toolStripStatusLabel.AutoSize = false;
            Info_toolStripStatusLabel.AutoToolTip = true;
            Info_toolStripStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
            Info_toolStripStatusLabel.BorderStyle = Border3DStyle.SunkenInner;
            Info_toolStripStatusLabel.Name = "Info_toolStripStatusLabel";
            Info_toolStripStatusLabel.Size = new System.Drawing.Size(200, 17);
            Info_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Count_toolStripStatusLabel
            // 
            Count_toolStripStatusLabel.AutoSize = false;
            Count_toolStripStatusLabel.AutoToolTip = true;
            Count_toolStripStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
            Count_toolStripStatusLabel.BorderStyle = Border3DStyle.SunkenInner;
            Count_toolStripStatusLabel.Name = "Count_toolStripStatusLabel";
            Count_toolStripStatusLabel.Size = new System.Drawing.Size(789, 17);
            Count_toolStripStatusLabel.Spring = true;
            Count_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] {
            toolStripLabel2,
            Dw_toolStripComboBox,
            toolStripLabel1,
            NyComboBox,
            toolStripLabel3,
            Show_comboBox,
            WriteSelectCells_ToolStripButton,
            KqLb_ToolStripComboBox,
            SaveData_toolStripButton,
            Find_toolStripButton,
            toolStripSeparator1,
            ExportData_ToolStripButton,
            toolStripSeparator2,
            Exit_toolStripButton});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(1004, 28);
            toolStrip1.TabIndex = 31;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            toolStripLabel2.AutoSize = false;
            toolStripLabel2.Name = "toolStripLabel2";
            toolStripLabel2.Size = new System.Drawing.Size(32, 25);
            toolStripLabel2.Text = "部门";
            // 
            // Dw_toolStripComboBox
            // 
            Dw_toolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Dw_toolStripComboBox.FlatStyle = FlatStyle.Standard;
            Dw_toolStripComboBox.Name = "Dw_toolStripComboBox";
            Dw_toolStripComboBox.Size = new System.Drawing.Size(100, 28);
            Dw_toolStripComboBox.SelectedIndexChanged += new EventHandler(Dw_toolStripComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.AutoSize = false;
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new System.Drawing.Size(30, 25);
            toolStripLabel1.Text = "年月";
            // 
            // NyComboBox
            // 
            NyComboBox.AutoSize = false;
            NyComboBox.DropDownHeight = 160;
            NyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            NyComboBox.DropDownWidth = 70;
            NyComboBox.FlatStyle = FlatStyle.System;
            NyComboBox.IntegralHeight = false;
            NyComboBox.Name = "NyComboBox";
            NyComboBox.Size = new System.Drawing.Size(80, 25);
            NyComboBox.ToolTipText = "选择考勤年月";
            NyComboBox.SelectedIndexChanged += new EventHandler(NyComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel3
            // 
            toolStripLabel3.Name = "toolStripLabel3";
            toolStripLabel3.Size = new System.Drawing.Size(32, 25);
            toolStripLabel3.Text = "显示";
            toolStripLabel3.ToolTipText = "选择要显示的类别";
            // 
            // Show_comboBox
            // 
            Show_comboBox.AutoSize = false;
            Show_comboBox.DropDownHeight = 160;
            Show_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Show_comboBox.DropDownWidth = 70;
            Show_comboBox.FlatStyle = FlatStyle.System;
            Show_comboBox.IntegralHeight = false;
            Show_comboBox.Items.AddRange(new object[] {
            "考勤类别",
            "考勤时间",
            "考勤汇总"});
            Show_comboBox.Name = "Show_comboBox";
            Show_comboBox.Size = new System.Drawing.Size(80, 25);
            Show_comboBox.SelectedIndexChanged += new EventHandler(Show_comboBox_SelectedIndexChanged);
            // 
            // WriteSelectCells_ToolStripButton
            // 
            WriteSelectCells_ToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            WriteSelectCells_ToolStripButton.Image = ((Image)(resources.GetObject("WriteSelectCells_ToolStripButton.Image")));
            WriteSelectCells_ToolStripButton.ImageTransparentColor = Color.Magenta;
            WriteSelectCells_ToolStripButton.Name = "WriteSelectCells_ToolStripButton";
            WriteSelectCells_ToolStripButton.Size = new System.Drawing.Size(76, 25);
            WriteSelectCells_ToolStripButton.Text = "设置考勤(&K)";
            WriteSelectCells_ToolStripButton.ToolTipText = "设置选中单元格考勤类别，仅设置为空的单元格";
            WriteSelectCells_ToolStripButton.Click += new EventHandler(WriteSelectCells_ToolStripButton_Click);
            // 
            // KqLb_ToolStripComboBox
            // 
            KqLb_ToolStripComboBox.AutoSize = false;
            KqLb_ToolStripComboBox.DropDownHeight = 160;
            KqLb_ToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            KqLb_ToolStripComboBox.DropDownWidth = 70;
            KqLb_ToolStripComboBox.FlatStyle = FlatStyle.System;
            KqLb_ToolStripComboBox.IntegralHeight = false;
            KqLb_ToolStripComboBox.Items.AddRange(new object[] {
            "考勤类别",
            "考勤时间",
            "考勤汇总"});
            KqLb_ToolStripComboBox.Name = "KqLb_ToolStripComboBox";
            KqLb_ToolStripComboBox.Size = new System.Drawing.Size(80, 25);
            // 
            // SaveData_toolStripButton
            // 
            SaveData_toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            SaveData_toolStripButton.Image = ((Image)(resources.GetObject("SaveData_toolStripButton.Image")));
            SaveData_toolStripButton.ImageTransparentColor = Color.Magenta;
            SaveData_toolStripButton.Name = "SaveData_toolStripButton";
            SaveData_toolStripButton.Size = new System.Drawing.Size(51, 25);
            SaveData_toolStripButton.Text = "保存(&S)";
            SaveData_toolStripButton.ToolTipText = "保存数据";
            SaveData_toolStripButton.Click += new EventHandler(SaveData_toolStripButton_Click);
            // 
            // Find_toolStripButton
            // 
            Find_toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            Find_toolStripButton.Image = ((Image)(resources.GetObject("Find_toolStripButton.Image")));
            Find_toolStripButton.ImageTransparentColor = Color.Magenta;
            Find_toolStripButton.Name = "Find_toolStripButton";
            Find_toolStripButton.Size = new System.Drawing.Size(50, 25);
            Find_toolStripButton.Text = "查找(&F)";
            Find_toolStripButton.ToolTipText = "查找";
            Find_toolStripButton.Click += new EventHandler(Find_toolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
            // 
            // Exit_toolStripButton
            // 
            Exit_toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            Exit_toolStripButton.Image = ((Image)(resources.GetObject("Exit_toolStripButton.Image")));
            Exit_toolStripButton.ImageTransparentColor = Color.Magenta;
            Exit_toolStripButton.Name = "Exit_toolStripButton";
            Exit_toolStripButton.Size = new System.Drawing.Size(52, 25);
            Exit_toolStripButton.Text = "退出(&X)";
            Exit_toolStripButton.ToolTipText = "退出";
            Exit_toolStripButton.Click += new EventHandler(Exit_toolStripButton_Click);
            // 
            // exGrid1
            // 
            exGrid1.AllowUserToAddRows = false;
            exGrid1.AllowUserToDeleteRows = false;
            exGrid1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            exGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            exGrid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            exGrid1.DefaultCellStyle = dataGridViewCellStyle2;
            exGrid1.EnableHeadersVisualStyles = false;
            exGrid1.ExCanSelectColumnYn = true;
            exGrid1.ExCanSortYn = false;
            exGrid1.exCheckDataYn = false;
            exGrid1.ExDataView = null;
            exGrid1.ExFindColValues = null;
            exGrid1.ExFindDefColName = "";
            exGrid1.HaveDataViewYn = false;
            exGrid1.Location = new System.Drawing.Point(2, 33);
            exGrid1.Name = "exGrid1";
            exGrid1.PasteCheckYn = true;
            exGrid1.PasteYn = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            exGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            exGrid1.RowTemplate.Height = 23;
            exGrid1.Size = new System.Drawing.Size(1001, 529);
            exGrid1.TabIndex = 2;
            exGrid1.VirtualMode = true;
            exGrid1.CellFormatting += new DataGridViewCellFormattingEventHandler(exGrid1_CellFormatting);
            exGrid1.CellValueNeeded += new DataGridViewCellValueEventHandler(exGrid1_CellValueNeeded);
            exGrid1.CellValuePushed += new DataGridViewCellValueEventHandler(exGrid1_CellValuePushed);
            exGrid1.CurrentCellChanged += new EventHandler(exGrid1_CurrentCellChanged);
            exGrid1.DataError += new DataGridViewDataErrorEventHandler(exGrid1_DataError);
            // 
            // ExportData_ToolStripButton
            // 
            ExportData_ToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            ExportData_ToolStripButton.Image = ((Image)(resources.GetObject("ExportData_ToolStripButton.Image")));
            ExportData_ToolStripButton.ImageTransparentColor = Color.Magenta;
            ExportData_ToolStripButton.Name = "ExportData_ToolStripButton";
            ExportData_ToolStripButton.Size = new System.Drawing.Size(75, 25);
            ExportData_ToolStripButton.Text = "导出数据(&E)";
            ExportData_ToolStripButton.Click += new EventHandler(ExportData_ToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
            // 
            // Mon_ResultFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 587);
            this.Controls.Add(toolStrip1);
            this.Controls.Add(Main_statusStrip);
            this.Controls.Add(exGrid1);
            this.Name = "Mon_ResultFrm";
            this.Text = "月度考勤表";
            this.FormClosed += new FormClosedEventHandler(Mon_ResultFrm_FormClosed);
            this.Load += new EventHandler(Mon_ResultFrm_Load);
            Main_statusStrip.ResumeLayout(false);
            Main_statusStrip.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(exGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Keyed by KqClass.GetKqbhDateKey(bh, rq). SetDayLb writes code 5 for a day whose entry is
        /// 0. Must be assigned before the form loads.
        /// </summary>
        public Dictionary<string, int> bhDateBanciDict { get; set; }
        /// <summary>
        /// Stays true until init has filled the combo boxes. Selecting their first items raises
        /// SelectedIndexChanged, and LoadData returns at once while this is set.
        /// </summary>
        bool initYn = true;
        public Mon_ResultFrm()
        {
            InitializeComponent();
        }

        private void Mon_ResultFrm_Load(object sender, EventArgs e)
        {
            init();
        }

        /// <summary>
        /// Order matters. The combo boxes are filled while initYn blocks LoadData, and FillDwCombox
        /// reads dv before any filter exists. The timer must exist before grid events fire.
        /// SetHolidayKq fills empty days before the first LoadData counts and shows them.
        /// </summary>
        private void init()
        {
            Icon = CyveNia.Properties.Resources._3333;
            FillNyCombox();
            FillKqLbCombox();
            FillDwCombox();

            // Reads Count, so a null bhDateBanciDict fails here.
            bhDateBanciYn = this.bhDateBanciDict.Count > 0;
            Show_comboBox.SelectedIndex = 0;
            initYn = false;
            initSumTimer();
            SetHolidayKq();
            LoadData();
        }

        /// <summary>
        /// Rebuilds all columns for ShowIndex and refills GridFields in the same order, since
        /// CellValueNeeded maps a column index to a field through it.
        /// </summary>
        private void initGrid()
        {
            GridFields = new List<string>();
            // Each set of four arrays holds the fixed leading columns of one view: view 0, view 1
            // and view 2 in turn.
            int[] ColWidth = { 80, 80, 80, 50 };
            string[] ColNames = { "dw", "bh", "xm", "cqDays" };
            string[] ColCaptions = { "部门", "员工编号", "姓名", "出勤天数" };
            GridColumnInputType[] colTypes = { GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, default(GridColumnInputType) };
            int[] ColWidth2 = { 80, 80, 80, 80, 50, 50, 50, 50 };
            string[] ColNames2 = { "dw", "bh", "xm", "cqTimeSum", "JiaBanMinute", "chiDaoMinute", "zaoTuiMinute" };
            string[] ColCaptions2 = { "部门", "员工编号", "姓名", "出勤时间", "加班时间", "迟到时间", "早退时间" };
            GridColumnInputType[] colTypes2 = { GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.Decimal, GridColumnInputType.Decimal, GridColumnInputType.Decimal, GridColumnInputType.Decimal };
            int[] ColWidth3 = { 80, 80, 80, 80, 50 };
            string[] ColNames3 = { "dw", "bh", "xm", "cqDays" };
            string[] ColCaptions3 = { "部门", "员工编号", "姓名", "出勤天数" };
            GridColumnInputType[] colTypes3 = { GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, GridColumnInputType.TextColumm, default(GridColumnInputType) };

            exGrid1.SuspendLayout();

            // Columns and ExColPros are cleared together, because every later add appends one
            // entry to each and they must stay index-aligned.
            exGrid1.Columns.Clear();
            exGrid1.ExColPros.Clear();
            if (ShowIndex == 0)
            {
                for (int i = 0; i < ColNames.Length; i++)
                {
                    FunctionsClass.AddCol(ColNames[i], ColCaptions[i], ColWidth[i], colTypes[i], GridFields, exGrid1);
                }
            }
            else
                if (ShowIndex == 1)
                {
                    for (int i = 0; i < ColNames2.Length; i++)
                    {
                        FunctionsClass.AddCol(ColNames2[i], ColCaptions2[i], ColWidth2[i], colTypes2[i], GridFields, exGrid1);
                    }
                }
                else
                {
                    for (int i = 0; i < ColNames3.Length; i++)
                    {
                        FunctionsClass.AddCol(ColNames3[i], ColCaptions3[i], ColWidth3[i], colTypes3[i], GridFields, exGrid1);
                    }

                }

            // Views 0 and 1 get MaxDays day columns after the fixed ones. For example, a 30-day
            // month gives columns Day1 to Day30.
            if (ShowIndex < 2)
            {
                Dictionary<short, string> dict = DataClass.GetKqXiangMuDict();
                for (int i = 1; i <= MaxDays; i++)
                {
                    DataGridViewColumn col = null;
                    exGrid.exColPropertyClass ecp = new exGrid.exColPropertyClass();
                    if (ShowIndex == 0)
                    {
                        // View 0 edits day codes with a combo column whose items come from the
                        // GetKqXiangMuDict dictionary.
                        col = new DataGridViewComboBoxColumn();
                        ecp.ColumnInputType = GridColumnInputType.comboCol;
                        DataClass.SetComboCol((DataGridViewComboBoxColumn)col, ecp, dict);
                        col.DataPropertyName = "dayLb" + i.ToString();
                    }
                    else
                    {
                        col = new DataGridViewTextBoxColumn();
                        // View 1 binds the minute field but shows and accepts hours, converted in
                        // CellValueNeeded and CellValuePushed.
                        col.DataPropertyName = "dayTimes" + i.ToString();
                        ecp.ColumnInputType = GridColumnInputType.Decimal;
                        ecp.ColMaxLength = 8;
                    }
                    col.ReadOnly = false;
                    col.Name = "Day" + i.ToString();
                    GridFields.Add(col.DataPropertyName);
                    // Uses currentYear and currentMonth, which LoadData sets just before calling
                    // this method.
                    DateTime dtm = new DateTime(this.currentYear, this.currentMonth, i);
                    DayOfWeek wd = dtm.DayOfWeek;
                    string dayName = kqInit.WeekDict[wd];
                    // Header holds the day number, a blank line, and the weekday text from
                    // kqInit.WeekDict.
                    col.HeaderText = i.ToString() + "\r\n\r\n" + dayName;
                    // Saturday and Sunday columns get blue header and cell text.
                    if (wd == DayOfWeek.Saturday || wd == DayOfWeek.Sunday)
                    {
                        col.HeaderCell.Style.ForeColor = Color.Blue;
                        col.DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    col.Width = 35;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;

                    exGrid1.Columns.Add(col);
                    exGrid1.ExColPros.Add(ecp);
                }
                KqClass.SetHolidayCol(currentYear, currentMonth, exGrid1);
            }

            // View 2 gets one count column per item in kqInit.KqXiangMuDict, named kq plus the
            // key, and a final kq0 column for days with code 0. ReportOneCq fills these fields.
            if (ShowIndex == 2)
            {
                foreach (KeyValuePair<short, KqXiangMuStruct> kqxm in kqInit.KqXiangMuDict)
                {
                    string colName = "kq" + kqxm.Key.ToString();
                    AddCol(colName, kqxm.Value.kqName, 40, GridColumnInputType.intCol);
                }
                AddCol("kq0", "空白", 40, GridColumnInputType.intCol);
            }
            exGrid1.ResumeLayout();
        }

        /// <summary>
        /// Adds a text column whose data field equals its name, read-only unless told otherwise,
        /// and appends to GridFields and ExColPros in step.
        /// </summary>
        private DataGridViewColumn AddCol(string ColName, string HeaderText, int ColWidth, GridColumnInputType ColType, bool ReadOnly = true)
        {
            DataGridViewColumn col = new DataGridViewTextBoxColumn();
            col.ReadOnly = ReadOnly;
            col.Name = ColName;
            col.DataPropertyName = col.Name;
            col.HeaderText = HeaderText;
            GridFields.Add(col.DataPropertyName);
            exGrid.exColPropertyClass ecp = new exGrid.exColPropertyClass();
            ecp.ColumnInputType = ColType;
            col.Width = ColWidth;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;

            exGrid1.Columns.Add(col);
            exGrid1.ExColPros.Add(ecp);
            return col;
        }

        /// <summary>
        /// Fills empty day codes for every row in dv. It runs before any RowFilter is set, so every
        /// row of MonKq_tb is covered.
        /// </summary>
        private void SetHolidayKq()
        {
            // With a single loaded month, every row shares it, so only the sort and the initial
            // holiday data are needed.
            bool onlyCurrentMonYn = NyComboBox.Items.Count == 1;
            if (!onlyCurrentMonYn)
            {
                // Sorting by year and month first keeps each month's rows together, so holiday
                // data is reloaded only when the month changes along the loop.
                dv.Sort = "theYear Asc,theMon Asc,dw Asc,xm Asc";
            }
            else
            {
                dv.Sort = "dw Asc,xm Asc";
            }
            // NyComboBox text is the year-month string from nyLst: characters 0 to 3 are the year,
            // 4 and 5 the month.
            int theYear = DataClass.GetIntValue(NyComboBox.Text.Substring(0, 4));
            int theMon = DataClass.GetIntValue(NyComboBox.Text.Substring(4, 2));
            List<xmlData.HolidayData> hdLst = KqClass.GetHdlst(theYear);
            // Keeps holidays whose start month is at or before theMon and whose end month is at or
            // after it, comparing month numbers only.
            List<xmlData.HolidayData> hdLst_month = hdLst.Where(a => a.HolidayStartDate.Month <= theMon && a.HolidayEndDate.Month >= theMon).ToList();
            int days = DateTime.DaysInMonth(theYear, theMon);

            DataTable hldTable = GetHolidayData(theYear, theMon);
            for (int i = 0; i < dv.Count; i++)
            {
                DataRowView drv = dv[i];
                string bh = drv["bh"].ToString();
                if (!onlyCurrentMonYn)
                {
                    // Reloads the per-month data when the sorted loop reaches a row of another
                    // month.
                    if (DataClass.GetIntValue(drv["theYear"]) != theYear || DataClass.GetIntValue(drv["theMon"]) != theMon)
                    {
                        theYear = DataClass.GetIntValue(drv["theYear"]);
                        theMon = DataClass.GetIntValue(drv["theMon"]);
                        days = DateTime.DaysInMonth(theYear, theMon);
                        hldTable = GetHolidayData(theYear, theMon);
                        hdLst = KqClass.GetHdlst(theYear);
                        hdLst_month = hdLst.Where(a => a.HolidayStartDate.Month <= theMon && a.HolidayEndDate.Month >= theMon).ToList();
                    }
                }
                // Limits hldTable's default view to this row's kqbh, with quotes doubled. SetDayLb
                // reads that view.
                hldTable.DefaultView.RowFilter = "kqbh='" + bh.Replace("'", "''") + "'";
                SetDayLb(ref drv, days, theYear, theMon, hdLst_month, hldTable);
            }
        }

        /// <summary>
        /// Binds the code dictionary so SelectedValue is the code key that SetSelectCellsKqLb
        /// writes into cells.
        /// </summary>
        private void FillKqLbCombox()
        {

            Dictionary<short, string> dict = DataClass.GetKqXiangMuDict();
            BindingSource bs = new BindingSource();
            bs.DataSource = dict;
            ComboBox cb = KqLb_ToolStripComboBox.ComboBox;
            cb.DataSource = bs;
            cb.ValueMember = "Key";
            cb.DisplayMember = "Value";
        }

        /// <summary>
        /// Lists the distinct dw values sorted, behind one extra first entry. LoadData treats index
        /// 0 as no dw filter.
        /// </summary>
        private void FillDwCombox()
        {
            HashSet<string> dwSet = new HashSet<string>();
            foreach (DataRowView drv in dv)
            {
                string dw = drv["dw"].ToString();
                if (!dwSet.Contains(dw))
                {
                    dwSet.Add(dw);
                }
            }
            List<string> dwLst = dwSet.ToList();
            dwLst.Sort();
            dwLst.Insert(0, "所有部门");
            Dw_toolStripComboBox.ComboBox.Items.AddRange(dwLst.ToArray());
            // Raises SelectedIndexChanged, whose LoadData call returns at once during init.
            Dw_toolStripComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills only day fields that GetIntValue reads as 0. A legal holiday range wins with code
        /// 9. Otherwise, a weekday takes code 5 from a holiday range, or else the XiuJiaLb of a
        /// covering leave record. A weekend takes code 5 when WeekEndYn is set. If still unset, a
        /// bhDateBanciDict entry of 0 gives code 5.
        /// </summary>
        private void SetDayLb(ref DataRowView drv, int days, int theYear, int theMon, List<xmlData.HolidayData> hdLst, DataTable hldTbl)
        {
            bool weekEndYn = (bool)drv["WeekEndYn"];
            for (int i = 1; i <= days; i++)
            {
                string fldName = "dayLb" + i.ToString();
                if (DataClass.GetIntValue(drv[fldName]) == 0)
                {
                    DateTime dtm = new DateTime(theYear, theMon, i);
                    bool ykq = false;
                    foreach (xmlData.HolidayData hd in hdLst)  //法定假日
                    {
                        if (dtm >= hd.LegalStartDate && dtm <= hd.LegalEndDate)
                        {
                            ykq = true;
                            drv[fldName] = 9;
                            break;
                        }
                    }
                    if (!ykq) // 非法定假日
                    {
                        if (dtm.DayOfWeek != DayOfWeek.Saturday && dtm.DayOfWeek != DayOfWeek.Sunday)  //工作日   
                        {
                            foreach (xmlData.HolidayData hd in hdLst)  //节假日
                            {
                                if (dtm >= hd.HolidayStartDate && dtm <= hd.HolidayEndDate)
                                {
                                    drv[fldName] = 5;
                                    ykq = true;
                                    break;
                                }
                            }
                            if (!ykq)
                            {
                                // No break, so when several leave records cover the day, the last
                                // one in view order decides the code.
                                foreach (DataRowView xiu in hldTbl.DefaultView)
                                {
                                    if (dtm >= (DateTime)xiu["StartDate"] && dtm <= (DateTime)xiu["EndDate"])
                                    {
                                        drv[fldName] = xiu["XiuJiaLb"];
                                        ykq = true;
                                    }
                                }
                            }
                        }
                        else   //否则是周末
                        {
                            if (weekEndYn)
                            {
                                drv[fldName] = 5;
                                ykq = true;
                            }
                        }
                        // Reached by both weekday and weekend days that no earlier rule filled.
                        if (!ykq)
                        {
                            if (this.bhDateBanciYn)
                            {
                                string bh = drv["bh"].ToString();
                                int rq = KqClass.GetRq(dtm);
                                string qrykey = KqClass.GetKqbhDateKey(bh, rq);
                                int banciId = 0;
                                if (this.bhDateBanciDict.TryGetValue(qrykey, out banciId))
                                {
                                    if (banciId == 0)
                                    {
                                        drv[fldName] = 5;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the leave records that start in or before the given year and month and end in or
        /// after it. The key is the worker's kqbh, so SetHolidayKq can filter by employee.
        /// </summary>
        private DataTable GetHolidayData(int theYear, int theMon)
        {
            // Compares year*100+month on both ends. For example, a record running from month 11 of
            // one year to month 2 of the next matches both of those months and every month between
            // them.
            string sql = "Select w.kqbh,h.XiuJiaLb,h.StartDate,h.EndDate From HolidayLedger As h Inner Join workers As w On h.workerId=w.id Where Year(StartDate)*100+Month(StartDate)<={0}*100+{1} And Year(EndDate)*100+Month(EndDate)>={0}*100+{1}";
            sql = string.Format(sql, theYear, theMon);
            return DbHelp.FillTable(sql);
        }

        /// <summary>
        /// Expects the rows of one bh and one month to be contiguous in kqB_tb. A new month row
        /// starts whenever bh, year or month differs from the previous input row. Before that, the
        /// finished row gets its six tallies written.
        /// </summary>
        public void MakeMonKq(DataTable kqB_tb)
        {
            nyLst = new List<string>();

            MonKq_tb = new DataTable();
            KqClass.initKq_Mon_Tb(MonKq_tb);
            MonKq_tb.Rows.Clear();

            string bh = "";
            DataRow drMon = null;
            int chiDaoCiShu = 0, zaoTuiCiShu = 0, jiaBanCiShu = 0, jiaBanMinute = 0, chiDaoMinute = 0, zaoTuiMinute = 0;
            // Year and month of the previous input row, compared to detect a month boundary.
            int maxYear = 0, maxMon = 0;
            foreach (DataRow dr in kqB_tb.Rows)
            {
                int rq = DataClass.GetIntValue(dr["rq"]);
                DateTime dtm = KqClass.GetDateTimeFromRq(rq);
                string bh2 = dr["bh"].ToString();
                // If one bh's rows for a month are split by other rows, that bh gets more than one
                // month row.
                if (bh2 != bh || dtm.Year != maxYear || dtm.Month != maxMon)
                {
                    if (drMon != null)
                    {
                        drMon["ChiDaoCiShu"] = chiDaoCiShu;
                        drMon["ZaoTuiCiShu"] = zaoTuiCiShu;
                        drMon["JiaBanCiShu"] = jiaBanCiShu;
                        drMon["JiaBanMinute"] = jiaBanMinute;
                        drMon["chiDaoMinute"] = chiDaoMinute;
                        drMon["zaoTuiMinute"] = zaoTuiMinute;
                    }
                    drMon = MonKq_tb.NewRow();
                    drMon["bh"] = dr["bh"];
                    drMon["xm"] = dr["xm"];
                    drMon["dw"] = dr["dw"];
                    drMon["WeekEndYn"] = dr["WeekEndYn"];
                    drMon["theYear"] = dtm.Year;
                    drMon["theMon"] = dtm.Month;
                    MonKq_tb.Rows.Add(drMon);
                    bh = bh2;
                    chiDaoCiShu = 0; chiDaoMinute = 0;
                    zaoTuiCiShu = 0; zaoTuiMinute = 0;
                    jiaBanCiShu = 0; jiaBanMinute = 0;
                    // The month joins nyLst only when it differs from the previous row's month,
                    // and Contains keeps entries distinct.
                    if (maxYear != dtm.Year || maxMon != dtm.Month)
                    {
                        maxYear = dtm.Year;
                        maxMon = dtm.Month;
                        // Year followed by a two-digit month, the format that SetHolidayKq,
                        // LoadData and SaveData slice with Substring(0,4) and Substring(4,2).
                        string ny = maxYear.ToString() + maxMon.ToString("D2");
                        if (!nyLst.Contains(ny))
                        {
                            nyLst.Add(ny);
                        }
                    }
                }

                // The day-of-month picks the field. A later input row for the same day overwrites
                // the earlier one.
                string fldName = "dayTimes" + dtm.Day.ToString();
                drMon[fldName] = dr["TotalMinute"];

                fldName = "dayLb" + dtm.Day.ToString();
                drMon[fldName] = dr["kqlb"];

                // Each tally sums the minutes and counts the days with a positive value. For
                // example, chiDaoMinute values 0, 5 and 12 give 17 minutes and a count of 2.
                int minute = DataClass.GetIntValue(dr["chiDaoMinute"]);
                chiDaoMinute += minute;
                chiDaoCiShu = (minute > 0 ? chiDaoCiShu + 1 : chiDaoCiShu);

                minute = DataClass.GetIntValue(dr["zaoTuiMinute"]);
                zaoTuiMinute += minute;
                zaoTuiCiShu = (minute > 0 ? zaoTuiCiShu + 1 : zaoTuiCiShu);

                minute = DataClass.GetIntValue(dr["JiaBanMinute"]);
                jiaBanMinute += minute;
                jiaBanCiShu = (minute > 0 ? jiaBanCiShu + 1 : jiaBanCiShu);
            }
            // Writes the last row's tallies, which the loop only writes when another row begins.
            // drMon is set only inside the loop, so the input needs at least one row.
            drMon["ChiDaoCiShu"] = chiDaoCiShu;
            drMon["ZaoTuiCiShu"] = zaoTuiCiShu;
            drMon["JiaBanCiShu"] = jiaBanCiShu;
            drMon["JiaBanMinute"] = jiaBanMinute;
            drMon["chiDaoMinute"] = chiDaoMinute;
            drMon["zaoTuiMinute"] = zaoTuiMinute;
            // dv is first assigned here. init, SetHolidayKq and LoadData all need it.
            dv = MonKq_tb.DefaultView;
            MakeCqTimeSum();
            MakeAllCqDays();

        }


        private void MakeCqTimeSum()
        {
            foreach (DataRowView drv in dv)
            {
                MakeOneCqTime(drv);
            }
        }

        /// <summary>
        /// Rounds each day's minutes to a tenth of an hour and back to minutes before summing,
        /// matching the hours CellValueNeeded shows. For example, 125 minutes becomes 2.1 hours,
        /// which is 126 minutes. All 31 day fields are read.
        /// </summary>
        private void MakeOneCqTime(DataRowView drv)
        {
            int cqTime = 0;
            for (int i = 1; i <= 31; i++)
            {
                string fldName = "dayTimes" + i.ToString();
                decimal times = DataClass.GetDecimalValue(drv[fldName]);
                decimal m = Math.Round((times / 60), 1, MidpointRounding.AwayFromZero);
                m = Math.Round((m * 60), 0, MidpointRounding.AwayFromZero);
                cqTime += DataClass.GetIntValue(m);
            }
            drv["cqTimeSum"] = cqTime;
        }

        private void MakeAllCqDays()
        {
            foreach (DataRowView drv in dv)
            {
                MakeOneCqDays(drv);
            }
        }

        /// <summary>
        /// Counts the day codes found in kqInit.KqXiangMuDict whose cqLb is 1. Codes missing from
        /// the dictionary are not counted.
        /// </summary>
        private void MakeOneCqDays(DataRowView drv)
        {
            int cqDays = 0;
            for (int i = 1; i <= 31; i++)
            {
                string fldName = "dayLb" + i.ToString();
                short kqlb = DataClass.GetShortValue(drv[fldName]);
                KqXiangMuStruct kxms;
                if (kqInit.KqXiangMuDict.TryGetValue(kqlb, out kxms))
                {
                    if (kxms.cqLb == 1)
                    {
                        cqDays++;
                    }
                }
            }
            drv["cqDays"] = cqDays;
        }

        /// <summary>
        /// Covers only the rows the current RowFilter shows. That is why a dw change sets
        /// KqlbChangeYn.
        /// </summary>
        private void ReportAllCq()
        {
            foreach (DataRowView drv in dv)
            {
                ReportOneCq(drv);
            }
            KqlbChangeYn = false;
        }

        /// <summary>
        /// Resets the kq counters that already hold a value, then adds one to the kq column of each
        /// day's code, for days 1 to MaxDays. For example, three days with code 2 and one empty day
        /// give kq2 = 3 and kq0 = 1.
        /// </summary>
        private void ReportOneCq(DataRowView drv)
        {
            string colName;
            foreach (KeyValuePair<short, KqXiangMuStruct> kqxm in kqInit.KqXiangMuDict)
            {
                colName = "kq" + kqxm.Key.ToString();
                if (drv[colName] != DBNull.Value)
                {
                    drv[colName] = 0;
                }
            }
            if (drv["kq0"] != DBNull.Value)
            {
                drv["kq0"] = 0;
            }
            for (int i = 1; i <= MaxDays; i++)
            {
                string fldName = "dayLb" + i.ToString();
                short kqlb = DataClass.GetShortValue(drv[fldName]);
                colName = "kq" + kqlb.ToString();
                // A code no longer among the attendance items has no column and is not counted.
                if (!drv.Row.Table.Columns.Contains(colName))
                    continue;
                int times = DataClass.GetIntValue(drv[colName]);
                times++;
                drv[colName] = times;
            }
        }

        /// <summary>
        /// Items keep nyLst order, so index 0 is the first month in the input.
        /// </summary>
        private void FillNyCombox()
        {
            NyComboBox.Items.AddRange(nyLst.ToArray());
            if (NyComboBox.Items.Count > 0)
            {
                NyComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Applies the department filter and, when more than one month is loaded, the month filter.
        /// It then rebuilds the grid. Tallies are redone when the month changes, or when categories
        /// were edited or the department changed and the totals view is shown.
        /// </summary>
        private void LoadData()
        {
            // Keeps the combo events raised during init from running before dv and the sort are
            // ready.
            if (initYn) { return; }
            // Empties the virtual grid first, so no cell is read through dv while the filter and
            // columns change.
            exGrid1.RowCount = 0;

            if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
            {
                // Any entry after the first filters by its dw text, with quotes doubled for the
                // filter syntax.
                dv.RowFilter = "dw='" + this.Dw_toolStripComboBox.Text.Replace("'", "''") + "'";
            }
            else
            {
                dv.RowFilter = "";
            }
            int theYear = DataClass.GetIntValue(NyComboBox.Text.Substring(0, 4));
            int theMon = DataClass.GetIntValue(NyComboBox.Text.Substring(4, 2));
            MaxDays = DateTime.DaysInMonth(theYear, theMon);
            // The month filter is needed only when several months are loaded. With one month,
            // every row already belongs to it.
            if (NyComboBox.Items.Count > 1)
            {
                string filter = "theYear=" + theYear.ToString() + " And theMon=" + theMon.ToString();
                if (dv.RowFilter != "")
                {
                    filter = dv.RowFilter + " And " + filter;
                }
                dv.RowFilter = filter;
            }
            // ReportAllCq runs after MaxDays is set, since ReportOneCq counts days up to it.
            if (theYear != currentYear || theMon != currentMonth)
            {
                ReportAllCq();
            }
            else
                if (ShowIndex == 2 && KqlbChangeYn)
                {
                    ReportAllCq();
                }

            // Set before initGrid, which builds the weekday headers from these fields.
            currentYear = theYear;
            currentMonth = theMon;
            initGrid();
            exGrid1.RowCount = dv.Count;
            Info_toolStripStatusLabel.Text = "共" + dv.Count.ToString() + "人";
        }

        /// <summary>
        /// Writes the chosen code only into selected cells at column index 3 or above whose value
        /// reads as 0. In virtual mode, setting Value raises CellValuePushed, which stores the code
        /// in dv and recounts cqDays.
        /// </summary>
        private void SetSelectCellsKqLb()
        {
            if (KqLb_ToolStripComboBox.SelectedIndex > -1)
            {
                if (exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 0)
                {
                    short kqlb = DataClass.GetShortValue(KqLb_ToolStripComboBox.ComboBox.SelectedValue);
                    foreach (DataGridViewCell dgCell in exGrid1.SelectedCells)
                    {
                        if (dgCell.ColumnIndex >=  DayStartCol)
                        {
                            if (DataClass.GetShortValue(dgCell.Value) == 0)
                            {
                                dgCell.Value = kqlb;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each loaded month, asks before overwriting a month that already has rows in MonKq.
        /// No skips that month. Yes maps each existing kqBh to its id, so StartSave updates those
        /// rows instead of inserting new ones.
        /// </summary>
        private void SaveData()
        {
            Dictionary<string, WorkerInfoStruct> WorkerBhDict = KqClass.GetWorkerBhData();
            Dictionary<string, int> BhIdDict = new Dictionary<string, int>();
            string sql = "Select Max(id) As maxId From MonKq";
            // New ids continue from the current maximum. MaxId is passed by ref, so ids stay
            // unique across all months in one save.
            int MaxId = DataClass.GetIntValue(DbHelp.ExecuteScalar(sql, kqInit.conn));
            int count = 0;
            for (int i = 0; i < NyComboBox.Items.Count; i++)
            {
                // Reset for each month, so one month's existing ids are never used for another
                // month.
                BhIdDict = new Dictionary<string, int>();
                int theYear = DataClass.GetIntValue(NyComboBox.Items[i].ToString().Substring(0, 4));
                int theMon = DataClass.GetIntValue(NyComboBox.Items[i].ToString().Substring(4, 2));
                // Returns a constant when any row exists for the month. ExecuteScalar gives null
                // when the query returns no rows.
                sql = "Select Top 1 888 From MonKq Where theYear={0} And theMon={1}";
                sql = string.Format(sql, theYear, theMon);
                if (DbHelp.ExecuteScalar(sql, kqInit.conn) != null)
                {
                    string warn = "存在" + theYear.ToString() + "年" + theMon.ToString() + "月考勤数据，是否覆盖?";
                    if (MessageBox.Show(warn, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
                    {
                        continue;
                    }
                    else
                    {
                        sql = "Select m.id,w.kqBh From MonKq As m Inner Join  workers As w On m.workerId=w.id  Where m.theYear={0} And m.theMon={1}";
                        sql = string.Format(sql, theYear, theMon);
                        DataTable tb = DbHelp.FillTable(sql);
                        BhIdDict = new Dictionary<string, int>();
                        foreach (DataRowView thedrv in tb.DefaultView)
                        {
                            string bh = thedrv["kqBh"].ToString();
                            // When a kqBh has several rows, the first id read is kept.
                            if (!BhIdDict.ContainsKey(bh))
                            {
                                BhIdDict.Add(bh, DataClass.GetIntValue(thedrv["id"]));
                            }
                        }
                    }

                }
                DataView monthDv = new DataView(this.MonKq_tb);   // AsDataView is not supported on Mono
                // With several months loaded, only this month's rows are saved in this pass.
                if (this.nyLst.Count > 1)
                {
                    monthDv.RowFilter = "theYear=" + theYear.ToString() + " And theMon=" + theMon.ToString();
                }
                StartSave(monthDv, WorkerBhDict, ref MaxId, ref count, BhIdDict);
            }
            Count_toolStripStatusLabel.Text = "共保存了 " + count.ToString() + " 条记录.";
        }

        /// <summary>
        /// Added rows become an UPDATE when their bh already has an id in BhIdDict. Otherwise they
        /// become an INSERT with the next MaxId, provided WorkerDict knows the bh. A bh it does not
        /// know produces no statement. Modified rows are updated by their stored id, and unchanged
        /// rows are skipped.
        /// </summary>
        private void StartSave(DataView theDv, Dictionary<string, WorkerInfoStruct> WorkerDict, ref int MaxId, ref int count, Dictionary<string, int> BhIdDict)
        {
            string paraSql = @"Insert Into MonKq ([id],[workerId],[theYear],[theMon],[cqDays],[cqTimeSum],[ChiDaoCiShu],[ZaoTuiCiShu],[JiaBanCiShu],[JiaBanMinute],[chiDaoMinute],[zaoTuiMinute],[WeekEndYn],[dayTimes1],[dayTimes2],[dayTimes3],[dayTimes4],[dayTimes5],[dayTimes6],[dayTimes7],[dayTimes8],[dayTimes9],[dayTimes10],[dayTimes11],[dayTimes12],[dayTimes13],[dayTimes14],[dayTimes15],[dayTimes16],[dayTimes17],[dayTimes18],[dayTimes19],[dayTimes20],[dayTimes21],[dayTimes22],[dayTimes23],[dayTimes24],[dayTimes25],[dayTimes26],[dayTimes27],[dayTimes28],[dayTimes29],[dayTimes30],[dayTimes31],[dayLb1],[dayLb2],[dayLb3],[dayLb4],[dayLb5],[dayLb6],[dayLb7],[dayLb8],[dayLb9],[dayLb10],[dayLb11],[dayLb12],[dayLb13],[dayLb14],[dayLb15],[dayLb16],[dayLb17],[dayLb18],[dayLb19],[dayLb20],[dayLb21],[dayLb22],[dayLb23],[dayLb24],[dayLb25],[dayLb26],[dayLb27],[dayLb28],[dayLb29],[dayLb30],[dayLb31]) ";
            string paraSqlUpdate = "Update MonKq Set ";
            // Order must match the column list after id and workerId in paraSql, since the INSERT
            // values are appended in this order.
            string[] fldNames = { "theYear", "theMon", "cqDays", "cqTimeSum", "ChiDaoCiShu", "ZaoTuiCiShu", "JiaBanCiShu", "JiaBanMinute", "chiDaoMinute", "zaoTuiMinute", "WeekEndYn", "dayTimes1", "dayTimes2", "dayTimes3", "dayTimes4", "dayTimes5", "dayTimes6", "dayTimes7", "dayTimes8", "dayTimes9", "dayTimes10", "dayTimes11", "dayTimes12", "dayTimes13", "dayTimes14", "dayTimes15", "dayTimes16", "dayTimes17", "dayTimes18", "dayTimes19", "dayTimes20", "dayTimes21", "dayTimes22", "dayTimes23", "dayTimes24", "dayTimes25", "dayTimes26", "dayTimes27", "dayTimes28", "dayTimes29", "dayTimes30", "dayTimes31", "dayLb1", "dayLb2", "dayLb3", "dayLb4", "dayLb5", "dayLb6", "dayLb7", "dayLb8", "dayLb9", "dayLb10", "dayLb11", "dayLb12", "dayLb13", "dayLb14", "dayLb15", "dayLb16", "dayLb17", "dayLb18", "dayLb19", "dayLb20", "dayLb21", "dayLb22", "dayLb23", "dayLb24", "dayLb25", "dayLb26", "dayLb27", "dayLb28", "dayLb29", "dayLb30", "dayLb31" };
            paraSql += " Values (";
            OleDbCommand oleComm = new OleDbCommand();
            oleComm.Connection = kqInit.conn;
            foreach (DataRowView aDrv in theDv)
            {
                DataRow aDr = aDrv.Row;
                StringBuilder sb = new StringBuilder();
                string sql = "";
                if (aDr.RowState == DataRowState.Added)
                {
                    string bh = aDrv["bh"].ToString();
                    if (!BhIdDict.ContainsKey(bh))
                    {
                        WorkerInfoStruct wis;
                        if (WorkerDict.TryGetValue(bh, out wis))
                        {
                            MaxId = MaxId + 1;
                            sb.Append(paraSql);
                            sb.Append(MaxId.ToString() + ",");
                            sb.Append(wis.workerId.ToString() + ",");
                            MakeFieldsSql(fldNames, aDrv, ref sb);
                            sb.Append(")");
                            sql = sb.ToString();
                            // Storing the new id lets later edits of this row update it by id once
                            // AcceptChanges marks it unchanged.
                            aDrv["id"] = MaxId;
                        }
                    }
                    else
                    {
                        int id = BhIdDict[bh];
                        sb.Append(paraSqlUpdate);
                        MakeFieldsSql(fldNames, aDrv, ref sb, false);
                        sql = sb.ToString();
                        sql += " Where id=" + id.ToString();
                        aDrv["id"] = id;
                    }
                }
                else if (aDr.RowState == DataRowState.Modified)
                {
                    sb.Append(paraSqlUpdate);
                    MakeFieldsSql(fldNames, aDrv, ref sb, false);
                    sql = sb.ToString();
                    sql += " Where id=" + aDr["id"].ToString();
                }
                if (sql != "")
                {
                    oleComm.CommandText = sql;
                    oleComm.ExecuteNonQuery();
                    count++;
                    // AcceptChanges makes the row unchanged, so a second save skips it unless it
                    // is edited again.
                    if (aDr.RowState != DataRowState.Detached)
                    {
                        aDr.AcceptChanges();
                    }
                }
            }
            oleComm.Dispose();
        }

        /// <summary>
        /// Appends each field's value as text, with DBNull written as 0. When AddYn is false, each
        /// becomes [name]=value for an UPDATE. For example, fields a and b holding 3 and DBNull
        /// give "3,0" or "[a]=3,[b]=0".
        /// </summary>
        private void MakeFieldsSql(string[] Fields, DataRowView drv, ref StringBuilder sb, bool AddYn = true)
        {
            int iMax = Fields.Length;
            for (int i = 0; i < iMax; i++)
            {
                string fldName = Fields[i];
                string val = (drv[fldName] == DBNull.Value ? "0" : drv[fldName].ToString());
                if (!AddYn)
                {
                    val = "[" + fldName + "]=" + val;
                }
                sb.Append(val);
                if (i < iMax - 1)
                {
                    sb.Append(",");
                }
            }
        }

        /// <summary>
        /// One-shot timer, 200 ms. It runs the tally for large selections after a delay.
        /// </summary>
        private void initSumTimer()
        {
            this.SumTimer = new System.Timers.Timer();
            // Elapsed is raised on the UI thread through the form, so the grid is read there.
            this.SumTimer.SynchronizingObject = this;
            // One-shot: each qualifying cell change re-enables it, so the tally runs 200 ms after
            // the last change.
            this.SumTimer.AutoReset = false;
            this.SumTimer.Interval = 200;
            this.SumTimer.Elapsed += new ElapsedEventHandler(SumTimer_Elapsed);
        }

        private void SumTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            CalcCellsKqDay(true);
        }

        /// <summary>
        /// Cancels any pending timed tally first, then starts a new one only when the current cell
        /// is in a column that view can tally.
        /// </summary>
        private void exGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
            this.SumTimer.Enabled = false;
            this.SumStopYn = true;
            // Day columns in view 0 start above index 3. Views 1 and 2 start at index 3, so
            // cqTimeSum and the kq columns count.
            if (ShowIndex == 0 && exGrid1.CurrentCellAddress.X > DayStartCol || ShowIndex == 1 && exGrid1.CurrentCellAddress.X >= DayStartCol || ShowIndex == 2 && exGrid1.CurrentCellAddress.X > DayStartCol - 1)
            {
                // More than 50 selected cells are counted after the timer's delay, so dragging
                // across cells stays responsive. Smaller selections are counted at once.
                if (exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 50)
                {
                    this.SumStopYn = false;
                    this.SumTimer.Enabled = true;
                }
                else
                {
                    CalcCellsKqDay(false);
                }
            }
        }

        /// <summary>
        /// Builds the status text for the selected cells. The category view counts days per item,
        /// and the other views sum cell values. When run by the timer, a new cell change
        /// sets SumStopYn and the loop quits without updating. Any exception, such as the selection
        /// changing mid-loop, discards the result.
        /// </summary>
        private void CalcCellsKqDay(bool otherThreadYn)
        {
            bool calcYn = true;
            decimal sumVal = 0;
            Dictionary<short, IntStringClass> tjInfo = new Dictionary<short, IntStringClass>();
            try
            {
                foreach (DataGridViewCell dgvCell in exGrid1.SelectedCells)
                {
                    int iRow = dgvCell.RowIndex;
                    int iCol = dgvCell.ColumnIndex;
                    if (this.SumStopYn)
                    {
                        if (otherThreadYn)
                        {
                            calcYn = false;
                            break;
                        }
                    }
                    // A selected cell in a fixed leading column abandons the whole tally.
                    if (ShowIndex == 0 && iCol <= DayStartCol || ShowIndex == 1 && iCol < DayStartCol - 1)
                    {
                        calcYn = false;
                        break;
                    }
                    if (ShowIndex == 0)
                    {
                        short kqlb = 0;
                        // Reads the stored code through dv and GridFields rather than the cell's
                        // shown value.
                        if (dv[iRow][GridFields[iCol]] != DBNull.Value)
                        {
                            kqlb = Convert.ToInt16(dv[iRow][GridFields[iCol]]);
                        }
                        if (!tjInfo.ContainsKey(kqlb))
                        {
                            // The first cell of a code starts its count at 1. A nonzero code
                            // missing from the dictionary keeps the default label.
                            IntStringClass iss = new IntStringClass(1, "其他");
                            if (kqlb == 0)
                            {
                                iss.Value = "空白";
                            }
                            else
                                if (kqInit.KqXiangMuDict.ContainsKey(kqlb))
                                {
                                    iss.Value = kqInit.KqXiangMuDict[kqlb].kqName;
                                }
                            tjInfo.Add(kqlb, iss);

                        }
                        else
                        {
                            tjInfo[kqlb].Code += 1;
                        }
                    }
                    else
                        if (ShowIndex >= 1)
                        {
                            // Sums the values as shown, so view 1 day cells add hours. For
                            // example, 8.0 and 7.5 give 15.5.
                            sumVal += DataClass.GetDecimalValue(dgvCell.Value);
                        }
                }
            }
            catch
            {
                calcYn = false;
            }
            if (calcYn)
            {
                string txt = "";
                if (ShowIndex == 0)
                {
                    txt = "出勤情况：";
                    // Positive codes are listed in ascending order, and the code-0 count is
                    // appended last.
                    List<short> lst = tjInfo.Keys.ToList();
                    lst.Sort();
                    foreach (short kqlb in lst)
                    {
                        if (kqlb > 0)
                        {
                            txt += tjInfo[kqlb].Value + ":" + tjInfo[kqlb].Code.ToString() + " 天,";
                        }
                    }
                    if (lst.Count > 0)
                    {
                        if (lst[0] == 0)
                        {
                            txt += tjInfo[0].Value + ":" + tjInfo[0].Code.ToString() + " 天,";
                        }
                    }
                    // Drops the trailing comma left by the last entry.
                    txt = txt.Substring(0, txt.Length - 1);
                }
                else
                    if (ShowIndex == 1)
                    {
                        txt = "共出勤: " + sumVal.ToString() + " 小时";
                    }
                    else
                        if (ShowIndex == 2)
                        {
                            txt = "共计: " + sumVal.ToString() + " 天";
                        }

                if (otherThreadYn)
                {
                    Action action = delegate
                    {
                        Count_toolStripStatusLabel.Text = txt;
                    };
                    // A timed tally sets the label through Invoke, which on the UI thread runs at
                    // once.
                    Main_statusStrip.Invoke(action);
                }
                else
                {
                    Count_toolStripStatusLabel.Text = txt;
                }
            }
        }

        private void NyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// View 1 day cells show minutes as hours rounded to one decimal, for example 450 minutes
        /// as 7.5. A value of zero or less, or DBNull, leaves the cell empty. Every other cell
        /// shows the dv field as stored.
        /// </summary>
        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                if (ShowIndex == 0)
                {
                    e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
                }
                else
                    if (ShowIndex == 1)
                    {
                        if (e.ColumnIndex >= DayStartCol && dv[e.RowIndex][GridFields[e.ColumnIndex]] != DBNull.Value)
                        {
                            decimal times = DataClass.GetDecimalValue(dv[e.RowIndex][GridFields[e.ColumnIndex]]);
                            times = Math.Round((times / 60), 1, MidpointRounding.AwayFromZero);
                            if (times > 0)
                            {
                                e.Value = times;
                            }
                        }
                        else
                        {
                            e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
                        }
                    }
                    else
                    {
                        e.Value = dv[e.RowIndex][GridFields[e.ColumnIndex]];
                    }
            }
        }

        /// <summary>
        /// View 0 stores the picked code, recounts cqDays and repaints that cell. It also marks the
        /// totals view for a recount. View 1 converts the typed hours back to minutes, for example
        /// 7.5 to 450, and recomputes cqTimeSum. View 2 stores nothing.
        /// </summary>
        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex >= DayStartCol)
            {
                if (ShowIndex == 0)
                {
                    dv[e.RowIndex][GridFields[e.ColumnIndex]] = DataClass.GetIntValue(e.Value);
                    MakeOneCqDays(dv[e.RowIndex]);
                    exGrid1.InvalidateCell(exGrid1["cqDays", e.RowIndex]);
                    KqlbChangeYn = true;
                }
                else
                    if (ShowIndex == 1)
                    {
                        decimal times = DataClass.GetDecimalValue(e.Value);
                        times = Math.Round((times * 60), 0, MidpointRounding.AwayFromZero);

                        dv[e.RowIndex][GridFields[e.ColumnIndex]] = DataClass.GetDecimalValue(times);
                        MakeOneCqTime(dv[e.RowIndex]);
                        exGrid1.InvalidateCell(exGrid1["cqTimeSum", e.RowIndex]);
                    }
            }
        }

        /// <summary>
        /// Logs the column and message and cancels the error instead of letting the grid show its
        /// default error dialog.
        /// </summary>
        private void exGrid1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Console.WriteLine("colIndex:{0},ex:{1}", e.ColumnIndex, e.Exception.Message);
            e.Cancel = true;
        }

        /// <summary>
        /// Empties the grid before ShowIndex changes, so no cell is read with the new view's
        /// mapping against old columns. Setting codes is enabled only in view 0.
        /// </summary>
        private void Show_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            exGrid1.RowCount = 0;
            ShowIndex = Show_comboBox.SelectedIndex;
            WriteSelectCells_ToolStripButton.Enabled = ShowIndex == 0;
            LoadData();
        }

        /// <summary>
        /// In view 0, colours the text of day cells holding a known nonzero code with that item's
        /// colour. A colour equal to Color.FromArgb(0) leaves the default.
        /// </summary>
        private void exGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (ShowIndex == 0)
            {
                if (e.ColumnIndex > DayStartCol &&  dv[e.RowIndex][GridFields[e.ColumnIndex]] != DBNull.Value)
                {
                    short kqlb = Convert.ToInt16(dv[e.RowIndex][GridFields[e.ColumnIndex]]);
                    KqXiangMuStruct kqStruct;
                    // A code no longer among the attendance items keeps the default colour.
                    if (kqlb != 0 && kqInit.KqXiangMuDict.TryGetValue(kqlb, out kqStruct))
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

        private void WriteSelectCells_ToolStripButton_Click(object sender, EventArgs e)
        {
            SetSelectCellsKqLb();
        }

        /// <summary>
        /// Releases the month table and the timer when the form closes.
        /// </summary>
        private void Mon_ResultFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MonKq_tb.Dispose();
            this.SumTimer.Close();
            this.SumTimer.Dispose();
        }

        private void SaveData_toolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A month change tallied only the rows of the department then shown, so the totals
            // view recounts the rows this filter shows.
            KqlbChangeYn = true;
            LoadData();
        }

        /// <summary>
        /// Opens the grid's search on the xm column, labelled with the caption passed here.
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
            // Hands the export to exGrid's ExportToExcel.
            this.exGrid1.ExportToExcel();
        }
    }
}
