namespace CyveNia
{
    partial class frmCalendar
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView calendarGrid;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Info;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Count;
        internal System.Windows.Forms.ToolStrip ToolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox YearToolStripComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton ExitToolStripButton;
        internal System.Windows.Forms.ToolStripButton HolidaySet_toolStripButton;
        internal System.Windows.Forms.ToolStripButton HdNamesSet_toolStripButton;
        private System.Windows.Forms.TextBox NoteTextBox;

        /// <summary> 清理所有正在使用的资源 </summary>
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
            this.calendarGrid = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Count = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.YearToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.HolidaySet_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HdNamesSet_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.NoteTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.calendarGrid)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // calendarGrid
            this.calendarGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.calendarGrid.ColumnHeadersHeight = 30;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.calendarGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.calendarGrid.Location = new System.Drawing.Point(4, 36);
            this.calendarGrid.Name = "calendarGrid";
            this.calendarGrid.AllowUserToAddRows = false;
            this.calendarGrid.ReadOnly = true;
            this.calendarGrid.RowTemplate.Height = 40;
            this.calendarGrid.Size = new System.Drawing.Size(1052, 482);
            this.calendarGrid.TabIndex = 18;
            this.calendarGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.calendarGrid_CellPainting);
            this.calendarGrid.SelectionChanged += new System.EventHandler(this.calendarGrid_SelectionChanged);
            this.calendarGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calendarGrid_KeyDown);
            // statusStrip1
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Info,
            this.toolStripStatusLabel_Count});
            this.statusStrip1.Location = new System.Drawing.Point(0, 521);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1056, 22);
            this.statusStrip1.TabIndex = 19;
            this.statusStrip1.Text = "statusStrip1";
            // toolStripStatusLabel_Info
            this.toolStripStatusLabel_Info.AutoSize = false;
            this.toolStripStatusLabel_Info.AutoToolTip = true;
            this.toolStripStatusLabel_Info.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Info.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabel_Info.Name = "toolStripStatusLabel_Info";
            this.toolStripStatusLabel_Info.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabel_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // toolStripStatusLabel_Count
            this.toolStripStatusLabel_Count.AutoSize = false;
            this.toolStripStatusLabel_Count.AutoToolTip = true;
            this.toolStripStatusLabel_Count.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Count.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabel_Count.Name = "toolStripStatusLabel_Count";
            this.toolStripStatusLabel_Count.Size = new System.Drawing.Size(450, 17);
            this.toolStripStatusLabel_Count.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // ToolStrip1
            this.ToolStrip1.AutoSize = false;
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.YearToolStripComboBox,
            this.HolidaySet_toolStripButton,
            this.HdNamesSet_toolStripButton,
            this.toolStripSeparator1,
            this.ExitToolStripButton});
            this.ToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(1056, 33);
            this.ToolStrip1.TabIndex = 20;
            this.ToolStrip1.Text = "ToolStrip1";
            // toolStripLabel1
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(30, 20);
            this.toolStripLabel1.Text = "年度";
            // YearToolStripComboBox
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
            // HolidaySet_toolStripButton
            this.HolidaySet_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HolidaySet_toolStripButton.Name = "HolidaySet_toolStripButton";
            this.HolidaySet_toolStripButton.Size = new System.Drawing.Size(87, 21);
            this.HolidaySet_toolStripButton.Text = "节假日设置(&S)";
            this.HolidaySet_toolStripButton.Click += new System.EventHandler(this.HolidaySet_toolStripButton_Click);
            // HdNamesSet_toolStripButton
            this.HdNamesSet_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HdNamesSet_toolStripButton.Name = "HdNamesSet_toolStripButton";
            this.HdNamesSet_toolStripButton.Size = new System.Drawing.Size(76, 21);
            this.HdNamesSet_toolStripButton.Text = "常用节日(&C)";
            this.HdNamesSet_toolStripButton.Click += new System.EventHandler(this.HdNamesSet_toolStripButton_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // ExitToolStripButton
            this.ExitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitToolStripButton.Name = "ExitToolStripButton";
            this.ExitToolStripButton.Size = new System.Drawing.Size(52, 21);
            this.ExitToolStripButton.Text = "退出(&X)";
            this.ExitToolStripButton.Click += new System.EventHandler(this.ExitToolStripButton_Click);
            // NoteTextBox
            this.NoteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.NoteTextBox.Location = new System.Drawing.Point(4, 566);
            this.NoteTextBox.Multiline = true;
            this.NoteTextBox.Name = "NoteTextBox";
            this.NoteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NoteTextBox.Size = new System.Drawing.Size(1052, 0);
            this.NoteTextBox.TabIndex = 21;
            this.NoteTextBox.Visible = false;
            // frmCalendar
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1056, 543);
            this.Controls.Add(this.NoteTextBox);
            this.Controls.Add(this.ToolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.calendarGrid);
            this.Name = "frmCalendar";
            this.Text = "示例工作日历";
            this.Load += new System.EventHandler(this.frmCalendar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.calendarGrid)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
