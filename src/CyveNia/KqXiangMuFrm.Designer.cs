namespace CyveNia
{
    partial class KqXiangMuFrm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripButton ColorToolStripButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_kqName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_ShowTxt;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_kqCode;
        private System.Windows.Forms.DataGridViewComboBoxColumn Col_cqLb;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Col_QingJiaYn;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KqXiangMuFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddNewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ColorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exGrid1 = new GlControl.exGrid();
            this.Col_kqName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_ShowTxt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_kqCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_cqLb = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Col_QingJiaYn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ToolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.AutoSize = false;
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddNewToolStripButton,
            this.DelToolStripButton,
            this.SaveToolStripButton,
            this.ColorToolStripButton,
            this.ExitToolStripButton});
            this.ToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(506, 25);
            this.ToolStrip1.TabIndex = 16;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // AddNewToolStripButton
            // 
            this.AddNewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddNewToolStripButton.Name = "AddNewToolStripButton";
            this.AddNewToolStripButton.Size = new System.Drawing.Size(52, 21);
            this.AddNewToolStripButton.Text = "新增(&A)";
            this.AddNewToolStripButton.Click += new System.EventHandler(this.AddNewToolStripButton_Click);
            // 
            // DelToolStripButton
            // 
            this.DelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelToolStripButton.Name = "DelToolStripButton";
            this.DelToolStripButton.Size = new System.Drawing.Size(53, 21);
            this.DelToolStripButton.Text = "删除(&D)";
            this.DelToolStripButton.Click += new System.EventHandler(this.DelToolStripButton_Click);
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Size = new System.Drawing.Size(51, 21);
            this.SaveToolStripButton.Text = "保存(&S)";
            this.SaveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButton_Click);
            // 
            // ColorToolStripButton
            // 
            this.ColorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ColorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ColorToolStripButton.Image")));
            this.ColorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ColorToolStripButton.Name = "ColorToolStripButton";
            this.ColorToolStripButton.Size = new System.Drawing.Size(52, 21);
            this.ColorToolStripButton.Text = "颜色(&C)";
            this.ColorToolStripButton.Click += new System.EventHandler(this.ColorToolStripButton_Click);
            // 
            // ExitToolStripButton
            // 
            this.ExitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitToolStripButton.Name = "ExitToolStripButton";
            this.ExitToolStripButton.Size = new System.Drawing.Size(52, 21);
            this.ExitToolStripButton.Text = "退出(&X)";
            this.ExitToolStripButton.Click += new System.EventHandler(this.ExitToolStripButton_Click);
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
            this.exGrid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_kqName,
            this.Col_ShowTxt,
            this.Col_kqCode,
            this.Col_cqLb,
            this.Col_QingJiaYn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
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
            this.exGrid1.Size = new System.Drawing.Size(506, 434);
            this.exGrid1.TabIndex = 26;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.exGrid1_CellFormatting);
            this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
            // 
            // Col_kqName
            // 
            this.Col_kqName.DataPropertyName = "kqName";
            this.Col_kqName.HeaderText = "类型名称";
            this.Col_kqName.MaxInputLength = 20;
            this.Col_kqName.Name = "Col_kqName";
            this.Col_kqName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_kqName.Width = 120;
            // 
            // Col_ShowTxt
            // 
            this.Col_ShowTxt.DataPropertyName = "ShowTxt";
            this.Col_ShowTxt.HeaderText = "缩写名称";
            this.Col_ShowTxt.Name = "Col_ShowTxt";
            this.Col_ShowTxt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_ShowTxt.Width = 80;
            // 
            // Col_kqCode
            // 
            this.Col_kqCode.DataPropertyName = "kqCode";
            this.Col_kqCode.HeaderText = "编号";
            this.Col_kqCode.Name = "Col_kqCode";
            this.Col_kqCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_kqCode.Width = 60;
            // 
            // Col_cqLb
            // 
            this.Col_cqLb.DataPropertyName = "cqLb";
            this.Col_cqLb.HeaderText = "出勤类别";
            this.Col_cqLb.Name = "Col_cqLb";
            this.Col_cqLb.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_QingJiaYn
            // 
            this.Col_QingJiaYn.DataPropertyName = "QingJiaYn";
            this.Col_QingJiaYn.HeaderText = "需请假手续";
            this.Col_QingJiaYn.Name = "Col_QingJiaYn";
            this.Col_QingJiaYn.ToolTipText = "是否需要提前请假";
            // 
            // KqXiangMuFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 463);
            this.Controls.Add(this.exGrid1);
            this.Controls.Add(this.ToolStrip1);
            this.Name = "KqXiangMuFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "考勤项目";
            this.Load += new System.EventHandler(this.KqXiangMuFrm_Load);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
