/*
 * A dialog that edits the shared page settings in Printer.pd.DefaultPageSettings and the
 * Printer.PrintSet record for the PrintXls report it is given. PrintSet_Load fills the paper list
 * from the printer's paper sizes and clamps each stored value into its control's range.
 * OK_button_Click compares each control with what was shown and writes back only what differs,
 * setting saveYn. When anything changed, it then calls Printer.CopyPdData and
 * rpt.SetCellTextFields before closing with OK. Cancel writes nothing. The positions of the
 * ReportLb and PageSplit combo items are cast to and from myEnum.MyReportLb and
 * myEnum.PageSplitType, so their order must match those enums.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace xlsPrint
{
    /// <summary> 页面及报表设置 </summary>
    public class PrintSet : Form
    {
        /// <summary> 设置有改动，调用者据此重新分页并保存到模板 </summary>
        public bool saveYn = false;
        /// <summary>
        /// This is used only in OK_button_Click, to refresh the report's cell text fields after a
        /// change.
        /// </summary>
        private PrintXls rpt;
        /// <summary> 与纸张下拉框各项一一对应 </summary>
        private List<PaperSize> papers = new List<PaperSize>();
        /// <summary> 打开时选中的纸张 </summary>
        private int paperIndex;

        #region 以下为“Windows 窗体设计器”生成的代码

        private System.ComponentModel.IContainer components;
        private Label Paper_label;
        private ComboBox Paper_comboBox;
        private Label Orientation_label;
        private ComboBox Orientation_comboBox;
        private Label TopMargin_label;
        private NumericUpDown TopMargin_numericUpDown;
        private Label BottomMargin_label;
        private NumericUpDown BottomMargin_numericUpDown;
        private Label LeftMargin_label;
        private NumericUpDown LeftMargin_numericUpDown;
        private Label RightMargin_label;
        private NumericUpDown RightMargin_numericUpDown;
        private Label StartPage_label;
        private NumericUpDown StartPage_numericUpDown;
        private Label Scale_label;
        private NumericUpDown Scale_numericUpDown;
        private Label ReportLb_label;
        private ComboBox ReportLb_comboBox;
        private Label DataRow_label;
        private NumericUpDown DataRow_numericUpDown;
        private Label MaxRow_label;
        private NumericUpDown MaxRow_numericUpDown;
        private Label MinRow_label;
        private NumericUpDown MinRow_numericUpDown;
        private Label PageSumRow_label;
        private NumericUpDown PageSumRow_numericUpDown;
        private Label AllSumRow_label;
        private NumericUpDown AllSumRow_numericUpDown;
        private Label PageSplit_label;
        private ComboBox PageSplit_comboBox;
        private Label hSplitSpacing_label;
        private NumericUpDown hSplitSpacing_numericUpDown;
        private Label vSplitSpacing_label;
        private NumericUpDown vSplitSpacing_numericUpDown;
        private CheckBox Horizontal_checkBox;
        private CheckBox Vertical_checkBox;
        private CheckBox DisplayZero_checkBox;
        private Button OK_button;
        private Button Cancel_button;

        /// <summary> 构造函数 </summary>
        public PrintSet(PrintXls rpt)
        {
            this.rpt = rpt;
            //该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary> 注意：以下过程是 Windows 窗体设计器所必需的。 可以使用 Windows 窗体设计器修改此过程。 不要使用代码编辑器修改它。</summary>
        private void InitializeComponent()
        {
            this.Paper_label = new System.Windows.Forms.Label();
            this.Paper_comboBox = new System.Windows.Forms.ComboBox();
            this.Orientation_label = new System.Windows.Forms.Label();
            this.Orientation_comboBox = new System.Windows.Forms.ComboBox();
            this.TopMargin_label = new System.Windows.Forms.Label();
            this.TopMargin_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.BottomMargin_label = new System.Windows.Forms.Label();
            this.BottomMargin_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.LeftMargin_label = new System.Windows.Forms.Label();
            this.LeftMargin_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.RightMargin_label = new System.Windows.Forms.Label();
            this.RightMargin_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.StartPage_label = new System.Windows.Forms.Label();
            this.StartPage_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Scale_label = new System.Windows.Forms.Label();
            this.Scale_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ReportLb_label = new System.Windows.Forms.Label();
            this.ReportLb_comboBox = new System.Windows.Forms.ComboBox();
            this.DataRow_label = new System.Windows.Forms.Label();
            this.DataRow_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.MaxRow_label = new System.Windows.Forms.Label();
            this.MaxRow_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.MinRow_label = new System.Windows.Forms.Label();
            this.MinRow_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PageSumRow_label = new System.Windows.Forms.Label();
            this.PageSumRow_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.AllSumRow_label = new System.Windows.Forms.Label();
            this.AllSumRow_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PageSplit_label = new System.Windows.Forms.Label();
            this.PageSplit_comboBox = new System.Windows.Forms.ComboBox();
            this.hSplitSpacing_label = new System.Windows.Forms.Label();
            this.hSplitSpacing_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.vSplitSpacing_label = new System.Windows.Forms.Label();
            this.vSplitSpacing_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Horizontal_checkBox = new System.Windows.Forms.CheckBox();
            this.Vertical_checkBox = new System.Windows.Forms.CheckBox();
            this.DisplayZero_checkBox = new System.Windows.Forms.CheckBox();
            this.OK_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.TopMargin_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomMargin_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMargin_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightMargin_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartPage_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Scale_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataRow_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxRow_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinRow_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageSumRow_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AllSumRow_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hSplitSpacing_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitSpacing_numericUpDown)).BeginInit();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Paper_label.AutoSize = true;
            this.Paper_label.Location = new System.Drawing.Point(12, 16);
            this.Paper_label.Name = "Paper_label";
            this.Paper_label.Text = "纸张大小";
            this.Paper_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Paper_comboBox.Location = new System.Drawing.Point(104, 12);
            this.Paper_comboBox.Name = "Paper_comboBox";
            this.Paper_comboBox.Size = new System.Drawing.Size(170, 20);
            this.Paper_comboBox.TabIndex = 0;
            this.Orientation_label.AutoSize = true;
            this.Orientation_label.Location = new System.Drawing.Point(12, 44);
            this.Orientation_label.Name = "Orientation_label";
            this.Orientation_label.Text = "方向";
            this.Orientation_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Orientation_comboBox.Items.AddRange(new object[] { "纵向", "横向" });
            this.Orientation_comboBox.Location = new System.Drawing.Point(104, 40);
            this.Orientation_comboBox.Name = "Orientation_comboBox";
            this.Orientation_comboBox.Size = new System.Drawing.Size(80, 20);
            this.Orientation_comboBox.TabIndex = 1;
            this.TopMargin_label.AutoSize = true;
            this.TopMargin_label.Location = new System.Drawing.Point(12, 72);
            this.TopMargin_label.Name = "TopMargin_label";
            this.TopMargin_label.Text = "上边距(毫米)";
            this.TopMargin_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.TopMargin_numericUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.TopMargin_numericUpDown.Location = new System.Drawing.Point(104, 68);
            this.TopMargin_numericUpDown.Name = "TopMargin_numericUpDown";
            this.TopMargin_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.TopMargin_numericUpDown.TabIndex = 2;
            this.BottomMargin_label.AutoSize = true;
            this.BottomMargin_label.Location = new System.Drawing.Point(12, 100);
            this.BottomMargin_label.Name = "BottomMargin_label";
            this.BottomMargin_label.Text = "下边距(毫米)";
            this.BottomMargin_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.BottomMargin_numericUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.BottomMargin_numericUpDown.Location = new System.Drawing.Point(104, 96);
            this.BottomMargin_numericUpDown.Name = "BottomMargin_numericUpDown";
            this.BottomMargin_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.BottomMargin_numericUpDown.TabIndex = 3;
            this.LeftMargin_label.AutoSize = true;
            this.LeftMargin_label.Location = new System.Drawing.Point(12, 128);
            this.LeftMargin_label.Name = "LeftMargin_label";
            this.LeftMargin_label.Text = "左边距(毫米)";
            this.LeftMargin_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.LeftMargin_numericUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.LeftMargin_numericUpDown.Location = new System.Drawing.Point(104, 124);
            this.LeftMargin_numericUpDown.Name = "LeftMargin_numericUpDown";
            this.LeftMargin_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.LeftMargin_numericUpDown.TabIndex = 4;
            this.RightMargin_label.AutoSize = true;
            this.RightMargin_label.Location = new System.Drawing.Point(12, 156);
            this.RightMargin_label.Name = "RightMargin_label";
            this.RightMargin_label.Text = "右边距(毫米)";
            this.RightMargin_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.RightMargin_numericUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.RightMargin_numericUpDown.Location = new System.Drawing.Point(104, 152);
            this.RightMargin_numericUpDown.Name = "RightMargin_numericUpDown";
            this.RightMargin_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.RightMargin_numericUpDown.TabIndex = 5;
            this.StartPage_label.AutoSize = true;
            this.StartPage_label.Location = new System.Drawing.Point(12, 184);
            this.StartPage_label.Name = "StartPage_label";
            this.StartPage_label.Text = "起始页码";
            this.StartPage_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.StartPage_numericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.StartPage_numericUpDown.Location = new System.Drawing.Point(104, 180);
            this.StartPage_numericUpDown.Name = "StartPage_numericUpDown";
            this.StartPage_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.StartPage_numericUpDown.TabIndex = 6;
            this.Scale_label.AutoSize = true;
            this.Scale_label.Location = new System.Drawing.Point(12, 212);
            this.Scale_label.Name = "Scale_label";
            this.Scale_label.Text = "缩放比例(%)";
            this.Scale_numericUpDown.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.Scale_numericUpDown.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.Scale_numericUpDown.Location = new System.Drawing.Point(104, 208);
            this.Scale_numericUpDown.Name = "Scale_numericUpDown";
            this.Scale_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.Scale_numericUpDown.TabIndex = 7;
            this.ReportLb_label.AutoSize = true;
            this.ReportLb_label.Location = new System.Drawing.Point(282, 16);
            this.ReportLb_label.Name = "ReportLb_label";
            this.ReportLb_label.Text = "报表类型";
            this.ReportLb_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReportLb_comboBox.Items.AddRange(new object[] { "单条记录", "一张表单的多条记录", "单条记录+多条记录表单" });
            this.ReportLb_comboBox.Location = new System.Drawing.Point(374, 12);
            this.ReportLb_comboBox.Name = "ReportLb_comboBox";
            this.ReportLb_comboBox.Size = new System.Drawing.Size(150, 20);
            this.ReportLb_comboBox.TabIndex = 8;
            this.DataRow_label.AutoSize = true;
            this.DataRow_label.Location = new System.Drawing.Point(282, 44);
            this.DataRow_label.Name = "DataRow_label";
            this.DataRow_label.Text = "数据行";
            this.DataRow_numericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.DataRow_numericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.DataRow_numericUpDown.Location = new System.Drawing.Point(374, 40);
            this.DataRow_numericUpDown.Name = "DataRow_numericUpDown";
            this.DataRow_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.DataRow_numericUpDown.TabIndex = 9;
            this.MaxRow_label.AutoSize = true;
            this.MaxRow_label.Location = new System.Drawing.Point(282, 72);
            this.MaxRow_label.Name = "MaxRow_label";
            this.MaxRow_label.Text = "最末行";
            this.MaxRow_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.MaxRow_numericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.MaxRow_numericUpDown.Location = new System.Drawing.Point(374, 68);
            this.MaxRow_numericUpDown.Name = "MaxRow_numericUpDown";
            this.MaxRow_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.MaxRow_numericUpDown.TabIndex = 10;
            this.MinRow_label.AutoSize = true;
            this.MinRow_label.Location = new System.Drawing.Point(282, 100);
            this.MinRow_label.Name = "MinRow_label";
            this.MinRow_label.Text = "最小行";
            this.MinRow_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.MinRow_numericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.MinRow_numericUpDown.Location = new System.Drawing.Point(374, 96);
            this.MinRow_numericUpDown.Name = "MinRow_numericUpDown";
            this.MinRow_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.MinRow_numericUpDown.TabIndex = 11;
            this.PageSumRow_label.AutoSize = true;
            this.PageSumRow_label.Location = new System.Drawing.Point(282, 128);
            this.PageSumRow_label.Name = "PageSumRow_label";
            this.PageSumRow_label.Text = "本页合计行";
            this.PageSumRow_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.PageSumRow_numericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.PageSumRow_numericUpDown.Location = new System.Drawing.Point(374, 124);
            this.PageSumRow_numericUpDown.Name = "PageSumRow_numericUpDown";
            this.PageSumRow_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.PageSumRow_numericUpDown.TabIndex = 12;
            this.AllSumRow_label.AutoSize = true;
            this.AllSumRow_label.Location = new System.Drawing.Point(282, 156);
            this.AllSumRow_label.Name = "AllSumRow_label";
            this.AllSumRow_label.Text = "总合计行";
            this.AllSumRow_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.AllSumRow_numericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.AllSumRow_numericUpDown.Location = new System.Drawing.Point(374, 152);
            this.AllSumRow_numericUpDown.Name = "AllSumRow_numericUpDown";
            this.AllSumRow_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.AllSumRow_numericUpDown.TabIndex = 13;
            this.PageSplit_label.AutoSize = true;
            this.PageSplit_label.Location = new System.Drawing.Point(282, 184);
            this.PageSplit_label.Name = "PageSplit_label";
            this.PageSplit_label.Text = "分页方式";
            this.PageSplit_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PageSplit_comboBox.Items.AddRange(new object[] { "不分割", "自动分割", "手工水平", "手工垂直" });
            this.PageSplit_comboBox.Location = new System.Drawing.Point(374, 180);
            this.PageSplit_comboBox.Name = "PageSplit_comboBox";
            this.PageSplit_comboBox.Size = new System.Drawing.Size(100, 20);
            this.PageSplit_comboBox.TabIndex = 14;
            this.hSplitSpacing_label.AutoSize = true;
            this.hSplitSpacing_label.Location = new System.Drawing.Point(282, 212);
            this.hSplitSpacing_label.Name = "hSplitSpacing_label";
            this.hSplitSpacing_label.Text = "水平间距(毫米)";
            this.hSplitSpacing_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.hSplitSpacing_numericUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.hSplitSpacing_numericUpDown.Location = new System.Drawing.Point(374, 208);
            this.hSplitSpacing_numericUpDown.Name = "hSplitSpacing_numericUpDown";
            this.hSplitSpacing_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.hSplitSpacing_numericUpDown.TabIndex = 15;
            this.vSplitSpacing_label.AutoSize = true;
            this.vSplitSpacing_label.Location = new System.Drawing.Point(282, 240);
            this.vSplitSpacing_label.Name = "vSplitSpacing_label";
            this.vSplitSpacing_label.Text = "垂直间距(毫米)";
            this.vSplitSpacing_numericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.vSplitSpacing_numericUpDown.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.vSplitSpacing_numericUpDown.Location = new System.Drawing.Point(374, 236);
            this.vSplitSpacing_numericUpDown.Name = "vSplitSpacing_numericUpDown";
            this.vSplitSpacing_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.vSplitSpacing_numericUpDown.TabIndex = 16;
            this.Horizontal_checkBox.AutoSize = true;
            this.Horizontal_checkBox.Location = new System.Drawing.Point(14, 236);
            this.Horizontal_checkBox.Name = "Horizontal_checkBox";
            this.Horizontal_checkBox.TabIndex = 17;
            this.Horizontal_checkBox.Text = "水平居中";
            this.Horizontal_checkBox.UseVisualStyleBackColor = true;
            this.Vertical_checkBox.AutoSize = true;
            this.Vertical_checkBox.Location = new System.Drawing.Point(104, 236);
            this.Vertical_checkBox.Name = "Vertical_checkBox";
            this.Vertical_checkBox.TabIndex = 18;
            this.Vertical_checkBox.Text = "垂直居中";
            this.Vertical_checkBox.UseVisualStyleBackColor = true;
            this.DisplayZero_checkBox.AutoSize = true;
            this.DisplayZero_checkBox.Location = new System.Drawing.Point(14, 264);
            this.DisplayZero_checkBox.Name = "DisplayZero_checkBox";
            this.DisplayZero_checkBox.TabIndex = 19;
            this.DisplayZero_checkBox.Text = "显示零值";
            this.DisplayZero_checkBox.UseVisualStyleBackColor = true;
            this.OK_button.Location = new System.Drawing.Point(380, 290);
            this.OK_button.Name = "OK_button";
            this.OK_button.Size = new System.Drawing.Size(69, 26);
            this.OK_button.TabIndex = 20;
            this.OK_button.Text = "确定(&O)";
            this.OK_button.UseVisualStyleBackColor = true;
            this.OK_button.Click += new System.EventHandler(this.OK_button_Click);
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(455, 290);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(69, 26);
            this.Cancel_button.TabIndex = 21;
            this.Cancel_button.Text = "取消(&C)";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.AcceptButton = this.OK_button;
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(536, 326);
            this.Controls.Add(this.Paper_label);
            this.Controls.Add(this.Paper_comboBox);
            this.Controls.Add(this.Orientation_label);
            this.Controls.Add(this.Orientation_comboBox);
            this.Controls.Add(this.TopMargin_label);
            this.Controls.Add(this.TopMargin_numericUpDown);
            this.Controls.Add(this.BottomMargin_label);
            this.Controls.Add(this.BottomMargin_numericUpDown);
            this.Controls.Add(this.LeftMargin_label);
            this.Controls.Add(this.LeftMargin_numericUpDown);
            this.Controls.Add(this.RightMargin_label);
            this.Controls.Add(this.RightMargin_numericUpDown);
            this.Controls.Add(this.StartPage_label);
            this.Controls.Add(this.StartPage_numericUpDown);
            this.Controls.Add(this.Scale_label);
            this.Controls.Add(this.Scale_numericUpDown);
            this.Controls.Add(this.ReportLb_label);
            this.Controls.Add(this.ReportLb_comboBox);
            this.Controls.Add(this.DataRow_label);
            this.Controls.Add(this.DataRow_numericUpDown);
            this.Controls.Add(this.MaxRow_label);
            this.Controls.Add(this.MaxRow_numericUpDown);
            this.Controls.Add(this.MinRow_label);
            this.Controls.Add(this.MinRow_numericUpDown);
            this.Controls.Add(this.PageSumRow_label);
            this.Controls.Add(this.PageSumRow_numericUpDown);
            this.Controls.Add(this.AllSumRow_label);
            this.Controls.Add(this.AllSumRow_numericUpDown);
            this.Controls.Add(this.PageSplit_label);
            this.Controls.Add(this.PageSplit_comboBox);
            this.Controls.Add(this.hSplitSpacing_label);
            this.Controls.Add(this.hSplitSpacing_numericUpDown);
            this.Controls.Add(this.vSplitSpacing_label);
            this.Controls.Add(this.vSplitSpacing_numericUpDown);
            this.Controls.Add(this.Horizontal_checkBox);
            this.Controls.Add(this.Vertical_checkBox);
            this.Controls.Add(this.DisplayZero_checkBox);
            this.Controls.Add(this.OK_button);
            this.Controls.Add(this.Cancel_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打印设置";
            this.Load += new System.EventHandler(this.PrintSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TopMargin_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomMargin_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMargin_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightMargin_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartPage_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Scale_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataRow_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxRow_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinRow_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageSumRow_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AllSumRow_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hSplitSpacing_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitSpacing_numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary> 把 Printer.pd 的页面设置和 Printer.PrintSet 放进控件 </summary>
        private void PrintSet_Load(object sender, EventArgs e)
        {
            PageSettings ps = Printer.pd.DefaultPageSettings;
            foreach (PaperSize p in Printer.pd.PrinterSettings.PaperSizes)
            {
                papers.Add(p);
                Paper_comboBox.Items.Add(p.PaperName);
            }
            // The current paper is found by name, else by kind (SetPaper picks papers by kind).
            int i = papers.FindIndex(p => p.PaperName == ps.PaperSize.PaperName);
            if (i < 0) { i = papers.FindIndex(p => p.Kind == ps.PaperSize.Kind); }
            // i is -1 when the printer lists no paper matching by name or kind; the combo then
            // shows no selection, and paperIndex stays -1.
            Paper_comboBox.SelectedIndex = i;
            paperIndex = i;
            // Index 0 is portrait and 1 is landscape, following the item order set in
            // InitializeComponent.
            Orientation_comboBox.SelectedIndex = ps.Landscape ? 1 : 0;
            // Margins are hundredths of an inch and are shown in millimetres.
            SetValue(TopMargin_numericUpDown, UserFunction.InchesTomm(ps.Margins.Top / 100F));
            SetValue(BottomMargin_numericUpDown, UserFunction.InchesTomm(ps.Margins.Bottom / 100F));
            SetValue(LeftMargin_numericUpDown, UserFunction.InchesTomm(ps.Margins.Left / 100F));
            SetValue(RightMargin_numericUpDown, UserFunction.InchesTomm(ps.Margins.Right / 100F));
            Horizontal_checkBox.Checked = Printer.PrintSet.Horizontal;
            Vertical_checkBox.Checked = Printer.PrintSet.Vertical;
            // Stored values outside a spinner's range are shown clamped, and a clamped value then
            // counts as changed on OK.
            SetValue(StartPage_numericUpDown, Printer.PrintSet.StartPageNumber);
            SetValue(Scale_numericUpDown, ScalePercent());
            DisplayZero_checkBox.Checked = Printer.PrintSet.DisplayZero;

            // The stored ReportLb must be 0–2 to match the three items, because an out-of-list
            // SelectedIndex throws.
            ReportLb_comboBox.SelectedIndex = (int)Printer.PrintSet.ReportSet.ReportLb;
            SetValue(DataRow_numericUpDown, Printer.PrintSet.ReportSet.DataRow);
            SetValue(MaxRow_numericUpDown, Printer.PrintSet.ReportSet.MaxRow);
            SetValue(MinRow_numericUpDown, Printer.PrintSet.ReportSet.MinRow);
            SetValue(PageSumRow_numericUpDown, Printer.PrintSet.ReportSet.PageSumRow);
            SetValue(AllSumRow_numericUpDown, Printer.PrintSet.ReportSet.AllSumRow);
            PageSplit_comboBox.SelectedIndex = (int)Printer.PrintSet.PageSplit.PageSplit;
            SetValue(hSplitSpacing_numericUpDown, Printer.PrintSet.PageSplit.hSplitSpacing);
            SetValue(vSplitSpacing_numericUpDown, Printer.PrintSet.PageSplit.vSplitSpacing);
        }

        /// <summary> NumericUpDown 超出范围时会抛错，先拉回范围内 </summary>
        private void SetValue(NumericUpDown n, decimal v)
        {
            // Example: with range 0–200, v = 250 gives 200 and v = −3 gives 0.
            n.Value = Math.Min(Math.Max(v, n.Minimum), n.Maximum);
        }

        /// <summary> 打印比例，以整百分数计 </summary>
        private decimal ScalePercent()
        {
            // Example: PrintSizeBl 0.845 gives 84.5, which Math.Round rounds to even, giving 84. A
            // ratio of 0.05 gives 5, which SetValue raises to the spinner minimum of 10.
            return Math.Round((decimal)Printer.PrintSet.PrintSizeBl * 100);
        }

        /// <summary>
        /// Only values that differ from what the dialog showed are written back, so margins and
        /// scale do not drift through the millimetre and percent rounding when left alone.
        /// </summary>
        private void OK_button_Click(object sender, EventArgs e)
        {
            PageSettings ps = Printer.pd.DefaultPageSettings;
            // The listed paper may differ in kind from the current one of the same name (Mono
            // lists A4 as Custom), so only a new choice in the list counts as a change.
            if (Paper_comboBox.SelectedIndex != paperIndex)
            {
                // papers and the combo items were filled in the same loop, so the index selects
                // the matching PaperSize.
                ps.PaperSize = papers[Paper_comboBox.SelectedIndex];
                saveYn = true;
            }
            if (ps.Landscape != (Orientation_comboBox.SelectedIndex == 1))
            {
                ps.Landscape = Orientation_comboBox.SelectedIndex == 1;
                saveYn = true;
            }
            Margins m = ps.Margins;
            // The margin is rebuilt from the current value the same way PrintSet_Load computed it,
            // so an untouched spinner compares equal and leaves the margin as it was.
            if (TopMargin_numericUpDown.Value != UserFunction.InchesTomm(m.Top / 100F))
            {
                m.Top = UserFunction.mmToInches100((int)TopMargin_numericUpDown.Value);
                saveYn = true;
            }
            if (BottomMargin_numericUpDown.Value != UserFunction.InchesTomm(m.Bottom / 100F))
            {
                m.Bottom = UserFunction.mmToInches100((int)BottomMargin_numericUpDown.Value);
                saveYn = true;
            }
            if (LeftMargin_numericUpDown.Value != UserFunction.InchesTomm(m.Left / 100F))
            {
                m.Left = UserFunction.mmToInches100((int)LeftMargin_numericUpDown.Value);
                saveYn = true;
            }
            if (RightMargin_numericUpDown.Value != UserFunction.InchesTomm(m.Right / 100F))
            {
                m.Right = UserFunction.mmToInches100((int)RightMargin_numericUpDown.Value);
                saveYn = true;
            }
            // Assigning m back makes ps hold the edited margins whether or not the getter returned
            // its own instance.
            ps.Margins = m;

            // set starts from the current record, so fields this dialog does not show carry over
            // unchanged.
            myStruct.PrintSetData set = Printer.PrintSet;
            set.Horizontal = Horizontal_checkBox.Checked;
            set.Vertical = Vertical_checkBox.Checked;
            // Unlike paper, orientation, margins and scale, these fields are written
            // unconditionally; the Equals test below decides whether they changed anything.
            set.StartPageNumber = (int)StartPage_numericUpDown.Value;
            if (Scale_numericUpDown.Value != ScalePercent())
            {
                // The ratio is written only on a real change, so a fractional ratio such as 0.845
                // is not cut to 0.84 just by pressing OK.
                set.PrintSizeBl = (float)Scale_numericUpDown.Value / 100F;
            }
            set.DisplayZero = DisplayZero_checkBox.Checked;
            set.ReportSet.ReportLb = (myEnum.MyReportLb)ReportLb_comboBox.SelectedIndex;
            set.ReportSet.DataRow = (int)DataRow_numericUpDown.Value;
            set.ReportSet.MaxRow = (int)MaxRow_numericUpDown.Value;
            set.ReportSet.MinRow = (int)MinRow_numericUpDown.Value;
            set.ReportSet.PageSumRow = (int)PageSumRow_numericUpDown.Value;
            set.ReportSet.AllSumRow = (int)AllSumRow_numericUpDown.Value;
            // The combo position is cast straight to PageSplitType, so the four items must stay in
            // the enum's order.
            set.PageSplit.PageSplit = (myEnum.PageSplitType)PageSplit_comboBox.SelectedIndex;
            set.PageSplit.hSplitSpacing = (int)hSplitSpacing_numericUpDown.Value;
            set.PageSplit.vSplitSpacing = (int)vSplitSpacing_numericUpDown.Value;
            // The struct compares field by field; header and footer are not edited here and
            // keep the same values.
            if (!set.Equals(Printer.PrintSet))
            {
                Printer.PrintSet = set;
                saveYn = true;
            }

            if (saveYn)
            {
                // Pagination and the preview read the cached bounds and margins, and the data
                // row columns depend on the report kind and data row.
                Printer.CopyPdData();
                rpt.SetCellTextFields();
            }
            // OK is returned even when nothing changed, so the caller checks saveYn, not
            // DialogResult, to decide whether to repaginate and save.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary> 清理所有正在使用的资源 </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }
    }
}
