namespace CyveNia
{
    partial class kqResultFrm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(kqResultFrm));
            this.exGrid1 = new GlControl.exGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.MakeMonKq_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Delete_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Find_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportData_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Exit_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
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
            this.exGrid1.Location = new System.Drawing.Point(5, 28);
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
            this.exGrid1.Size = new System.Drawing.Size(949, 558);
            this.exGrid1.TabIndex = 0;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MakeMonKq_toolStripButton,
            this.Delete_toolStripButton,
            this.Find_toolStripButton,
            this.toolStripSeparator1,
            this.ExportData_ToolStripButton,
            this.toolStripSeparator2,
            this.Exit_toolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(957, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // MakeMonKq_toolStripButton
            // 
            this.MakeMonKq_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MakeMonKq_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("MakeMonKq_toolStripButton.Image")));
            this.MakeMonKq_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MakeMonKq_toolStripButton.Name = "MakeMonKq_toolStripButton";
            this.MakeMonKq_toolStripButton.Size = new System.Drawing.Size(104, 22);
            this.MakeMonKq_toolStripButton.Text = "生成月度考勤(&M)";
            this.MakeMonKq_toolStripButton.Click += new System.EventHandler(this.MakeMonKq_toolStripButton_Click);
            // 
            // Delete_toolStripButton
            // 
            this.Delete_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Delete_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Delete_toolStripButton.Image")));
            this.Delete_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Delete_toolStripButton.Name = "Delete_toolStripButton";
            this.Delete_toolStripButton.Size = new System.Drawing.Size(89, 22);
            this.Delete_toolStripButton.Text = "删除选中行(&D)";
            this.Delete_toolStripButton.Click += new System.EventHandler(this.Delete_toolStripButton_Click);
            // 
            // Find_toolStripButton
            // 
            this.Find_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Find_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Find_toolStripButton.Image")));
            this.Find_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Find_toolStripButton.Name = "Find_toolStripButton";
            this.Find_toolStripButton.Size = new System.Drawing.Size(50, 22);
            this.Find_toolStripButton.Text = "查找(&F)";
            this.Find_toolStripButton.ToolTipText = "查找";
            this.Find_toolStripButton.Click += new System.EventHandler(this.Find_toolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ExportData_ToolStripButton
            // 
            this.ExportData_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ExportData_ToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportData_ToolStripButton.Image")));
            this.ExportData_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportData_ToolStripButton.Name = "ExportData_ToolStripButton";
            this.ExportData_ToolStripButton.Size = new System.Drawing.Size(75, 22);
            this.ExportData_ToolStripButton.Text = "导出数据(&E)";
            this.ExportData_ToolStripButton.Click += new System.EventHandler(this.ExportData_ToolStripButton_Click);
            // 
            // Exit_toolStripButton
            // 
            this.Exit_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Exit_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Exit_toolStripButton.Image")));
            this.Exit_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Exit_toolStripButton.Name = "Exit_toolStripButton";
            this.Exit_toolStripButton.Size = new System.Drawing.Size(52, 22);
            this.Exit_toolStripButton.Text = "退出(&X)";
            this.Exit_toolStripButton.Click += new System.EventHandler(this.Exit_toolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // kqResultFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 587);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.exGrid1);
            this.Name = "kqResultFrm";
            this.Text = "考勤初始数据";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.kqResultFrm_FormClosed);
            this.Load += new System.EventHandler(this.kqResultFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GlControl.exGrid exGrid1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton MakeMonKq_toolStripButton;
        private System.Windows.Forms.ToolStripButton Delete_toolStripButton;
        private System.Windows.Forms.ToolStripButton Exit_toolStripButton;
        private System.Windows.Forms.ToolStripButton Find_toolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ExportData_ToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
