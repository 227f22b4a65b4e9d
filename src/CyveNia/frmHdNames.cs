/*
 * Edits the list of common holidays, each a name, month, day and lunar flag, held in DataLst and
 * shown through a virtual-mode grid. On load the column input rules are registered and DataLst is
 * read from MainXml; CellValueNeeded reads fields of DataLst items and CellValuePushed writes
 * edits back into them. Add and delete change DataLst and then reset the row count. Save ends any
 * edit, checks the list with MainXml and writes it only if the check passes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GlControl;
using static CyveNia.xmlData;

namespace CyveNia
{
    /// <summary> 常用节日: 节日名称与月、日(公历或农历) </summary>
    public class frmHdNames : Form
    {
        private System.ComponentModel.IContainer components = null;
        internal ToolStrip ToolStrip1;
        internal ToolStripButton AddNewToolStripButton;
        internal ToolStripButton DelToolStripButton;
        internal ToolStripButton SaveToolStripButton;
        internal ToolStripButton ExitToolStripButton;
        /// <summary>
        /// Virtual-mode grid. Row i shows DataLst[i]; column i is the field in the switches of
        /// CellValueNeeded and CellValuePushed.
        /// </summary>
        internal exGrid exGrid1;
        private DataGridViewTextBoxColumn Col_Name;
        private DataGridViewTextBoxColumn Col_Mon;
        private DataGridViewTextBoxColumn Col_Day;
        private DataGridViewCheckBoxColumn Col_NongLiYn;

        /// <summary> 节日名称 </summary>
        internal List<HdNamesData> DataLst = new List<HdNamesData>();

        public frmHdNames()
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

        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.ToolStrip1 = new ToolStrip();
            this.AddNewToolStripButton = new ToolStripButton();
            this.DelToolStripButton = new ToolStripButton();
            this.SaveToolStripButton = new ToolStripButton();
            this.ExitToolStripButton = new ToolStripButton();
            this.exGrid1 = new exGrid();
            this.Col_Name = new DataGridViewTextBoxColumn();
            this.Col_Mon = new DataGridViewTextBoxColumn();
            this.Col_Day = new DataGridViewTextBoxColumn();
            this.Col_NongLiYn = new DataGridViewCheckBoxColumn();
            this.ToolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.AutoSize = false;
            this.ToolStrip1.Items.AddRange(new ToolStripItem[] {
            this.AddNewToolStripButton,
            this.DelToolStripButton,
            this.SaveToolStripButton,
            this.ExitToolStripButton});
            this.ToolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.ToolStrip1.Location = new Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new Size(360, 25);
            this.ToolStrip1.TabIndex = 16;
            this.ToolStrip1.Text = "ToolStrip1";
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
            this.Col_Mon,
            this.Col_Day,
            this.Col_NongLiYn});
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
            // Month and day text that is not a whole number is rejected on input.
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
            this.exGrid1.Size = new Size(360, 372);
            this.exGrid1.TabIndex = 26;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellValueNeeded += new DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CellValuePushed += new DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
            // 
            // Col_Name
            // 
            this.Col_Name.HeaderText = "节日名称";
            this.Col_Name.MaxInputLength = 20;
            this.Col_Name.Name = "Col_Name";
            this.Col_Name.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_Name.Width = 120;
            // 
            // Col_Mon
            // 
            this.Col_Mon.HeaderText = "月";
            this.Col_Mon.Name = "Col_Mon";
            this.Col_Mon.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_Mon.Width = 50;
            // 
            // Col_Day
            // 
            this.Col_Day.HeaderText = "日";
            this.Col_Day.Name = "Col_Day";
            this.Col_Day.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Col_Day.Width = 50;
            // 
            // Col_NongLiYn
            // 
            this.Col_NongLiYn.HeaderText = "农历";
            this.Col_NongLiYn.Name = "Col_NongLiYn";
            this.Col_NongLiYn.ToolTipText = "月、日是否为农历";
            this.Col_NongLiYn.Width = 50;
            // 
            // frmHdNames
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(360, 400);
            this.Controls.Add(this.exGrid1);
            this.Controls.Add(this.ToolStrip1);
            this.Name = "frmHdNames";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "常用节日";
            this.Load += new EventHandler(this.frmHdNames_Load);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        private void frmHdNames_Load(object sender, EventArgs e)
        {
            init();
        }

        void init()
        {
            this.Icon = Properties.Resources._3333;
            // One entry per grid column, in column order.
            exGrid.exColPropertyClass p = new exGrid.exColPropertyClass();
            // Name column: at most 20 characters, the same limit as MaxInputLength of Col_Name.
            p.ColMaxLength = 20;
            exGrid1.ExColPros.Add(p);
            // Month and day columns take whole numbers of at most two digits.
            for (int i = 1; i <= 2; i++)
            {
                p = new exGrid.exColPropertyClass();
                p.ColumnInputType = GridColumnInputType.intCol;
                p.ColMaxLength = 2;
                exGrid1.ExColPros.Add(p);
            }
            // The fourth entry makes the lunar column a true/false input.
            p = new exGrid.exColPropertyClass();
            p.ColumnInputType = GridColumnInputType.BoolCol;
            exGrid1.ExColPros.Add(p);

            DataLst = MainXml.GetHdNamesData();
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
            // When the check fails nothing is written and DataLst stays as edited.
            if (MainXml.CheckHdNamesData(DataLst))
            {
                MainXml.SaveHdNamesData(DataLst);
            }
        }

        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Indexes outside DataLst are ignored.
            if (e.RowIndex < 0 || e.RowIndex >= DataLst.Count)
                return;
            HdNamesData data = DataLst[e.RowIndex];
            // A month or day of 0 (not entered) shows empty.
            switch (e.ColumnIndex)
            {
                case 0: e.Value = data.Name; break;
                case 1: e.Value = data.Mon == 0 ? null : (object)data.Mon; break;
                case 2: e.Value = data.Day == 0 ? null : (object)data.Day; break;
                case 3: e.Value = data.NongLiYn; break;
            }
        }

        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= DataLst.Count)
                return;
            HdNamesData data = DataLst[e.RowIndex];
            // Empty or cleared (DBNull) text gives "" for the name and 0 for a month or day.
            string s = Convert.ToString(e.Value).Trim();
            switch (e.ColumnIndex)
            {
                case 0: data.Name = s; break;
                // TryParse writes 0 into the field when parsing fails, so text such as "x" clears
                // the month.
                case 1: int.TryParse(s, out data.Mon); break;
                case 2: int.TryParse(s, out data.Day); break;
                // A checked box arrives as a bool whose text is "True"; upper-casing makes the
                // comparison ignore case.
                case 3: data.NongLiYn = s.ToUpper() == "TRUE"; break;
            }
        }

        private void AddNewToolStripButton_Click(object sender, EventArgs e)
        {
            HdNamesData data = new HdNamesData();
            // Name starts as an empty string, so it is never null.
            data.Name = "";
            DataLst.Add(data);
            // Raising RowCount by one adds a grid row for the new item.
            exGrid1.RowCount = DataLst.Count;
        }

        /// <summary> 删除选中的行 </summary>
        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            // The selected rows are read before CurrentCell is cleared to end any open edit.
            List<int> selLst = new List<int>();
            // Indexes are gathered from the bottom up, so removing a higher row never shifts one
            // still to be removed; e.g. selected rows 1 and 3 remove 3, then 1.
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
            // ShowData then rebuilds every row from the shorter list.
            ShowData();
        }

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
