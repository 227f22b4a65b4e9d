/*
 * Builds a 100-row in-memory table of worker numbers, names, departments and day counts, adds up
 * the counts, and fills the PrintReport.xml template from the table's view, with that total for
 * the summary row. With -p every page goes straight to the printer; otherwise a preview is shown
 * and Print is called after it.
 */
using System;
using System.Data;
using System.IO;
using xlsPrint;

namespace PrintReport
{
    /// <summary> xlsPrint 示例：用 DataView 填充列表模板 PrintReport.xml，预览后打印 </summary>
    static class Program
    {
        /// <summary> 参数 -p：不预览、不弹对话框，直接打印全部页 </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DataTable tbl = new DataTable("kq");
            tbl.Columns.Add("gh");
            tbl.Columns.Add("xm");
            tbl.Columns.Add("bm");
            tbl.Columns.Add("ts", typeof(int));
            string[] bms = { "行政部", "生产部", "销售部" };
            int sum = 0;
            for (int i = 1; i <= 100; i++)
            {
                // Numbers are zero-padded to four digits, departments cycle with i % 3 and counts
                // run from 20 to 23; e.g. i = 5 gives "0005", 销售部 and 21.
                tbl.Rows.Add(i.ToString("0000"), "员工" + i, bms[i % 3], 20 + i % 4);
                sum += 20 + i % 4;
            }

            // 模板里的 [gh] [xm] [bm] [ts] 按小写列名取值；合计行的 [ts] 取自 SumFieldValues
            xReport rpt = new xReport(tbl.DefaultView, null);
            rpt.SumFieldValues["ts"] = sum.ToString();
            if (!rpt.OpenXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintReport.xml")))
            {
                return;
            }
            Console.WriteLine("共 " + rpt.MainRpt.PageCount + " 页");

            if (args.Length > 0 && args[0] == "-p")
            {
                rpt.MainRpt.Print("PrintReport", true, 1, rpt.MainRpt.PageCount);
            }
            else
            {
                rpt.PrintPreview(1);
                rpt.Print(1);
            }
        }
    }
}
