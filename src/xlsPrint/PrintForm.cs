/*
 * A page-range print dialog: the caller passes the all-pages flag, start page, end page and page
 * count through the constructor or the properties, then shows the form. PrintForm_Load copies
 * those values into the controls, clamped to 1..PageCount. While the dialog is open, the two
 * spinners keep start no greater than end. The OK button copies the control state back into the
 * fields and sets OkYn. Cancel closes without touching the fields, so the caller reads the
 * properties only when OkYn is true.
 */
using System;
using System.Windows.Forms;

namespace xlsPrint
{
    /// <summary> 打印页码范围选择 </summary>
    public class PrintForm : Form
    {
        /// <summary>
        /// These defaults serve the parameterless constructor; the fields keep the caller's values
        /// until OK_button_Click overwrites them.
        /// </summary>
        private bool _allPageYn = true;
        private int _startPage = 1;
        private int _endPage = 1;
        private int _pageCount = 1;
        /// <summary>
        /// Only OK_button_Click sets this, and nothing resets it, so it stays true if the same form
        /// is shown again.
        /// </summary>
        private bool _okYn = false;

        #region 以下为“Windows 窗体设计器”生成的代码

        private System.ComponentModel.IContainer components;
        private RadioButton All_radioButton;
        private RadioButton Range_radioButton;
        private Label Start_label;
        private NumericUpDown Start_numericUpDown;
        private Label End_label;
        private NumericUpDown End_numericUpDown;
        private Label PageCount_label;
        private Button OK_button;
        private Button Cancel_button;

        /// <summary> 构造函数 </summary>
        public PrintForm()
        {
            //该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary> 构造函数，给定全部打印、起止页及总页数 </summary>
        public PrintForm(bool allPageYn, int startPage, int endPage, int pageCount) : this()
        {
            // InitializeComponent has already run through this(), but the controls are filled only
            // at Load, so these values, or property values set later but before showing, are what
            // appear.
            _allPageYn = allPageYn;
            _startPage = startPage;
            _endPage = endPage;
            _pageCount = pageCount;
        }

        /// <summary> 注意：以下过程是 Windows 窗体设计器所必需的。 可以使用 Windows 窗体设计器修改此过程。 不要使用代码编辑器修改它。</summary>
        private void InitializeComponent()
        {
            this.All_radioButton = new System.Windows.Forms.RadioButton();
            this.Range_radioButton = new System.Windows.Forms.RadioButton();
            this.Start_label = new System.Windows.Forms.Label();
            this.Start_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.End_label = new System.Windows.Forms.Label();
            this.End_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PageCount_label = new System.Windows.Forms.Label();
            this.OK_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Start_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.End_numericUpDown)).BeginInit();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.All_radioButton.AutoSize = true;
            this.All_radioButton.Location = new System.Drawing.Point(14, 14);
            this.All_radioButton.Name = "All_radioButton";
            this.All_radioButton.TabIndex = 0;
            this.All_radioButton.Text = "全部页";
            this.All_radioButton.CheckedChanged += new System.EventHandler(this.Range_CheckedChanged);
            this.Range_radioButton.AutoSize = true;
            this.Range_radioButton.Location = new System.Drawing.Point(14, 42);
            this.Range_radioButton.Name = "Range_radioButton";
            this.Range_radioButton.TabIndex = 1;
            this.Range_radioButton.Text = "页码范围";
            this.Range_radioButton.CheckedChanged += new System.EventHandler(this.Range_CheckedChanged);
            this.Start_label.AutoSize = true;
            this.Start_label.Location = new System.Drawing.Point(32, 72);
            this.Start_label.Name = "Start_label";
            this.Start_label.Text = "从";
            this.Start_numericUpDown.Location = new System.Drawing.Point(52, 68);
            this.Start_numericUpDown.Name = "Start_numericUpDown";
            this.Start_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.Start_numericUpDown.TabIndex = 2;
            this.Start_numericUpDown.ValueChanged += new System.EventHandler(this.Start_numericUpDown_ValueChanged);
            this.End_label.AutoSize = true;
            this.End_label.Location = new System.Drawing.Point(120, 72);
            this.End_label.Name = "End_label";
            this.End_label.Text = "到";
            this.End_numericUpDown.Location = new System.Drawing.Point(140, 68);
            this.End_numericUpDown.Name = "End_numericUpDown";
            this.End_numericUpDown.Size = new System.Drawing.Size(60, 21);
            this.End_numericUpDown.TabIndex = 3;
            this.End_numericUpDown.ValueChanged += new System.EventHandler(this.End_numericUpDown_ValueChanged);
            this.PageCount_label.AutoSize = true;
            this.PageCount_label.Location = new System.Drawing.Point(32, 100);
            this.PageCount_label.Name = "PageCount_label";
            this.PageCount_label.Text = "共 页";
            this.OK_button.Location = new System.Drawing.Point(62, 126);
            this.OK_button.Name = "OK_button";
            this.OK_button.Size = new System.Drawing.Size(69, 26);
            this.OK_button.TabIndex = 4;
            this.OK_button.Text = "打印(&P)";
            this.OK_button.UseVisualStyleBackColor = true;
            this.OK_button.Click += new System.EventHandler(this.OK_button_Click);
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(137, 126);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(69, 26);
            this.Cancel_button.TabIndex = 5;
            this.Cancel_button.Text = "取消(&C)";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.AcceptButton = this.OK_button;
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(218, 162);
            this.Controls.Add(this.All_radioButton);
            this.Controls.Add(this.Range_radioButton);
            this.Controls.Add(this.Start_label);
            this.Controls.Add(this.Start_numericUpDown);
            this.Controls.Add(this.End_label);
            this.Controls.Add(this.End_numericUpDown);
            this.Controls.Add(this.PageCount_label);
            this.Controls.Add(this.OK_button);
            this.Controls.Add(this.Cancel_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打印";
            this.Load += new System.EventHandler(this.PrintForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Start_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.End_numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary> 全部打印 </summary>
        public bool AllPageYn
        {
            get { return _allPageYn; }
            set { _allPageYn = value; }
        }

        /// <summary> 起始页 </summary>
        public int StartPage
        {
            get { return _startPage; }
            set { _startPage = value; }
        }

        /// <summary> 结束页 </summary>
        public int EndPage
        {
            get { return _endPage; }
            set { _endPage = value; }
        }

        /// <summary> 总页数 </summary>
        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        /// <summary> 是否按了打印 </summary>
        public bool OkYn
        {
            get { return _okYn; }
        }

        /// <summary> 属性可在构造后才赋值，所以在显示时才放进控件 </summary>
        private void PrintForm_Load(object sender, EventArgs e)
        {
            // The spinners run from 1 to PageCount; values outside are pulled into that range,
            // because NumericUpDown throws on an out-of-range Value.
            Start_numericUpDown.Minimum = 1;
            // Example with pageCount 10, start 4, end 2: Start becomes 4 and, if End is lower,
            // pushes End to 4; End is then set to 2 and pulls Start down to 2, giving the range
            // 2–2.
            End_numericUpDown.Minimum = 1;
            Start_numericUpDown.Maximum = Math.Max(_pageCount, 1);
            End_numericUpDown.Maximum = Math.Max(_pageCount, 1);
            Start_numericUpDown.Value = Math.Min(Math.Max(_startPage, 1), Start_numericUpDown.Maximum);
            End_numericUpDown.Value = Math.Min(Math.Max(_endPage, 1), End_numericUpDown.Maximum);
            PageCount_label.Text = "共 " + _pageCount.ToString() + " 页";
            All_radioButton.Checked = _allPageYn;
            Range_radioButton.Checked = !_allPageYn;
            // Called directly so the spinners' enabled state matches the radio buttons even if
            // neither Checked assignment raised CheckedChanged; the handler ignores sender and e,
            // so nulls are fine.
            Range_CheckedChanged(null, null);
        }

        private void Range_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and it reads Range_radioButton's state, so it
            // gives the same result whichever one fired.
            Start_numericUpDown.Enabled = Range_radioButton.Checked;
            End_numericUpDown.Enabled = Range_radioButton.Checked;
        }

        /// <summary> 起始页不大于结束页：一边越过另一边时带动另一边 </summary>
        private void Start_numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Only a crossing moves the other spinner; the ValueChanged raised by that assignment
            // then finds the two values equal and stops, so the handlers do not loop.
            if (Start_numericUpDown.Value > End_numericUpDown.Value)
            {
                End_numericUpDown.Value = Start_numericUpDown.Value;
            }
        }

        private void End_numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (End_numericUpDown.Value < Start_numericUpDown.Value)
            {
                Start_numericUpDown.Value = End_numericUpDown.Value;
            }
        }

        private void OK_button_Click(object sender, EventArgs e)
        {
            // The spinner values are stored even when all pages are chosen, so StartPage and
            // EndPage always reflect the spinners after OK.
            _allPageYn = All_radioButton.Checked;
            _startPage = (int)Start_numericUpDown.Value;
            _endPage = (int)End_numericUpDown.Value;
            _okYn = true;
            // OK_button has no DialogResult of its own, so this assignment is what closes the
            // modal dialog.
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
