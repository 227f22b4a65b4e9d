using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using xlsPrint;
using Xunit;

namespace CyveNia.Tests
{
    /// <summary> xlsPrint: the list template of examples/PrintReport (title, header, data row 3, sum row 4, 第{页码}页 共{总页数}页) filled from a DataView, paged and printed to the CUPS-PDF queue. </summary>
    public class PrintTests
    {
        const int Rows = 70;

        /// <summary> A report over Rows workers, opened on a copy of the template (OpenXml may write the template back), edited by edit and with the name column called xm. </summary>
        static xReport OpenReport(Func<string, string> edit = null, string xm = "xm")
        {
            DataTable tbl = new DataTable("kq");
            tbl.Columns.Add("gh");
            tbl.Columns.Add(xm);
            tbl.Columns.Add("bm");
            tbl.Columns.Add("ts", typeof(int));
            for (int i = 1; i <= Rows; i++)
                tbl.Rows.Add(i.ToString("0000"), "员工" + i, "生产部", 20 + i % 4);
            string dir = Path.Combine(Path.GetTempPath(), "cyvenia-print-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string xml = Path.Combine(dir, "PrintReport.xml");
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintReport.xml"));
            File.WriteAllText(xml, edit == null ? text : edit(text));
            var rpt = new xReport(tbl.DefaultView, null);
            rpt.SumFieldValues["ts"] = "1505";
            Assert.True(rpt.OpenXml(xml));
            return rpt;
        }

        /// <summary> Fills page n as printing does and returns the filled sheet. </summary>
        static xlsPrint.SheetClass DrawPage(xReport rpt, int page)
        {
            using (var bmp = new Bitmap(850, 1200))
            using (var g = Graphics.FromImage(bmp))
                rpt.MainRpt.StartPrint(g, 1f, page);
            return rpt.MainRpt.sheet;
        }

        [Fact]
        public void ListTemplatePagesRowsAndPutsSumAndPageNumbers()
        {
            xReport rpt = OpenReport();
            // A4 with the template's margins holds 32 data rows: 70 rows = 32 + 32 + 6
            Assert.Equal(3, rpt.MainRpt.PageCount);

            var s = DrawPage(rpt, 1);
            Assert.Equal(5 + 31, s.RowsCount);
            Assert.Equal(new[] { "1", "0001", "员工1", "生产部", "21" }, Enumerable.Range(1, 5).Select(c => s.Cells(3, c).Text));
            Assert.Equal("员工32", s.Cells(34, 3).Text);
            Assert.Equal(0f, s.RowHeights(35));          // the sum row is hidden before the last page
            Assert.Equal("第1页 共3页", s.Cells(36, 1).Text);

            s = DrawPage(rpt, 3);
            Assert.Equal(5 + 5, s.RowsCount);
            Assert.Equal(new[] { "65", "0065", "员工65", "生产部", "21" }, Enumerable.Range(1, 5).Select(c => s.Cells(3, c).Text));
            Assert.Equal("员工70", s.Cells(8, 3).Text);
            Assert.Equal("合计", s.Cells(9, 1).Text);
            Assert.Equal("1505", s.Cells(9, 5).Text);
            Assert.True(s.RowHeights(9) > 0);
            Assert.Equal("第3页 共3页", s.Cells(10, 1).Text);
        }

        [Fact]
        public void FieldWithCapitalsIsFilled()
        {
            var s = DrawPage(OpenReport(x => x.Replace("[xm]", "[Name]"), "Name"), 1);
            Assert.Equal("员工1", s.Cells(3, 3).Text);
        }

        [Fact]
        public void SplitListReportNumbersCopiesAndPutsSumOnLastCopy()
        {
            // Narrow columns and 手工水平 put two list pages across a sheet: 3 copies on 2 sheets
            xReport rpt = OpenReport(x => Regex.Replace(x, "<Column ss:Width=\"\\d+\"/>", "<Column ss:Width=\"36\"/>")
                                          .Replace("<mySet:PageSplit>0", "<mySet:PageSplit>2"));
            Assert.Equal(2, rpt.MainRpt.PageCount);

            var s = DrawPage(rpt, 1);                    // copy 2 is the last drawn on sheet 1
            Assert.Equal("员工33", s.Cells(3, 3).Text);
            Assert.Equal(0f, s.RowHeights(35));
            Assert.Equal("第2页 共3页", s.Cells(36, 1).Text);

            s = DrawPage(rpt, 2);                        // copy 3 is the last copy, and no 4th is drawn
            Assert.Equal("员工65", s.Cells(3, 3).Text);
            Assert.Equal("1505", s.Cells(9, 5).Text);
            Assert.True(s.RowHeights(9) > 0);
            Assert.Equal("第3页 共3页", s.Cells(10, 1).Text);
            Assert.DoesNotContain(Enumerable.Range(1, s.RowsCount).SelectMany(r => Enumerable.Range(1, s.ColsCount).Select(c => s.Cells(r, c).Text)), t => t.Contains("["));
        }

        [Fact]
        public void PrintDialogPageRangePrintsThosePagesToPdf()
        {
            xReport rpt = OpenReport();
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            var before = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf") : new string[0];

            var seen = TestEnv.Modal(() => rpt.Print(1), f =>
            {
                TestEnv.Field<RadioButton>(f, "Range_radioButton").Checked = true;
                TestEnv.Field<NumericUpDown>(f, "End_numericUpDown").Value = 3;
                TestEnv.Field<NumericUpDown>(f, "Start_numericUpDown").Value = 2;
                TestEnv.Field<Button>(f, "OK_button").PerformClick();
            });
            Assert.Equal(new[] { "打印" }, seen);

            // cups-pdf writes the file some time after the job is queued
            string pdf = null, text = null;
            for (int i = 0; i < 150 && text == null; i++)
            {
                Thread.Sleep(200);
                pdf = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").Except(before).FirstOrDefault() : null;
                if (pdf == null) continue;
                try
                {
                    string t = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
                    if (t.TrimEnd().EndsWith("%%EOF")) text = t;
                }
                catch (IOException) { }
            }
            Assert.True(text != null, "no PDF in " + pdfDir);
            Assert.StartsWith("%PDF", text);
            Assert.Equal(2, Regex.Matches(text, @"/Type\s*/Page(?!s)").Count);
        }
    }
}
