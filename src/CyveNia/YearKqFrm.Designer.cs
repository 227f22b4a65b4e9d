namespace CyveNia
{
    partial class YearKqFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YearKqFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Dw_toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.QsNyComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.ZzNyComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.LoadData_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Exit_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exGrid1 = new GlControl.exGrid();
            this.Main_statusStrip = new System.Windows.Forms.StatusStrip();
            this.Info_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.Count_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.Find_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.Main_statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.Dw_toolStripComboBox,
            this.toolStripLabel1,
            this.QsNyComboBox,
            this.toolStripLabel3,
            this.ZzNyComboBox,
            this.LoadData_toolStripButton,
            this.Find_toolStripButton,
            this.Exit_toolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(827, 28);
            this.toolStrip1.TabIndex = 0;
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
            this.toolStripLabel1.Text = "起始";
            this.toolStripLabel1.ToolTipText = "起始年月";
            // 
            // QsNyComboBox
            // 
            this.QsNyComboBox.AutoSize = false;
            this.QsNyComboBox.DropDownHeight = 160;
            this.QsNyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.QsNyComboBox.DropDownWidth = 70;
            this.QsNyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.QsNyComboBox.IntegralHeight = false;
            this.QsNyComboBox.Name = "QsNyComboBox";
            this.QsNyComboBox.Size = new System.Drawing.Size(80, 25);
            this.QsNyComboBox.ToolTipText = "选择年度";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.AutoSize = false;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(30, 25);
            this.toolStripLabel3.Text = "终止";
            this.toolStripLabel3.ToolTipText = "终止年月";
            // 
            // ZzNyComboBox
            // 
            this.ZzNyComboBox.AutoSize = false;
            this.ZzNyComboBox.DropDownHeight = 160;
            this.ZzNyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZzNyComboBox.DropDownWidth = 70;
            this.ZzNyComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ZzNyComboBox.IntegralHeight = false;
            this.ZzNyComboBox.Name = "ZzNyComboBox";
            this.ZzNyComboBox.Size = new System.Drawing.Size(80, 25);
            this.ZzNyComboBox.ToolTipText = "选择年度";
            // 
            // LoadData_toolStripButton
            // 
            this.LoadData_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LoadData_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LoadData_toolStripButton.Image")));
            this.LoadData_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadData_toolStripButton.Name = "LoadData_toolStripButton";
            this.LoadData_toolStripButton.Size = new System.Drawing.Size(52, 25);
            this.LoadData_toolStripButton.Text = "打开(&C)";
            this.LoadData_toolStripButton.Click += new System.EventHandler(this.LoadData_toolStripButton_Click);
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
            this.exGrid1.Location = new System.Drawing.Point(0, 28);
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
            this.exGrid1.Size = new System.Drawing.Size(827, 531);
            this.exGrid1.TabIndex = 3;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CurrentCellChanged += new System.EventHandler(this.exGrid1_CurrentCellChanged);
            // 
            // Main_statusStrip
            // 
            this.Main_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Info_toolStripStatusLabel,
            this.Count_toolStripStatusLabel});
            this.Main_statusStrip.Location = new System.Drawing.Point(0, 562);
            this.Main_statusStrip.Name = "Main_statusStrip";
            this.Main_statusStrip.Size = new System.Drawing.Size(827, 22);
            this.Main_statusStrip.TabIndex = 31;
            this.Main_statusStrip.Text = "statusStrip1";
            // 
            // Info_toolStripStatusLabel
            // 
            this.Info_toolStripStatusLabel.AutoSize = false;
            this.Info_toolStripStatusLabel.AutoToolTip = true;
            this.Info_toolStripStatusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.Info_toolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.Info_toolStripStatusLabel.Name = "Info_toolStripStatusLabel";
            this.Info_toolStripStatusLabel.Size = new System.Drawing.Size(200, 17);
            this.Info_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Count_toolStripStatusLabel
            // 
            this.Count_toolStripStatusLabel.AutoSize = false;
            this.Count_toolStripStatusLabel.AutoToolTip = true;
            this.Count_toolStripStatusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.Count_toolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.Count_toolStripStatusLabel.Name = "Count_toolStripStatusLabel";
            this.Count_toolStripStatusLabel.Size = new System.Drawing.Size(612, 17);
            this.Count_toolStripStatusLabel.Spring = true;
            this.Count_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // YearKqFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(827, 584);
            this.Controls.Add(this.Main_statusStrip);
            this.Controls.Add(this.exGrid1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "YearKqFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "多月考勤汇总";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.YearKqFrm_FormClosed);
            this.Load += new System.EventHandler(this.YearKqFrm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.Main_statusStrip.ResumeLayout(false);
            this.Main_statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private GlControl.exGrid exGrid1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox Dw_toolStripComboBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox QsNyComboBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox ZzNyComboBox;
        private System.Windows.Forms.ToolStripButton LoadData_toolStripButton;
        private System.Windows.Forms.StatusStrip Main_statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel Info_toolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel Count_toolStripStatusLabel;
        private System.Windows.Forms.ToolStripButton Exit_toolStripButton;
        private System.Windows.Forms.ToolStripButton Find_toolStripButton;

    }
}
