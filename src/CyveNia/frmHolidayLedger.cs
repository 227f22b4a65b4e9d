/*
 * Shows and edits a leave ledger: rows of HolidayLedger joined to workers for name, department and
 * attendance number, displayed in a virtual-mode grid that reads and writes a DataView. Load
 * fetches the schema and highest id, fills the year and department filters, then ShowData queries
 * the matching rows and reloads the employee picker. A picked employee becomes a new row through
 * AddNew, and cell edits recompute the day count and mark the data as changed. SaveData validates
 * with CheckData and writes only the ledger's own columns; reloading and closing offer to save
 * first. Selecting day cells puts their total in the status bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Linq;

namespace CyveNia
{

   public class frmHolidayLedger : Form
   {
      private IContainer components;
      protected ToolStrip ToolStrip1;
      protected ToolStripButton AddNewToolStripButton;
      protected ToolStripButton DelToolStripButton;
      protected ToolStripButton SaveToolStripButton;
      protected ToolStripButton ExitToolStripButton;
      private GlControl.exGrid exGrid1;
      private ToolStripLabel toolStripLabel2;
      private ToolStripLabel toolStripLabel1;
      private ToolStripComboBox Year_toolStripComboBox;
      private ToolStripComboBox Dw_toolStripComboBox;
      private ToolStripComboBox Name_toolStripComboBox;
      private StatusStrip Main_statusStrip;
      private ToolStripStatusLabel Info_toolStripStatusLabel;
      private ToolStripStatusLabel Count_toolStripStatusLabel;

      // 请假列表信息
      private DataTable tbl;
      private DataView dv;
      /// <summary>
      /// Maps each grid column index to a field name in tbl; an empty entry marks a column with no
      /// field, which the cell handlers skip.
      /// </summary>
      private List<string> FieldColLst;
      /// <summary>
      /// Highest id at load time; AddNew increments it to number new rows before they reach the
      /// database.
      /// </summary>
      private int MaxId;
      private int CurrentYear;
      #region 变量
      /// <summary>
      /// Set by cell pushes and deletes and cleared only after a successful save, so it stays true
      /// when validation fails; ShowData and FormClosing read it afterwards.
      /// </summary>
      private bool DataChangeYn = false;
      /// <summary>
      /// Bare file name of the saved grid layout; initGrid prefixes it with kqInit.GridViewPath.
      /// </summary>
      string GridViewFile = "休假台账.xml";
      /// <summary>
      /// Stays true until init has filled the filter combos, so ShowData ignores the
      /// SelectedIndexChanged events raised during filling.
      /// </summary>
      private bool initYn = true;
      private struct workerDataStruct {
         public int id;
         public string xm;
         public string kqbh;
         public int dwId;
         public workerDataStruct(int _id, string _xm, string _kqbh,int _dwId)
         {
            this.id = _id;
            this.xm = _xm;
            this.kqbh = _kqbh;
            this.dwId = _dwId;
         }
      }
      private struct HldDateStruct {
         public DateTime StartDate;
         public DateTime EndDate;
      }
      /// <summary>
      /// Every active worker for the selected department, loaded by FillComboxNames.
      /// </summary>
      private List<workerDataStruct> workerLst = new List<workerDataStruct>();
      /// <summary>
      /// The subset of workerLst shown in the name combo, in the same order as its items, so a
      /// combo index selects the matching worker here.
      /// </summary>
      private List<workerDataStruct> FilterWorkerLst = new List<workerDataStruct>();
      /// <summary>
      /// Column names that SaveData writes back; the joined xm, dwId and kqBh are left out because
      /// they belong to workers.
      /// </summary>
      private HashSet<string> SaveFieldDict;
      #endregion
      #region 窗体初始化
      public frmHolidayLedger()
      {
         InitializeComponent();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the toolbar, status bar and grid. The grid runs in virtual mode, so cell values
      /// come from CellValueNeeded and edits come back through CellValuePushed instead of data
      /// binding.
      /// </summary>
      private void InitializeComponent()
      {
         DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
         DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
         DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
         this.ToolStrip1 = new ToolStrip();
         this.toolStripLabel1 = new ToolStripLabel();
         this.Year_toolStripComboBox = new ToolStripComboBox();
         this.toolStripLabel2 = new ToolStripLabel();
         this.Dw_toolStripComboBox = new ToolStripComboBox();
         this.Name_toolStripComboBox = new ToolStripComboBox();
         this.AddNewToolStripButton = new ToolStripButton();
         this.DelToolStripButton = new ToolStripButton();
         this.SaveToolStripButton = new ToolStripButton();
         this.ExitToolStripButton = new ToolStripButton();
         this.Main_statusStrip = new StatusStrip();
         this.Info_toolStripStatusLabel = new ToolStripStatusLabel();
         this.Count_toolStripStatusLabel = new ToolStripStatusLabel();
         this.exGrid1 = new GlControl.exGrid();
         this.ToolStrip1.SuspendLayout();
         this.Main_statusStrip.SuspendLayout();
         ((ISupportInitialize)(this.exGrid1)).BeginInit();
         this.SuspendLayout();
         // 
         // ToolStrip1
         // 
         this.ToolStrip1.AutoSize = false;
         this.ToolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabel1,
            this.Year_toolStripComboBox,
            this.toolStripLabel2,
            this.Dw_toolStripComboBox,
            this.Name_toolStripComboBox,
            this.AddNewToolStripButton,
            this.DelToolStripButton,
            this.SaveToolStripButton,
            this.ExitToolStripButton});
         this.ToolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
         this.ToolStrip1.Location = new Point(0, 0);
         this.ToolStrip1.Name = "ToolStrip1";
         this.ToolStrip1.Size = new Size(832, 25);
         this.ToolStrip1.TabIndex = 20;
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
         // toolStripLabel2
         // 
         this.toolStripLabel2.AutoSize = false;
         this.toolStripLabel2.Name = "toolStripLabel2";
         this.toolStripLabel2.Size = new Size(32, 25);
         this.toolStripLabel2.Text = "部门";
         // 
         // Dw_toolStripComboBox
         // 
         this.Dw_toolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
         this.Dw_toolStripComboBox.FlatStyle = FlatStyle.Standard;
         this.Dw_toolStripComboBox.Name = "Dw_toolStripComboBox";
         this.Dw_toolStripComboBox.Size = new Size(100, 25);
         this.Dw_toolStripComboBox.SelectedIndexChanged += new EventHandler(this.Dw_toolStripComboBox_SelectedIndexChanged);
         // 
         // Name_toolStripComboBox
         // 
         this.Name_toolStripComboBox.DropDownWidth = 130;
         this.Name_toolStripComboBox.FlatStyle = FlatStyle.Flat;
         this.Name_toolStripComboBox.IntegralHeight = false;
         this.Name_toolStripComboBox.MaxDropDownItems = 10;
         this.Name_toolStripComboBox.MaxLength = 10;
         this.Name_toolStripComboBox.Name = "Name_toolStripComboBox";
         this.Name_toolStripComboBox.Size = new Size(100, 25);
         this.Name_toolStripComboBox.ToolTipText = "输入姓名后按回车增加员工";
         this.Name_toolStripComboBox.TextUpdate += new EventHandler(this.Name_toolStripComboBox_TextUpdate);
         this.Name_toolStripComboBox.Enter += new EventHandler(this.Name_toolStripComboBox_Enter);
         this.Name_toolStripComboBox.KeyDown += new KeyEventHandler(this.Name_toolStripComboBox_KeyDown);
         this.Name_toolStripComboBox.MouseDown += new MouseEventHandler(this.Name_toolStripComboBox_MouseDown);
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
         this.DelToolStripButton.Click += new EventHandler(this.DelToolStripButton_Click);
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
         // Main_statusStrip
         // 
         this.Main_statusStrip.Items.AddRange(new ToolStripItem[] {
            this.Info_toolStripStatusLabel,
            this.Count_toolStripStatusLabel});
         this.Main_statusStrip.Location = new Point(0, 465);
         this.Main_statusStrip.Name = "Main_statusStrip";
         this.Main_statusStrip.Size = new Size(832, 22);
         this.Main_statusStrip.TabIndex = 31;
         this.Main_statusStrip.Text = "statusStrip1";
         // 
         // Info_toolStripStatusLabel
         // 
         this.Info_toolStripStatusLabel.AutoSize = false;
         this.Info_toolStripStatusLabel.AutoToolTip = true;
         this.Info_toolStripStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
         this.Info_toolStripStatusLabel.BorderStyle = Border3DStyle.SunkenInner;
         this.Info_toolStripStatusLabel.Name = "Info_toolStripStatusLabel";
         this.Info_toolStripStatusLabel.Size = new Size(200, 17);
         this.Info_toolStripStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // Count_toolStripStatusLabel
         // 
         this.Count_toolStripStatusLabel.AutoSize = false;
         this.Count_toolStripStatusLabel.AutoToolTip = true;
         this.Count_toolStripStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
         this.Count_toolStripStatusLabel.BorderStyle = Border3DStyle.SunkenInner;
         this.Count_toolStripStatusLabel.Name = "Count_toolStripStatusLabel";
         this.Count_toolStripStatusLabel.Size = new Size(617, 17);
         this.Count_toolStripStatusLabel.Spring = true;
         this.Count_toolStripStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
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
         this.exGrid1.exCheckDataYn = false;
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
         this.exGrid1.Size = new Size(832, 438);
         this.exGrid1.TabIndex = 19;
         this.exGrid1.VirtualMode = true;
         this.exGrid1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.exGrid1_CellFormatting);
         this.exGrid1.CellValueChanged += new DataGridViewCellEventHandler(this.exGrid1_CellValueChanged);
         this.exGrid1.CellValueNeeded += new DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
         this.exGrid1.CellValuePushed += new DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
         this.exGrid1.CurrentCellChanged += new EventHandler(this.exGrid1_CurrentCellChanged);
         this.exGrid1.DataError += new DataGridViewDataErrorEventHandler(this.exGrid1_DataError);
         // 
         // frmHolidayLedger
         // 
         this.AutoScaleDimensions = new SizeF(6F, 12F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size(832, 487);
         this.Controls.Add(this.Main_statusStrip);
         this.Controls.Add(this.ToolStrip1);
         this.Controls.Add(this.exGrid1);
         this.Name = "frmHolidayLedger";
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "休假台账";
         this.FormClosing += new FormClosingEventHandler(this.frmHolidayLedger_FormClosing);
         this.FormClosed += new FormClosedEventHandler(this.frmHolidayLedger_FormClosed);
         this.Load += new EventHandler(this.frmHolidayLedger_Load);
         this.ToolStrip1.ResumeLayout(false);
         this.ToolStrip1.PerformLayout();
         this.Main_statusStrip.ResumeLayout(false);
         this.Main_statusStrip.PerformLayout();
         ((ISupportInitialize)(this.exGrid1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
 
      private void frmHolidayLedger_Load(object sender, EventArgs e)
      {
         init();
      }
 
      void init()
      {
         this.Icon = Properties.Resources._3333;
         // The condition 1<>1 returns no rows, so only the column schema is loaded here; rows are
         // added later by ShowData.
         tbl = DbHelp.FillSchemaTable("Select w.xm,w.dwId,w.kqBh,h.* From HolidayLedger As h Inner Join workers As w On h.workerId=w.id Where 1<>1"); 
         dv = tbl.DefaultView;
         MaxId = DataClass.GetMaxId("id", "HolidayLedger");
         //
         initSumTimer();
         // initGrid must run before ShowData because the cell handlers index FieldColLst, which it
         // builds.
         initGrid();
         FillYearCombo(Year_toolStripComboBox.ComboBox);
         KqClass.FillDwCombox( Dw_toolStripComboBox.ComboBox);
         // Only now can the filters trigger loads; the ShowData call that follows does the first
         // real query.
         initYn = false;
         ShowData();
         // 保存数据字段
         var fieldNames= new string[] { "id","workerId","XiuJiaLb","StartDate","EndDate","days","memo"};
         // Built after the first load, which is fine because nothing is saved until the user acts.
         SaveFieldDict = new HashSet<string>(fieldNames);
      }


      /// <summary>
      /// Lists every distinct start year in the ledger, sorted as strings, which for four-digit
      /// years matches numeric order. The entry at index 0 means all years, and ShowData treats
      /// index 0 as no year filter.
      /// </summary>
      public static void FillYearCombo(ComboBox combo1)
      {
         combo1.Items.Clear();
         string sqlStr = "Select Year(StartDate) As theYear From HolidayLedger Group By Year(StartDate)";
         DataTable tbl = DbHelp.FillTable(sqlStr);
         var lst = tbl.AsEnumerable().Select(x => x["theYear"].ToString()).ToList();
         lst.Sort();
         lst.Insert(0, "所有年度");
         combo1.Items.AddRange(lst.ToArray());
         combo1.SelectedIndex = 0;
      }
      private void initGrid()
      {
         ShowGridClass showGrid = new ShowGridClass();
         // Called once per form, so the layout path is prefixed once.
         GridViewFile = kqInit.GridViewPath + GridViewFile;
         tbl = DbHelp.FillSchemaTable("Select w.xm,w.dwId,w.kqBh,h.* From HolidayLedger As h Inner Join workers As w On h.workerId=w.id Where 1<>1");
         dv = tbl.DefaultView;
         MaxId = DataClass.GetMaxId("id", "HolidayLedger");
         exGrid1.AutoGenerateColumns = false;
         // 部门
         Dictionary<short, string> dict = new Dictionary<short, string>();
         KqClass.FillDwDict(dict, null); 
         showGrid.SpecialComboxCols = new Dictionary<string, Dictionary<short, string>>();
         // Department ids in the dwid column show as names from this dictionary; xiujialb below
         // does the same for leave types.
         showGrid.SpecialComboxCols.Add("dwid", dict);
         // 请假类别
         showGrid.SpecialComboxCols.Add("xiujialb", DataClass.GetQingJiaDict());
         //
         showGrid.FillGridFromReport(GridViewFile, ref exGrid1, tbl, null, true);
         // Built after the columns exist, so its indexes line up with exGrid1.Columns.
         FieldColLst = DataClass.GetFieldColDict(tbl, exGrid1);
         //
         exGrid1.Columns["xm"].ReadOnly = true;
         exGrid1.Columns["dwId"].ReadOnly = true;
         exGrid1.Columns["kqBh"].ReadOnly = true;
      }


      /// <summary>
      /// Reloads the employee picker from active workers (zaiZhi=true), ordered by name and limited
      /// to the selected department when one is chosen; index 0 of the department combo means no
      /// filter. The combo items and FilterWorkerLst are filled in the same order, which AddNew
      /// depends on.
      /// </summary>
      private void FillComboxNames()
      {
         string sqlStr = "Select id,dwId,kqbh,xm From workers Where zaiZhi=true Order By xm";
         int iDw;
         if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
         {
            iDw = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
            sqlStr = "Select id,dwId,kqbh,xm From workers Where zaiZhi=true And dwId=" + iDw.ToString() + " Order By xm";
         }
         DataTable tblMhNames = DbHelp.FillTable(sqlStr);
         Name_toolStripComboBox.Items.Clear();
         // 
         DataView dvName = tblMhNames.DefaultView;
         workerLst = new List<workerDataStruct>();
         if (dvName.Count > 0)
         {
            for (int I = 0; I < dvName.Count; I++)
            {
               var v = new workerDataStruct();
               v.id = DataClass.GetIntValue( dvName[I]["id"]);
               v.dwId = DataClass.GetIntValue(dvName[I]["dwid"]);
               v.xm = dvName[I]["xm"].ToString();
               v.kqbh = dvName[I]["kqbh"].ToString();
               workerLst.Add(v);
            }
            //
            FilterWorkerLst = workerLst;
            Name_toolStripComboBox.Items.AddRange(FilterWorkerLst.Select(a => a.xm).ToArray());
         }
      }
      #endregion
      #region  数据保存等
      /// <summary>
      /// Does nothing until init has finished, so the year and department combos firing
      /// SelectedIndexChanged while they are being filled does not trigger queries. Unsaved changes
      /// are offered for saving before the table is cleared and reloaded; if the check fails they
      /// stay on screen and nothing is reloaded.
      /// </summary>
      private void ShowData()
      {
         if (initYn) return;
         if (DataChangeYn && MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
         {
            SaveData();
            if (DataChangeYn) return;
         }
         // The row count is set to zero before tbl is cleared, so the virtual grid requests no
         // values for rows that are being removed.
         exGrid1.RowCount = 0;
         string sqlStr = "Select w.xm,w.dwId,w.kqBh,h.* From HolidayLedger As h Inner Join workers As w On h.workerId=w.id ";
         if (Year_toolStripComboBox.SelectedIndex > 0)
         {
            sqlStr += " Where Year(h.StartDate)="+ DataClass.GetIntValue(Year_toolStripComboBox.Text).ToString();
         }
         else
         {
            // 1=1 lets the department condition always start with " And". For example, with no
            // year chosen and department 5 the query ends in "Where 1=1 And w.dwId=5 Order By
            // dwId,StartDate".
            sqlStr += " Where 1=1";
         }
         if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
         {
            int iDw = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
            sqlStr += " And w.dwId=" + iDw.ToString();
         }
         // 
         sqlStr += " Order By dwId,StartDate ";
         tbl.Rows.Clear();
         DbHelp.FillTableData(sqlStr, tbl);
         //
         exGrid1.RowCount = dv.Count;
         FillComboxNames();
      }

      void SelectWorker() {
         string strName = Name_toolStripComboBox.Text.Trim();
         strName = strName.Replace("'","");
      }


      /// <summary>
      /// Adds a leave row for the worker picked in the name combo and fills in the worker's id and
      /// display fields. The new row takes the next local id: with MaxId at 40, it gets 41. Dates,
      /// type and days are left for the user to enter in the grid.
      /// </summary>
      private void AddNew()
      {
         // 姓名列表
         int i = Name_toolStripComboBox.SelectedIndex;
         if (i < 0)
         {
            MessageBox.Show("请选择人员！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
         }
         // 增加一笔新记录
         DataRowView dr = dv.AddNew();
         //
         dr["workerId"] = FilterWorkerLst[i].id;
         dr["xm"] = FilterWorkerLst[i].xm;
         dr["kqbh"] = FilterWorkerLst[i].kqbh;
         dr["dwId"] = FilterWorkerLst[i].dwId;
         MaxId++;
         dr["id"] = MaxId;
         //
         dr.EndEdit();
         exGrid1.RowCount = dv.Count;
      }
      private void SaveData()
      {
 
         // Clearing the current cell commits any pending edit before the check and the save.
         exGrid1.CurrentCell = null;
         if (!CheckData()) return;
         // Writes only the columns named in SaveFieldDict back to HolidayLedger, keyed by id.
         DataClass.SaveData(tbl, "HolidayLedger", "id", SaveFieldDict);
         exGrid1.RowCount = dv.Count;
         exGrid1.Refresh();
         DataChangeYn = false;
      }


      /// <summary>
      /// Collects every problem before reporting. The per-row checks run on dv in its displayed
      /// order, so a row number such as 3 is the third grid row. The overlap pass runs only when
      /// every row passed, so its date casts meet filled dates. The value of ShowErrForm on the
      /// collected messages decides whether SaveData goes on.
      /// </summary>
      bool CheckData()
      {
          List<string> errLst = new List<string>();
          //
          int I; string prevKqbh;
          DataRowView dr;
          DateTime dtStart, dtEnd;
          for (I = 0; I < dv.Count; I++)
          {
             dr = dv[I];

             if (dr["XiuJiaLb"] == DBNull.Value)
             {
                errLst.Add("第" + (I + 1).ToString() + "行 休假类别为空");
             }


             // Days is zero or negative when CalcDays found a missing date or an end before the
             // start, so one message covers both cases.
             if (DataClass.GetIntValue( dr["days"])<=0)
             {
                errLst.Add("第" + (I + 1).ToString() + "行 休假开始日期或结束日期不正确！");
             }
             else
             {
                // 检查日期
                dtStart = (DateTime)dr["StartDate"];
                dtEnd = (DateTime)dr["EndDate"];
                // A leave may not cross a year boundary, because year filtering uses the start
                // date alone.
                if (dtStart.Year != dtEnd.Year)
                {
                   errLst.Add("第" + (I + 1).ToString() + "行 休假开始日期或结束日期不是同一年度！");
                }
             }
          }
          // 检查请假睇日期顺序
          if (errLst.Count == 0)
          {
             // Rows are ordered by kqbh and then start date, so each employee's leaves are
             // adjacent. A start on or before the previous end for the same kqbh is an overlap;
             // for example, 3-1..3-5 followed by 3-5..3-6 is rejected. prevEndDate is reset per row,
             // so only consecutive pairs are compared.
             var DateRows = tbl.Select("", "kqbh asc,startdate asc");
             prevKqbh = "";
             DateTime prevEndDate= FunctionsClass.MinDate ;
             for (I = 0; I < DateRows.Length; I++)
             {
                   var d = DateRows[I];
                   string kqbh = d["kqbh"].ToString();
                   if (kqbh == prevKqbh)
                   {
                      DateTime dtS = (DateTime)d["StartDate"];
                      if (dtS <= prevEndDate)
                      {
                         string err = "姓名：" + d["xm"].ToString() + "休假日期：" + dtS.ToString("yyyy-MM-dd") + " 应大于上一次休假日期";
                         errLst.Add(err);
                       }
                   }
                   prevEndDate = (DateTime)d["EndDate"];
                   prevKqbh = kqbh;          
             }
          }
          //
          return FunctionsClass.ShowErrForm(errLst);
      }
 
      /// <summary>
      /// Counts days inclusively: GetRq values of 10 and 14 give 14 - 10 + 1 = 5. A missing date
      /// sets days to 0, which CheckData rejects. If either date equals FunctionsClass.MinDate,
      /// days keeps its previous value.
      /// </summary>
      private void CalcDays(DataRowView drv)
      {
         if (drv["StartDate"] != DBNull.Value && drv["EndDate"] != DBNull.Value)
         {
            DateTime dtStart = (DateTime)drv["StartDate"];
            DateTime dtEnd = (DateTime)drv["EndDate"];
            if (dtStart != FunctionsClass.MinDate && dtEnd != FunctionsClass.MinDate)
            {
               drv["days"] = KqClass.GetRq(dtEnd) - KqClass.GetRq(dtStart) + 1;
            }
         }
         else
         {
            drv["days"] = 0;
         }
      }
      #endregion
      #region  grid控件
      /// <summary>
      /// Virtual-mode read: the grid row index points into dv, so the grid follows the view's
      /// filter and order.
      /// </summary>
      private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
      {
         if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && FieldColLst[e.ColumnIndex] != "")
            e.Value = dv[e.RowIndex][FieldColLst[e.ColumnIndex]];
      }
      private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
      {
         if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && FieldColLst[e.ColumnIndex] != "")
         {
            // Virtual-mode write: the edit goes into the dv row and marks the data as changed for
            // the save prompts.
            dv[e.RowIndex][FieldColLst[e.ColumnIndex]] = e.Value;
            DataChangeYn = true;
         }
      }
      /// <summary>
      /// Runs after any cell edit in a row, so changing either date updates days; the days cell is
      /// invalidated because the virtual grid does not repaint it otherwise.
      /// </summary>
      private void exGrid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
         int I = e.RowIndex;
         if (I >= 0)
         {
            var dr = dv[I];
            CalcDays(dr);
            exGrid1.InvalidateCell(exGrid1["days", I]);
         }
      }
      private void exGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
      {
         // Zero or negative day counts are shown in red, which flags rows CheckData will reject;
         // other values get the default color again.
         if (e.RowIndex >= 0 && FieldColLst[e.ColumnIndex].ToLower() == "days")
         {
            if (DataClass.GetIntValue(e.Value) <= 0)
            {
               e.CellStyle.ForeColor = Color.Red;
            }
            else
            {
               e.CellStyle.ForeColor = exGrid1.DefaultCellStyle.ForeColor;
            }
         }
      }
      #endregion
      #region   统计
      System.Timers.Timer SumTimer;
      /// <summary>
      /// Set whenever the current cell moves; a deferred sum that sees it gives up instead of
      /// writing an old total.
      /// </summary>
      bool SumStopYn = false;
      // 统计
      void initSumTimer()
      {
         SumTimer = new System.Timers.Timer();
         // Elapsed is raised on the UI thread through the form, so the grid is read there.
         SumTimer.SynchronizingObject = this;
         // One-shot: each start gives a single Elapsed, 200 ms later, and a new cell move stops a
         // pending one.
         SumTimer.AutoReset = false;
         SumTimer.Interval = 200;  // 间隔200ms
         SumTimer.Elapsed += new ElapsedEventHandler(SumTimer_Elapsed); // 到达时间的时候执行事件；
      }
      void SumTimer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
      {
         // 延时统计
         CalcHdDay(true);
      }
      #region 统计行 
      /// <summary>
      /// Any move of the current cell first stops the pending timer and sets SumStopYn. A
      /// delayed sum then sees the flag and quits without writing a stale total.
      /// </summary>
      private void exGrid1_CurrentCellChanged(object sender, EventArgs e)
      {
         this.SumTimer.Enabled = false;
         SumStopYn = true;
         // 请求天数GridColumn7
         if (exGrid1.CurrentCellAddress.X == 6)
         {
            if (exGrid1.GetCellCount(DataGridViewElementStates.Selected) > 50)
            {
               SumStopYn = false;
               SumTimer.Enabled = true;
               return;
            }
            CalcHdDay(false);
         }
         else
            Count_toolStripStatusLabel.Text = "";
      }
      /// <summary>
      /// Adds up the selected cells in column 6, ignoring cells in other columns. The stop flag is
      /// checked only for a deferred run, which quits as soon as the flag is set. Any exception
      /// while reading cells leaves the status label unchanged.
      /// </summary>
      private void CalcHdDay(bool otherThreadYn)
      {
         bool fail = false;
         int hValue = 0;
         try
         {
            foreach (DataGridViewCell dgvCell in exGrid1.SelectedCells)
            {
               int iCol = dgvCell.ColumnIndex;
         if (SumStopYn)
            {
               if (otherThreadYn)
               {
                  fail = true;
                  break;
               }
            }
               if (iCol == 6)
               {
                  hValue += DataClass.GetIntValue(dgvCell.Value);
               }
            }
         }
         catch
         {
            fail = true;
         }
         if (!fail)
         {
            if (otherThreadYn)
            {
               this.Main_statusStrip.Invoke(new Action(() => Count_toolStripStatusLabel.Text = "请假天数计：" + hValue.ToString()));
            }
            else
            {
               Count_toolStripStatusLabel.Text = "请假天数计：" + hValue.ToString();
            }
         }
      }
      #endregion
      #endregion
      #region  按钮及选择
      private void AddNewToolStripButton_Click(object sender, EventArgs e)
      {
         AddNew();
      }

      private void DelToolStripButton_Click(object sender, EventArgs e)
      {
         // DataClass.DeleteRows works from the grid's selection; the deletion reaches the database
         // only on the next save.
         DataClass.DeleteRows(tbl, exGrid1, null);
         DataChangeYn = true;
      }


      private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         ShowData();
      }
 

      /// <summary>
      /// Filters the picker by substring as the user types, so entering one character lists every
      /// worker whose name contains it. The typed text is saved in txt before the items are
      /// replaced and is written back afterwards, keeping combo indexes aligned with
      /// FilterWorkerLst.
      /// </summary>
      private void Name_toolStripComboBox_TextUpdate(object sender, EventArgs e)
      {
         string txt = this.Name_toolStripComboBox.Text;
         if (!string.IsNullOrEmpty(Name_toolStripComboBox.Text))
         {
            FilterWorkerLst = workerLst.Where(a => a.xm.Contains(Name_toolStripComboBox.Text)).ToList();
         }
         else
         {
            FilterWorkerLst = workerLst;
         }
         Name_toolStripComboBox.ComboBox.SuspendLayout();
         Name_toolStripComboBox.ComboBox.Items.Clear();
         Name_toolStripComboBox.ComboBox.Items.AddRange(FilterWorkerLst.Select(a => a.xm).ToArray());
         if (!this.Name_toolStripComboBox.ComboBox.DroppedDown)
             {
                this.Name_toolStripComboBox.ComboBox.DroppedDown = true;
                this.Cursor = Cursors.Default;
             }
         Name_toolStripComboBox.ComboBox.ResumeLayout();
         Name_toolStripComboBox.ComboBox.Text = txt;
          //此处需将光标定位到文本的最后，否则每输入一个字母，光标就会跳到文本的开始部分，不便于输入。
         Name_toolStripComboBox.ComboBox.Select(Name_toolStripComboBox.Text.Length, 0);
      }


      private void Name_toolStripComboBox_Enter(object sender, EventArgs e)
      {
      }
      private void Name_toolStripComboBox_KeyDown(object sender, KeyEventArgs e)
      {
         // Enter adds a row only when the typed text matches a listed item, so a partial name does
         // nothing.
         if (e.KeyCode == Keys.Return && Name_toolStripComboBox.SelectedIndex >= 0)
         {
            AddNew();
         }
      }

      private void ExitToolStripButton_Click(object sender, EventArgs e)
      {
         this.Close();
      }

      /// <summary>
      /// Opens the list on a click so the whole picker list shows without typing.
      /// </summary>
      private void Name_toolStripComboBox_MouseDown(object sender, MouseEventArgs e)
      {
         if (!this.Name_toolStripComboBox.DroppedDown)
         {
            this.Name_toolStripComboBox.DroppedDown = true;
            this.Cursor = Cursors.Default;
         }
      } 



      #endregion

      private void SaveToolStripButton_Click(object sender, EventArgs e)
      {
         SaveData();
      }

      private void Year_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Switching year reloads, and ShowData first offers to save edits made under the old
         // year.
         CurrentYear = DataClass.GetIntValue(Year_toolStripComboBox.Text);
         ShowData();
      }

      private void exGrid1_DataError(object sender, DataGridViewDataErrorEventArgs e)
      {
         Console.WriteLine("错误:{0}", e.Exception.Message);
         // A typed value the column does not take is reported; it is not stored.
         if ((e.Context & DataGridViewDataErrorContexts.Commit) != 0)
            MessageBox.Show(e.Exception.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }

      /// <summary>
      /// Offers to save pending edits before the window closes. Answering No discards them; if
      /// the check fails the window stays open.
      /// </summary>
      private void frmHolidayLedger_FormClosing(object sender, FormClosingEventArgs e)
      {
         if (DataChangeYn && MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
         {
            SaveData();
            // Keeps the window open when validation failed, because SaveData leaves DataChangeYn
            // set in that case.
            e.Cancel = DataChangeYn;
         }
      }

      private void frmHolidayLedger_FormClosed(object sender, FormClosedEventArgs e)
      {
         // The timer is released here; it belongs to this form alone.
         SumTimer.Close();
         SumTimer.Dispose();
      }
   }
}
