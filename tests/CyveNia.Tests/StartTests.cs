/*
 * Tests the program's start. The first test runs the start on a freshly copied folder and checks
 * that the main window's menus list every job screen. The second test starts the program from an
 * empty working folder and checks that kq.mdb then exists in data beside the program. Both tests
 * first close kqInit's shared static connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyveNia.Tests
{
    public class StartTests
    {
        [Fact]
        public void InitOnFreshFolderOpensMainWindowWithEveryScreen()
        {
            TestEnv.Start();
            Assert.True(kqInit.KqXiangMuDict.ContainsKey(1));
            using (var main = new MainFrm())
            {
                main.Show();
                // This lets the shown window handle its pending messages before its menus are
                // read.
                Application.DoEvents();
                // Only the drop-down items under each top-level menu are gathered, so top-level
                // captions are not compared.
                var menu = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                    .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Select(i => i.Text).ToList();
                foreach (string t in new[] { "人员花名册", "成批导入", "班次设置", "考勤项目", "考勤排班", "休假台账", "工作日历", "月度考勤表", "多月考勤汇总", "个人考勤历史", "压缩数据库" })
                    Assert.Contains(t, menu);
                main.Close();
            }
        }

        /// <summary> A shortcut's working folder is not the program's: the start still finds data\ beside the program. </summary>
        [Fact]
        public void ProgramStartsFromAnotherWorkingFolder()
        {
            if (kqInit.conn != null)
                kqInit.CloseConn();
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cyvenia-" + Guid.NewGuid().ToString("N"))).FullName;
            string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "kq.mdb");
            var timer = new Timer { Interval = 50 };
            // Closing every main window lets the invoked entry point return.
            timer.Tick += (s, e) => { foreach (MainFrm f in Application.OpenForms.OfType<MainFrm>().ToList()) f.Close(); };
            timer.Start();
            try
            {
                typeof(kqInit).Assembly.EntryPoint.Invoke(null, null);
                Assert.True(File.Exists(db));
            }
            finally
            {
                timer.Dispose();
                // TestEnv.Start copies this data folder, which must stay without a database.
                File.Delete(db);
            }
        }
    }
}
