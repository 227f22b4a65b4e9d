extern alias App;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OleDbCommand = App::System.Data.OleDb.OleDbCommand;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CyveNia.Tests
{
    /// <summary> The program's start on a fresh working folder, and modal dialogs closed by the test itself. </summary>
    static class TestEnv
    {
        /// <summary> Copies the shipped data/ and gridView/ into a new folder, makes it current and runs kqInit.Init as Program.Main does. </summary>
        public static string Start()
        {
            if (kqInit.conn != null)
                kqInit.CloseConn();
            string dir = Path.Combine(Path.GetTempPath(), "cyvenia-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "data", "gridView" })
            {
                string src = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sub);
                foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
                {
                    string dst = Path.Combine(dir, sub, f.Substring(src.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(dst));
                    File.Copy(f, dst);
                }
            }
            Environment.CurrentDirectory = dir;
            kqInit.Init();
            return dir;
        }

        /// <summary> Runs action; every modal form that opens meanwhile is handed to answer, which must close it. Returns the captions seen. </summary>
        public static List<string> Modal(Action action, Action<Form> answer)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal && f.Visible && handled.Add(f))
                    {
                        seen.Add(f.Text);
                        answer(f);
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary> Runs SQL with its values as ? parameters on the program's connection. </summary>
        public static void Sql(string sql, params object[] values)
        {
            var cmd = new OleDbCommand(sql, kqInit.conn);
            foreach (object v in values)
                cmd.Parameters.AddWithValue("?", v);
            cmd.ExecuteNonQuery();
        }

        /// <summary> Opens a job from the main window's menu, as a user does. </summary>
        public static T Open<T>(MainFrm main, string item) where T : Form
        {
            main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
                .First(i => i.Text == item).PerformClick();
            Application.DoEvents();
            return Application.OpenForms.OfType<T>().Single();
        }

        /// <summary> Finds a control or tool strip item of a form by its field name. </summary>
        public static T Field<T>(object owner, string name) where T : class
        {
            var fi = owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            return (T)fi.GetValue(owner);
        }
    }
}
