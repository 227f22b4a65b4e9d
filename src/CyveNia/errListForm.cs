/*
 * Read-only dialog listing error texts with OK and Cancel buttons, whose results ShowDialog
 * returns to the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyveNia
{
    /// <summary> 错误信息列表对话框 </summary>
    public class errListForm : Form
    {
        private TextBox errTextBox;
        private Button OK_button;
        private Button Cancel_button;

        /// <summary> 构造函数 </summary>
        public errListForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.errTextBox = new System.Windows.Forms.TextBox();
            this.OK_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.errTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.errTextBox.Location = new System.Drawing.Point(6, 6);
            this.errTextBox.Multiline = true;
            this.errTextBox.Name = "errTextBox";
            this.errTextBox.ReadOnly = true;
            this.errTextBox.ScrollBars = ScrollBars.Both;
            this.errTextBox.Size = new System.Drawing.Size(380, 220);
            this.errTextBox.TabIndex = 0;
            this.OK_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OK_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_button.Location = new System.Drawing.Point(236, 232);
            this.OK_button.Name = "OK_button";
            this.OK_button.Size = new System.Drawing.Size(72, 26);
            this.OK_button.TabIndex = 1;
            this.OK_button.Text = "确定(&O)";
            this.Cancel_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(314, 232);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(72, 26);
            this.Cancel_button.TabIndex = 2;
            this.Cancel_button.Text = "取消(&C)";
            this.AcceptButton = this.OK_button;
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(392, 264);
            this.Controls.Add(this.errTextBox);
            this.Controls.Add(this.OK_button);
            this.Controls.Add(this.Cancel_button);
            this.MinimizeBox = false;
            this.Name = "errListForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "错误信息";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary> 显示错误信息，每项一行 </summary>
        public void ShowErrTxt(List<string> errLst)
        {
            // The list replaces any earlier text.
            errTextBox.Lines = errLst.ToArray();
        }
    }
}
