namespace CyveNia
{
	partial class PaiBanFrm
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.Dw_toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.YearToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.MonthToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.AppenToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.WriteSelectCells_ToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.BanCi_ToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.AutoWriteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.FindToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.DelToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.exGrid1 = new GlControl.exGrid();
			this.dwId = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.kqBh = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.xm = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PaiBanCqDays = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
			this.toolStripLabel1,
			this.YearToolStripComboBox,
			this.MonthToolStripComboBox,
			this.toolStripSeparator1,
			this.AppenToolStripButton,
			this.WriteSelectCells_ToolStripButton,
			this.BanCi_ToolStripComboBox,
			this.AutoWriteToolStripButton,
			this.FindToolStripButton,
			this.DelToolStripButton,
			this.SaveToolStripButton,
			this.toolStripSeparator2,
			this.ExitToolStripButton});
			this.ToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Size = new System.Drawing.Size(1053, 25);
			this.ToolStrip1.TabIndex = 29;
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
			// toolStripLabel1
			// 
			this.toolStripLabel1.AutoSize = false;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(30, 25);
			this.toolStripLabel1.Text = "年月";
			// 
			// YearToolStripComboBox
			// 
			this.YearToolStripComboBox.AutoSize = false;
			this.YearToolStripComboBox.DropDownHeight = 160;
			this.YearToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.YearToolStripComboBox.DropDownWidth = 70;
			this.YearToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.YearToolStripComboBox.IntegralHeight = false;
			this.YearToolStripComboBox.Name = "YearToolStripComboBox";
			this.YearToolStripComboBox.Size = new System.Drawing.Size(60, 25);
			this.YearToolStripComboBox.ToolTipText = "选择年度";
			this.YearToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.YearToolStripComboBox_SelectedIndexChanged);
			// 
			// MonthToolStripComboBox
			// 
			this.MonthToolStripComboBox.AutoSize = false;
			this.MonthToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MonthToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MonthToolStripComboBox.Name = "MonthToolStripComboBox";
			this.MonthToolStripComboBox.Size = new System.Drawing.Size(38, 25);
			this.MonthToolStripComboBox.ToolTipText = "选择月份";
			this.MonthToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.MonthToolStripComboBox_SelectedIndexChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// AppenToolStripButton
			// 
			this.AppenToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AppenToolStripButton.Name = "AppenToolStripButton";
			this.AppenToolStripButton.Size = new System.Drawing.Size(76, 21);
			this.AppenToolStripButton.Text = "读入人员(&R)";
			this.AppenToolStripButton.Click += new System.EventHandler(this.AppenToolStripButton_Click);
			// 
			// WriteSelectCells_ToolStripButton
			// 
			this.WriteSelectCells_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.WriteSelectCells_ToolStripButton.Name = "WriteSelectCells_ToolStripButton";
			this.WriteSelectCells_ToolStripButton.Size = new System.Drawing.Size(76, 21);
			this.WriteSelectCells_ToolStripButton.Text = "设置班次(&B)";
			this.WriteSelectCells_ToolStripButton.ToolTipText = "选中单元格设置班次";
			this.WriteSelectCells_ToolStripButton.Click += new System.EventHandler(this.WriteSelectCells_ToolStripButton_Click);
			// 
			// BanCi_ToolStripComboBox
			// 
			this.BanCi_ToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BanCi_ToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.BanCi_ToolStripComboBox.Name = "BanCi_ToolStripComboBox";
			this.BanCi_ToolStripComboBox.Size = new System.Drawing.Size(75, 25);
			// 
			// AutoWriteToolStripButton
			// 
			this.AutoWriteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AutoWriteToolStripButton.Name = "AutoWriteToolStripButton";
			this.AutoWriteToolStripButton.Size = new System.Drawing.Size(75, 21);
			this.AutoWriteToolStripButton.Text = "自动排班(&Z)";
			this.AutoWriteToolStripButton.ToolTipText = "根据上一次排班数据,自动排班";
			this.AutoWriteToolStripButton.Click += new System.EventHandler(this.AutoWriteToolStripButton_Click);
			// 
			// FindToolStripButton
			// 
			this.FindToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.FindToolStripButton.Name = "FindToolStripButton";
			this.FindToolStripButton.Size = new System.Drawing.Size(50, 21);
			this.FindToolStripButton.Text = "查找(&F)";
			this.FindToolStripButton.Click += new System.EventHandler(this.FindToolStripButton_Click);
			// 
			// DelToolStripButton
			// 
			this.DelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DelToolStripButton.Name = "DelToolStripButton";
			this.DelToolStripButton.Size = new System.Drawing.Size(77, 21);
			this.DelToolStripButton.Text = "删除人员(&D)";
			this.DelToolStripButton.Click += new System.EventHandler(this.DelToolStripButton_Click);
			// 
			// SaveToolStripButton
			// 
			this.SaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.SaveToolStripButton.Name = "SaveToolStripButton";
			this.SaveToolStripButton.Size = new System.Drawing.Size(75, 21);
			this.SaveToolStripButton.Text = "保存数据(&S)";
			this.SaveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
			// 
			// ExitToolStripButton
			// 
			this.ExitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExitToolStripButton.Name = "ExitToolStripButton";
			this.ExitToolStripButton.Size = new System.Drawing.Size(52, 21);
			this.ExitToolStripButton.Text = "退出(X)";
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
			this.dwId,
			this.kqBh,
			this.xm,
			this.PaiBanCqDays});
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
			this.exGrid1.Size = new System.Drawing.Size(1052, 657);
			this.exGrid1.TabIndex = 25;
			this.exGrid1.VirtualMode = true;
			this.exGrid1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValueNeeded);
			this.exGrid1.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.exGrid1_CellValuePushed);
			this.exGrid1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.exGrid1_DataError);
			// 
			// dwId
			// 
			this.dwId.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.dwId.HeaderText = "部门";
			this.dwId.Name = "dwId";
			this.dwId.ReadOnly = true;
			this.dwId.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dwId.Width = 80;
			// 
			// kqBh
			// 
			this.kqBh.HeaderText = "考勤工号";
			this.kqBh.MaxInputLength = 50;
			this.kqBh.Name = "kqBh";
			this.kqBh.ReadOnly = true;
			this.kqBh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.kqBh.Width = 50;
			// 
			// xm
			// 
			this.xm.DataPropertyName = "xm";
			this.xm.HeaderText = "姓名";
			this.xm.Name = "xm";
			this.xm.ReadOnly = true;
			this.xm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.xm.Width = 60;
			// 
			// PaiBanCqDays
			// 
			this.PaiBanCqDays.HeaderText = "应出勤天数";
			this.PaiBanCqDays.Name = "PaiBanCqDays";
			this.PaiBanCqDays.ReadOnly = true;
			this.PaiBanCqDays.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.PaiBanCqDays.Width = 60;
			// 
			// PaiBanFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1053, 690);
			this.Controls.Add(this.ToolStrip1);
			this.Controls.Add(this.exGrid1);
			this.Name = "PaiBanFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "考勤排班";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaiBanFrm_FormClosing);
			this.Load += new System.EventHandler(this.PaiBanFrm_Load);
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.exGrid1)).EndInit();
			this.ResumeLayout(false);

		}

		private GlControl.exGrid exGrid1;
		internal System.Windows.Forms.ToolStrip ToolStrip1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripComboBox YearToolStripComboBox;
		private System.Windows.Forms.ToolStripComboBox MonthToolStripComboBox;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		internal System.Windows.Forms.ToolStripButton AppenToolStripButton;
		internal System.Windows.Forms.ToolStripButton WriteSelectCells_ToolStripButton;
		internal System.Windows.Forms.ToolStripButton AutoWriteToolStripButton;
		private System.Windows.Forms.ToolStripButton FindToolStripButton;
		internal System.Windows.Forms.ToolStripButton DelToolStripButton;
		internal System.Windows.Forms.ToolStripButton SaveToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		internal System.Windows.Forms.ToolStripButton ExitToolStripButton;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripComboBox Dw_toolStripComboBox;
		private System.Windows.Forms.ToolStripComboBox BanCi_ToolStripComboBox;
		private System.Windows.Forms.DataGridViewComboBoxColumn dwId;
		private System.Windows.Forms.DataGridViewTextBoxColumn kqBh;
		private System.Windows.Forms.DataGridViewTextBoxColumn xm;
		private System.Windows.Forms.DataGridViewTextBoxColumn PaiBanCqDays;
	}
}
