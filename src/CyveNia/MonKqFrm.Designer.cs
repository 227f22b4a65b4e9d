namespace CyveNia
{
    partial class MonKqFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonKqFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Main_statusStrip = new System.Windows.Forms.StatusStrip();
            this.Info_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.Count_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Dw_toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.NyComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.Show_comboBox = new System.Windows.Forms.ToolStripComboBox();
            this.WriteSelectCells_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.KqLb_ToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.DeletetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SaveData_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Find_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Exit_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exGrid1 = new GlControl.exGrid();
            this.ExportData_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Main_statusStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // Main_statusStrip
            // 
            this.Main_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Info_toolStripStatusLabel,
            this.Count_toolStripStatusLabel});
            this.Main_statusStrip.Location = new System.Drawing.Point(0, 565);
            this.Main_statusStrip.Name = "Main_statusStrip";
            this.Main_statusStrip.Size = new System.Drawing.Size(1004, 22);
            this.Main_statusStrip.TabIndex = 30;
            this.Main_statusStrip.Text = "statusStrip1";
            // 
            // Info_toolStripStatusLabel
            // 
            this.Info_toolStripStatusLabel.AutoSize = false;
            this.Info_toolStripStatusLabel.AutoToolTip = true;
            this.Info_toolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.Info_toolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.Info_toolStripStatusLabel.Name = "Info_toolStripStatusLabel";
            this.Info_toolStripStatusLabel.Size = new System.Drawing.Size(200, 17);
            this.Info_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Count_toolStripStatusLabel
            // 
            this.Count_toolStripStatusLabel.AutoSize = false;
            this.Count_toolStripStatusLabel.AutoToolTip = true;
            this.Count_toolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.Count_toolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.Count_toolStripStatusLabel.Name = "Count_toolStripStatusLabel";
            this.Count_toolStripStatusLabel.Size = new System.Drawing.Size(789, 17);
            this.Count_toolStripStatusLabel.Spring = true;
            this.Count_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.Dw_toolStripComboBox,
            this.toolStripLabel1,
            this.NyComboBox,
            this.toolStripLabel3,
            this.Show_comboBox,
            this.WriteSelectCells_ToolStripButton,
            this.KqLb_ToolStripComboBox,
            this.DeletetoolStripButton,
            this.SaveData_toolStripButton,
            this.Find_toolStripButton,
            this.toolStripSeparator1,
            this.ExportData_ToolStripButton,
            this.toolStripSeparator2,
            this.Exit_toolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1004, 28);
            this.toolStrip1.TabIndex = 31;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(32, 25);
            this.toolStripLabel2.Text = "部门";
            // 
            // Dw_toolStripComboBox
            // 
            this.Dw_toolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Dw_toolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.Dw_toolStripComboBox.Name = "Dw_toolStripComboBox";
            this.Dw_toolStripComboBox.Size = new System.Drawing.Size(100, 28);
            this.Dw_toolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.Dw_toolStripComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(30, 25);
            this.toolStripLabel1.Text = "年月";
            // 
            // NyComboBox
            // 
            this.NyComboBox.AutoSize = false;
            this.NyComboBox.DropDownHeight = 160;
            this.NyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NyComboBox.DropDownWidth = 70;
            this.NyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.NyComboBox.IntegralHeight = false;
            this.NyComboBox.Name = "NyComboBox";
            this.NyComboBox.Size = new System.Drawing.Size(80, 25);
            this.NyComboBox.ToolTipText = "选择考勤年月";
            this.NyComboBox.SelectedIndexChanged += new System.EventHandler(this.NyComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(32, 25);
            this.toolStripLabel3.Text = "显示";
            this.toolStripLabel3.ToolTipText = "选择显示类别";
            // 
            // Show_comboBox
            // 
            this.Show_comboBox.AutoSize = false;
            this.Show_comboBox.DropDownHeight = 160;
            this.Show_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Show_comboBox.DropDownWidth = 70;
            this.Show_comboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Show_comboBox.IntegralHeight = false;
            this.Show_comboBox.Items.AddRange(new object[] {
            "考勤类别",
            "考勤时间",
            "考勤汇总"});
            this.Show_comboBox.Name = "Show_comboBox";
            this.Show_comboBox.Size = new System.Drawing.Size(80, 25);
            this.Show_comboBox.SelectedIndexChanged += new System.EventHandler(this.Show_comboBox_SelectedIndexChanged);
            // 
            // WriteSelectCells_ToolStripButton
            // 
            this.WriteSelectCells_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WriteSelectCells_ToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("WriteSelectCells_ToolStripButton.Image")));
            this.WriteSelectCells_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.WriteSelectCells_ToolStripButton.Name = "WriteSelectCells_ToolStripButton";
            this.WriteSelectCells_ToolStripButton.Size = new System.Drawing.Size(76, 25);
            this.WriteSelectCells_ToolStripButton.Text = "设置考勤(&K)";
            this.WriteSelectCells_ToolStripButton.ToolTipText = "设置选中单元格考勤类别，仅设置为空的单元格";
            this.WriteSelectCells_ToolStripButton.Click += new System.EventHandler(this.WriteSelectCells_ToolStripButton_Click);
            // 
            // KqLb_ToolStripComboBox
            // 
            this.KqLb_ToolStripComboBox.AutoSize = false;
            this.KqLb_ToolStripComboBox.DropDownHeight = 160;
            this.KqLb_ToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.KqLb_ToolStripComboBox.DropDownWidth = 70;
            this.KqLb_ToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.KqLb_ToolStripComboBox.IntegralHeight = false;
            this.KqLb_ToolStripComboBox.Items.AddRange(new object[] {
            "考勤类别",
            "考勤时间",
            "考勤汇总"});
            this.KqLb_ToolStripComboBox.Name = "KqLb_ToolStripComboBox";
            this.KqLb_ToolStripComboBox.Size = new System.Drawing.Size(80, 25);
            // 
            // DeletetoolStripButton
            // 
            this.DeletetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeletetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DeletetoolStripButton.Image")));
            this.DeletetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeletetoolStripButton.Name = "DeletetoolStripButton";
            this.DeletetoolStripButton.Size = new System.Drawing.Size(53, 25);
            this.DeletetoolStripButton.Text = "删除(&D)";
            this.DeletetoolStripButton.ToolTipText = "删除选中行";
            this.DeletetoolStripButton.Click += new System.EventHandler(this.DeletetoolStripButton_Click);
            // 
            // SaveData_toolStripButton
            // 
            this.SaveData_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SaveData_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveData_toolStripButton.Image")));
            this.SaveData_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveData_toolStripButton.Name = "SaveData_toolStripButton";
            this.SaveData_toolStripButton.Size = new System.Drawing.Size(51, 25);
            this.SaveData_toolStripButton.Text = "保存(&S)";
            this.SaveData_toolStripButton.ToolTipText = "保存数据";
            this.SaveData_toolStripButton.Click += new System.EventHandler(this.SaveData_toolStripButton_Click);
            // 
            // Find_toolStripButton
            // 
            this.Find_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Find_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Find_toolStripButton.Image")));
            this.Find_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Find_toolStripButton.Name = "Find_toolStripButton";
            this.Find_toolStripButton.Size = new System.Drawing.Size(50, 25);
            this.Find_toolStripButton.Text = "查找(&F)";
            this.Find_toolStripButton.Click += new System.EventHandler(this.Find_toolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
            // 
            // Exit_toolStripButton
            // 
            this.Exit_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Exit_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Exit_toolStripButton.Image")));
            this.Exit_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Exit_toolStripButton.Name = "Exit_toolStripButton";
            this.Exit_toolStripButton.Size = new System.Drawing.Size(52, 25);
            this.Exit_toolStripButton.Text = "退出(&X)";
            this.Exit_toolStripButton.Click += new System.EventHandler(this.Exit_toolStripButton_Click);
            // 
            // exGrid1
            // 
            this.exGrid1.AllowUserToAddRows = false;
            this.exGrid1.AllowUserToDeleteRows = false;
            this.exGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.exGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.exGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.exGrid1.DefaultCellStyle = dataGridViewCellStyle2;
            this.exGrid1.EnableHeadersVisualStyles = false;
            this.exGrid1.ExCanSelectColumnYn = true;
            this.exGrid1.ExCanSortYn = false;
            this.exGrid1.exCheckDataYn = false;
            this.exGrid1.ExDataView = null;
            this.exGrid1.ExFindColValues = null;
            this.exGrid1.ExFindDefColName = "";
            this.exGrid1.HaveDataViewYn = false;
            this.exGrid1.Location = new System.Drawing.Point(2, 33);
            this.exGrid1.Name = "exGrid1";
            this.exGrid1.PasteCheckYn = true;
            this.exGrid1.PasteYn = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.exGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.exGrid1.RowTemplate.Height = 23;
            this.exGrid1.Size = new System.Drawing.Size(1001, 529);
            this.exGrid1.TabIndex = 2;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.exGrid1_CellFormatting);
            this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
            this.exGrid1.CurrentCellChanged += new System.EventHandler(this.exGrid1_CurrentCellChanged);
            this.exGrid1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.exGrid1_DataError);
            // 
            // ExportData_ToolStripButton
            // 
            this.ExportData_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ExportData_ToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportData_ToolStripButton.Image")));
            this.ExportData_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportData_ToolStripButton.Name = "ExportData_ToolStripButton";
            this.ExportData_ToolStripButton.Size = new System.Drawing.Size(75, 25);
            this.ExportData_ToolStripButton.Text = "导出数据(&E)";
            this.ExportData_ToolStripButton.Click += new System.EventHandler(this.ExportData_ToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
            // 
            // MonKqFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 587);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.Main_statusStrip);
            this.Controls.Add(this.exGrid1);
            this.Name = "MonKqFrm";
            this.Text = "月度考勤表";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MonKqFrm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MonKqFrm_FormClosed);
            this.Load += new System.EventHandler(this.MonKqFrm_Load);
            this.Main_statusStrip.ResumeLayout(false);
            this.Main_statusStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GlControl.exGrid exGrid1;
        private System.Windows.Forms.StatusStrip Main_statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel Info_toolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel Count_toolStripStatusLabel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox Dw_toolStripComboBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox NyComboBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox Show_comboBox;
        private System.Windows.Forms.ToolStripComboBox KqLb_ToolStripComboBox;
        private System.Windows.Forms.ToolStripButton WriteSelectCells_ToolStripButton;
        private System.Windows.Forms.ToolStripButton SaveData_toolStripButton;
        private System.Windows.Forms.ToolStripButton DeletetoolStripButton;
        private System.Windows.Forms.ToolStripButton Exit_toolStripButton;
        private System.Windows.Forms.ToolStripButton Find_toolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ExportData_ToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

    }
}
