using System;
using System.Windows.Forms;

namespace CyveNia
{
    static class Program
    {
        /// <summary> 应用程序的主入口点 </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // kqInit takes data\, gridView\ and SampleExcel\ from the current folder, so the
            // program's own folder is made current, whatever folder a shortcut starts it in.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            kqInit.Init();
            Application.Run(new MainFrm());
            kqInit.CloseConn();
        }
    }
}
