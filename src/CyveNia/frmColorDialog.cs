/*
 * A fixed-size dialog that shows the object in theColor in a property grid; OK and Cancel close it
 * with the matching DialogResult.
 */
using System.Windows.Forms;

namespace CyveNia
{
    /// <summary> 颜色对话框 </summary>
    public class frmColorDialog : Form
    {
        /// <summary> 颜色对象 </summary>
        public myColorClass theColor;

        #region 以下为“Windows 窗体设计器”生成的代码

        private System.ComponentModel.IContainer components;
        private PropertyGrid propertyGrid1;
        private Button Cancel_button;
        private Button OK_button;

        /// <summary> 构造函数 </summary>
        public frmColorDialog()
        {
            //该调用是 Windows 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary> 注意：以下过程是 Windows 窗体设计器所必需的。 可以使用 Windows 窗体设计器修改此过程。 不要使用代码编辑器修改它。</summary>
        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.OK_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.propertyGrid1.Location = new System.Drawing.Point(3, 8);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(203, 140);
            this.propertyGrid1.TabIndex = 0;
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(137, 154);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(69, 26);
            this.Cancel_button.TabIndex = 4;
            this.Cancel_button.Text = "取消(&C)";
            this.Cancel_button.UseVisualStyleBackColor = true;
            this.OK_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_button.Location = new System.Drawing.Point(75, 154);
            this.OK_button.Name = "OK_button";
            this.OK_button.Size = new System.Drawing.Size(56, 26);
            this.OK_button.TabIndex = 3;
            this.OK_button.Text = "确定(&O)";
            this.OK_button.UseVisualStyleBackColor = true;
            this.ClientSize = new System.Drawing.Size(210, 182);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.OK_button);
            this.Controls.Add(this.propertyGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmColorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择颜色";
            this.Load += new System.EventHandler(this.frmColorDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary> 初始化时，设置属性网格所指对象为传入自义的颜色对象 </summary>
        private void frmColorDialog_Load(object sender, System.EventArgs e)
        {
            // Bound on Load, so theColor must be set before the dialog is shown; the grid writes
            // edits into that object itself, whichever button then closes the dialog.
            propertyGrid1.SelectedObject = theColor;
        }

        /// <summary> 清理所有正在使用的资源 </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
