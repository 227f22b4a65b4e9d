namespace CyveNia
{
    partial class workerFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(workerFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Dw_toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.AddNewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Find_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exGrid1 = new GlControl.exGrid();
            this.Col_dwId = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Col_kqBh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_xm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_sfzhm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_banCi = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Col_zaizhi = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ToolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.AutoSize = false;
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.Dw_toolStripComboBox,
            this.AddNewToolStripButton,
            this.DelToolStripButton,
            this.SaveToolStripButton,
            this.Find_toolStripButton,
            this.toolStripSeparator1,
            this.ExitToolStripButton});
            this.ToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(645, 29);
            this.ToolStrip1.TabIndex = 22;
            this.ToolStrip1.Text = "ToolStrip1";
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
            this.Dw_toolStripComboBox.Size = new System.Drawing.Size(100, 25);
            this.Dw_toolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.Dw_toolStripComboBox_SelectedIndexChanged);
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
            this.DelToolStripButton.ToolTipText = "删除选中行";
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
            // Find_toolStripButton
            // 
            this.Find_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Find_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Find_toolStripButton.Image")));
            this.Find_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Find_toolStripButton.Name = "Find_toolStripButton";
            this.Find_toolStripButton.Size = new System.Drawing.Size(50, 21);
            this.Find_toolStripButton.Text = "查找(&F)";
            this.Find_toolStripButton.ToolTipText = "查找人员 ";
            this.Find_toolStripButton.Click += new System.EventHandler(this.Find_toolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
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
            this.Col_dwId,
            this.Col_kqBh,
            this.Col_xm,
            this.Col_sfzhm,
            this.Col_banCi,
            this.Col_zaizhi});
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
            this.exGrid1.Location = new System.Drawing.Point(0, 32);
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
            this.exGrid1.Size = new System.Drawing.Size(645, 487);
            this.exGrid1.TabIndex = 21;
            this.exGrid1.VirtualMode = true;
            this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
            this.exGrid1.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
            this.exGrid1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.exGrid1_DataError);
            // 
            // Col_dwId
            // 
            this.Col_dwId.DataPropertyName = "dwId";
            this.Col_dwId.HeaderText = "部门";
            this.Col_dwId.Name = "Col_dwId";
            this.Col_dwId.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_kqBh
            // 
            this.Col_kqBh.DataPropertyName = "kqBh";
            this.Col_kqBh.HeaderText = "考勤工号*";
            this.Col_kqBh.MaxInputLength = 50;
            this.Col_kqBh.Name = "Col_kqBh";
            this.Col_kqBh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_xm
            // 
            this.Col_xm.DataPropertyName = "xm";
            this.Col_xm.HeaderText = "姓名*";
            this.Col_xm.Name = "Col_xm";
            this.Col_xm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_sfzhm
            // 
            this.Col_sfzhm.DataPropertyName = "sfzhm";
            this.Col_sfzhm.HeaderText = "身份证号码";
            this.Col_sfzhm.Name = "Col_sfzhm";
            this.Col_sfzhm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_sfzhm.Width = 150;
            // 
            // Col_banCi
            // 
            this.Col_banCi.DataPropertyName = "banCi";
            this.Col_banCi.HeaderText = "考勤班次";
            this.Col_banCi.Name = "Col_banCi";
            this.Col_banCi.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_zaizhi
            // 
            this.Col_zaizhi.DataPropertyName = "zaizhi";
            this.Col_zaizhi.HeaderText = "是否在职";
            this.Col_zaizhi.Name = "Col_zaizhi";
            this.Col_zaizhi.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Col_zaizhi.Width = 50;
            // 
            // workerFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(645, 521);
            this.Controls.Add(this.ToolStrip1);
            this.Controls.Add(this.exGrid1);
            this.Name = "workerFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "人员花名册";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.workerFrm_FormClosing);
            this.Load += new System.EventHandler(this.workerFrm_Load);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.ToolStrip ToolStrip1;
        protected System.Windows.Forms.ToolStripButton AddNewToolStripButton;
        protected System.Windows.Forms.ToolStripButton DelToolStripButton;
        protected System.Windows.Forms.ToolStripButton SaveToolStripButton;
        protected System.Windows.Forms.ToolStripButton ExitToolStripButton;
        private GlControl.exGrid exGrid1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox Dw_toolStripComboBox;
        private System.Windows.Forms.ToolStripButton Find_toolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.DataGridViewComboBoxColumn Col_dwId;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_kqBh;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_xm;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_sfzhm;
        private System.Windows.Forms.DataGridViewComboBoxColumn Col_banCi;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Col_zaizhi;
    }
}
