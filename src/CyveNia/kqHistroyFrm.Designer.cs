namespace CyveNia
{
    partial class kqHistroyFrm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(kqHistroyFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Dw_toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.YearComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.Show_comboBox = new System.Windows.Forms.ToolStripComboBox();
            this.Find_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Exit_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Main_statusStrip = new System.Windows.Forms.StatusStrip();
            this.Info_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.Count_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.exGrid1 = new GlControl.exGrid();
            this.exGrid_List = new GlControl.exGrid();
            this.Col_Kqbh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_xm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            this.Main_statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid_List)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.Dw_toolStripComboBox,
            this.toolStripLabel1,
            this.YearComboBox,
            this.toolStripLabel3,
            this.Show_comboBox,
            this.Find_toolStripButton,
            this.toolStripSeparator1,
            this.Exit_toolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(869, 28);
            this.toolStrip1.TabIndex = 1;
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
            this.toolStripLabel1.Text = "年度";
            this.toolStripLabel1.ToolTipText = "起始年月";
            // 
            // YearComboBox
            // 
            this.YearComboBox.AutoSize = false;
            this.YearComboBox.DropDownHeight = 160;
            this.YearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.YearComboBox.DropDownWidth = 70;
            this.YearComboBox.IntegralHeight = false;
            this.YearComboBox.Name = "YearComboBox";
            this.YearComboBox.Size = new System.Drawing.Size(80, 25);
            this.YearComboBox.ToolTipText = "选择年度";
            this.YearComboBox.SelectedIndexChanged += new System.EventHandler(this.YearComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(32, 25);
            this.toolStripLabel3.Text = "显示";
            // 
            // Show_comboBox
            // 
            this.Show_comboBox.AutoSize = false;
            this.Show_comboBox.DropDownHeight = 160;
            this.Show_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Show_comboBox.DropDownWidth = 70;
            this.Show_comboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Show_comboBox.IntegralHeight = false;
            this.Show_comboBox.Items.AddRange(new object[] {
            "考勤类别",
            "考勤时间",
            "考勤汇总"});
            this.Show_comboBox.Name = "Show_comboBox";
            this.Show_comboBox.Size = new System.Drawing.Size(80, 25);
            this.Show_comboBox.SelectedIndexChanged += new System.EventHandler(this.Show_comboBox_SelectedIndexChanged);
            // 
            // Find_toolStripButton
            // 
            this.Find_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Find_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Find_toolStripButton.Image")));
            this.Find_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Find_toolStripButton.Name = "Find_toolStripButton";
            this.Find_toolStripButton.Size = new System.Drawing.Size(50, 25);
            this.Find_toolStripButton.Text = "查找(&F)";
            this.Find_toolStripButton.ToolTipText = "查找";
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
            // Main_statusStrip
            // 
            this.Main_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Info_toolStripStatusLabel,
            this.Count_toolStripStatusLabel});
            this.Main_statusStrip.Location = new System.Drawing.Point(0, 570);
            this.Main_statusStrip.Name = "Main_statusStrip";
            this.Main_statusStrip.Size = new System.Drawing.Size(869, 22);
            this.Main_statusStrip.TabIndex = 31;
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
            this.Count_toolStripStatusLabel.Size = new System.Drawing.Size(654, 17);
            this.Count_toolStripStatusLabel.Spring = true;
            this.Count_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.exGrid1.Location = new System.Drawing.Point(207, 31);
            this.exGrid1.Name = "exGrid1";
            this.exGrid1.PasteCheckYn = true;
            this.exGrid1.PasteYn = true;
            this.exGrid1.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.exGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.exGrid1.RowTemplate.Height = 23;
            this.exGrid1.Size = new System.Drawing.Size(662, 535);
            this.exGrid1.TabIndex = 14;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.exGrid1_CellFormatting);
            this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CurrentCellChanged += new System.EventHandler(this.exGrid1_CurrentCellChanged);
            // 
            // exGrid_List
            // 
            this.exGrid_List.AllowUserToAddRows = false;
            this.exGrid_List.AllowUserToDeleteRows = false;
            this.exGrid_List.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.exGrid_List.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.exGrid_List.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.exGrid_List.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.exGrid_List.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Kqbh,
            this.Col_xm});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.exGrid_List.DefaultCellStyle = dataGridViewCellStyle5;
            this.exGrid_List.EnableHeadersVisualStyles = false;
            this.exGrid_List.ExCanSelectColumnYn = true;
            this.exGrid_List.ExCanSortYn = false;
            this.exGrid_List.exCheckDataYn = false;
            this.exGrid_List.ExDataView = null;
            this.exGrid_List.ExFindColValues = null;
            this.exGrid_List.ExFindDefColName = "";
            this.exGrid_List.HaveDataViewYn = false;
            this.exGrid_List.Location = new System.Drawing.Point(0, 31);
            this.exGrid_List.Name = "exGrid_List";
            this.exGrid_List.PasteCheckYn = true;
            this.exGrid_List.PasteYn = true;
            this.exGrid_List.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(178)))), ((int)(((byte)(202)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.exGrid_List.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.exGrid_List.RowTemplate.Height = 23;
            this.exGrid_List.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.exGrid_List.Size = new System.Drawing.Size(201, 535);
            this.exGrid_List.TabIndex = 13;
            this.exGrid_List.VirtualMode = true;
            this.exGrid_List.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid_List_CellValueNeeded);
            this.exGrid_List.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.exGrid_List_RowEnter);
            // 
            // Col_Kqbh
            // 
            this.Col_Kqbh.DataPropertyName = "bh";
            this.Col_Kqbh.HeaderText = "工号";
            this.Col_Kqbh.Name = "Col_Kqbh";
            this.Col_Kqbh.ReadOnly = true;
            this.Col_Kqbh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_Kqbh.Width = 70;
            // 
            // Col_xm
            // 
            this.Col_xm.DataPropertyName = "xm";
            this.Col_xm.HeaderText = "姓名";
            this.Col_xm.Name = "Col_xm";
            this.Col_xm.ReadOnly = true;
            this.Col_xm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_xm.Width = 70;
            // 
            // kqHistroyFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(869, 592);
            this.Controls.Add(this.Main_statusStrip);
            this.Controls.Add(this.exGrid1);
            this.Controls.Add(this.exGrid_List);
            this.Controls.Add(this.toolStrip1);
            this.Name = "kqHistroyFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "个人考勤历史";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.kqHistroyFrm_FormClosed);
            this.Load += new System.EventHandler(this.kqHistroyFrm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.Main_statusStrip.ResumeLayout(false);
            this.Main_statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid_List)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox Dw_toolStripComboBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox YearComboBox;
        private GlControl.exGrid exGrid_List;
        private GlControl.exGrid exGrid1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Kqbh;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_xm;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox Show_comboBox;
        private System.Windows.Forms.StatusStrip Main_statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel Info_toolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel Count_toolStripStatusLabel;
        private System.Windows.Forms.ToolStripButton Exit_toolStripButton;
        private System.Windows.Forms.ToolStripButton Find_toolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
