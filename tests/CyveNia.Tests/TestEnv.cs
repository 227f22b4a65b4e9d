using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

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

        /// <summary> Finds a control or tool strip item of a form by its field name. </summary>
        public static T Field<T>(object owner, string name) where T : class
        {
            var fi = owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            return (T)fi.GetValue(owner);
        }
    }
}
