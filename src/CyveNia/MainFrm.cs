/*
 * Main window whose menu opens the maintenance dialogs modally and the report windows modelessly;
 * the import item reads a workbook through KqImport and opens the result window on the daily table
 * and schedule it returns.
 */
using System;
using System.Windows.Forms;

namespace CyveNia
{
    /// <summary> 主界面 </summary>
    public class MainFrm : Form
    {
        private MenuStrip menuStrip1;

        /// <summary> 构造函数 </summary>
        public MainFrm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ToolStripMenuItem baseMenu = new ToolStripMenuItem("基础数据(&B)");
            baseMenu.DropDownItems.Add("人员花名册", null, (s, e) => ShowModal(new workerFrm()));
            baseMenu.DropDownItems.Add("成批导入", null, (s, e) => ShowModal(new batchAppendFrm()));
            baseMenu.DropDownItems.Add("班次设置", null, (s, e) => ShowModal(new BanCiSetFrm()));
            baseMenu.DropDownItems.Add("考勤项目", null, (s, e) => ShowModal(new KqXiangMuFrm()));
            baseMenu.DropDownItems.Add("考勤排班", null, (s, e) => ShowModal(new PaiBanFrm()));
            baseMenu.DropDownItems.Add("休假台账", null, (s, e) => ShowModal(new frmHolidayLedger()));
            baseMenu.DropDownItems.Add("工作日历", null, (s, e) => new frmCalendar().Show());
            ToolStripMenuItem kqMenu = new ToolStripMenuItem("考勤(&K)");
            kqMenu.DropDownItems.Add("导入考勤数据", null, (s, e) => ImportKq());
            kqMenu.DropDownItems.Add("月度考勤表", null, (s, e) => new MonKqFrm().Show());
            kqMenu.DropDownItems.Add("多月考勤汇总", null, (s, e) => new YearKqFrm().Show());
            kqMenu.DropDownItems.Add("个人考勤历史", null, (s, e) => new kqHistroyFrm().Show());
            ToolStripMenuItem sysMenu = new ToolStripMenuItem("系统(&S)");
            sysMenu.DropDownItems.Add("压缩数据库", null, (s, e) => DataBase.CompactMainDb());
            sysMenu.DropDownItems.Add("退出", null, (s, e) => Close());
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { baseMenu, kqMenu, sysMenu });
            this.menuStrip1.Name = "menuStrip1";
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.menuStrip1);
            this.Icon = Properties.Resources._3333;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考勤管理";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary> 导入考勤机导出的考勤记录，打开考勤初始数据 </summary>
        private void ImportKq()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "导入考勤数据";
            ofd.Filter = "Excel文件(*.xls)|*.xls";
            ofd.InitialDirectory = kqInit.SampleExcelPath;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                KqRecordClass krc = KqImport.ImportFile(ofd.FileName);
                // Null means no records were found, and the message has already been shown.
                if (krc != null)
                {
                    kqResultFrm frm = new kqResultFrm();
                    frm.tbl = krc.mainTb;
                    frm.bhDateBanciDict = krc.bhDateBanciDict;
                    frm.Show();
                }
            }
            ofd.Dispose();
        }

        /// <summary>
        /// ShowDialog does not dispose the form when it closes, so it is disposed here.
        /// </summary>
        private void ShowModal(Form frm)
        {
            frm.ShowDialog(this);
            frm.Dispose();
        }
    }
}
