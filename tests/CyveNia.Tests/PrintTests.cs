using System;
using System.Collections.Generic;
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

        /// <summary> A copy of the template (OpenXml may write the template back), edited by edit. </summary>
        static string Template(Func<string, string> edit = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "cyvenia-print-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string xml = Path.Combine(dir, "PrintReport.xml");
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintReport.xml"));
            File.WriteAllText(xml, edit == null ? text : edit(text));
            return xml;
        }

        /// <summary> A report over rows workers, opened on xml, with the name column called xm. </summary>
        static xReport OpenReport(string xml, string xm = "xm", int rows = Rows)
        {
            DataTable tbl = new DataTable("kq");
            tbl.Columns.Add("gh");
            tbl.Columns.Add(xm);
            tbl.Columns.Add("bm");
            tbl.Columns.Add("ts", typeof(int));
            for (int i = 1; i <= rows; i++)
                tbl.Rows.Add(i.ToString("0000"), "员工" + i, "生产部", 20 + i % 4);
            var rpt = new xReport(tbl.DefaultView, null);
            rpt.SumFieldValues["ts"] = "1505";
            Assert.True(rpt.OpenXml(xml));
            return rpt;
        }

        /// <summary> Fills page n as printing does and returns the filled sheet. </summary>
        static xlsPrint.SheetClass DrawPage(PrintXls rpt, int page)
        {
            using (var bmp = new Bitmap(850, 1200))
            using (var g = Graphics.FromImage(bmp))
                rpt.StartPrint(g, 1f, page);
            return rpt.sheet;
        }

        /// <summary> The texts of the cells that are drawn: rows of height 0 are not. </summary>
        static string[] Shown(xlsPrint.SheetClass s)
        {
            return Enumerable.Range(1, s.RowsCount).Where(r => s.RowHeights(r) > 0)
                .SelectMany(r => Enumerable.Range(1, s.ColsCount).Select(c => s.Cells(r, c).Text)).ToArray();
        }

        [Fact]
        public void ListTemplatePagesRowsAndPutsSumAndPageNumbers()
        {
            xReport rpt = OpenReport(Template());
            // A4 with the template's margins holds 32 data rows: 70 rows = 32 + 32 + 6
            Assert.Equal(3, rpt.MainRpt.PageCount);

            var s = DrawPage(rpt.MainRpt, 1);
            Assert.Equal(5 + 31, s.RowsCount);
            Assert.Equal(new[] { "1", "0001", "员工1", "生产部", "21" }, Enumerable.Range(1, 5).Select(c => s.Cells(3, c).Text));
            Assert.Equal("员工32", s.Cells(34, 3).Text);
            Assert.Equal(0f, s.RowHeights(35));          // the sum row is hidden before the last page
            Assert.Equal("第1页 共3页", s.Cells(36, 1).Text);

            s = DrawPage(rpt.MainRpt, 3);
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
            var s = DrawPage(OpenReport(Template(x => x.Replace("[xm]", "[Name]")), "Name").MainRpt, 1);
            Assert.Equal("员工1", s.Cells(3, 3).Text);
        }

        [Fact]
        public void SplitListReportNumbersCopiesAndPutsSumOnLastCopy()
        {
            // Narrow columns and 手工水平 put two list pages across a sheet: 3 copies on 2 sheets
            xReport rpt = OpenReport(Template(x => Regex.Replace(x, "<Column ss:Width=\"\\d+\"/>", "<Column ss:Width=\"36\"/>")
                                          .Replace("<mySet:PageSplit>0", "<mySet:PageSplit>2")));
            Assert.Equal(2, rpt.MainRpt.PageCount);

            var s = DrawPage(rpt.MainRpt, 1);                    // copy 2 is the last drawn on sheet 1
            Assert.Equal("员工33", s.Cells(3, 3).Text);
            Assert.Equal(0f, s.RowHeights(35));
            Assert.Equal("第2页 共3页", s.Cells(36, 1).Text);

            s = DrawPage(rpt.MainRpt, 2);                        // copy 3 is the last copy, and no 4th is drawn
            Assert.Equal("员工65", s.Cells(3, 3).Text);
            Assert.Equal("1505", s.Cells(9, 5).Text);
            Assert.True(s.RowHeights(9) > 0);
            Assert.Equal("第3页 共3页", s.Cells(10, 1).Text);
            Assert.DoesNotContain(Enumerable.Range(1, s.RowsCount).SelectMany(r => Enumerable.Range(1, s.ColsCount).Select(c => s.Cells(r, c).Text)), t => t.Contains("["));
        }

        [Fact]
        public void SumRowThatNeedsAPageOfItsOwnShowsNoTemplateRow()
        {
            // 64 rows fill two pages, and the sum row does not fit under the 32nd: page 3 holds the sum alone
            xReport rpt = OpenReport(Template(), rows: 64);
            Assert.Equal(3, rpt.MainRpt.PageCount);
            var s = DrawPage(rpt.MainRpt, 2);
            Assert.Equal("员工64", s.Cells(34, 3).Text);

            s = DrawPage(rpt.MainRpt, 3);
            Assert.Equal("1505", s.Cells(4, 5).Text);
            Assert.Equal("第3页 共3页", s.Cells(5, 1).Text);
            Assert.DoesNotContain(Shown(s), t => t.Contains("["));
        }

        [Fact]
        public void MainRecordWithChildRowsIsFilledWithoutAPageHandler()
        {
            xReport rpt = OpenReport(Template(x => x.Replace("<mySet:ReportLb>1", "<mySet:ReportLb>2").Replace("出勤天数表", "[xm]出勤表")
                                                   .Replace("[行号]", "[1.行号]").Replace("[gh]", "[1.Day]")));
            DataTable days = new DataTable("days");
            days.Columns.Add("Day");
            foreach (string d in new[] { "1日", "2日", "3日" })
                days.Rows.Add(d);
            // The engine used by itself, without the BeforePrintPage handler that xReport adds
            var p = new PrintXls(rpt.MainRpt.oSheet)
            {
                Dview = rpt.Dview, DataLb = rpt.DataLb, FieldNames = rpt.MainRpt.FieldNames, ReplaceTextDict = rpt.ReplaceTextDict,
                SumFieldValues = rpt.SumFieldValues, ChildTbls = new List<DataTable> { days }
            };
            p.SetPages();
            Assert.Equal(Rows, p.PageCount);

            var s = DrawPage(p, 2);
            Assert.Equal("员工2出勤表", s.Cells(1, 1).Text);
            Assert.Equal(new[] { "1", "1日", "员工2" }, Enumerable.Range(1, 3).Select(c => s.Cells(3, c).Text));
            Assert.Equal(new[] { "3", "3日", "员工2" }, Enumerable.Range(1, 3).Select(c => s.Cells(5, c).Text));
        }

        [Fact]
        public void TemplateWhoseSheetWasRenamedAsksForTheSheetAgain()
        {
            string xml = Template(x => x.Replace("<Worksheet ss:Name=\"出勤表\">", "<Worksheet ss:Name=\"三月\">"));
            xReport rpt = null;
            var seen = TestEnv.Modal(() => rpt = OpenReport(xml), f => f.Controls.OfType<Button>().Single().PerformClick());
            Assert.Equal(new[] { "选择表" }, seen);
            Assert.Equal(3, rpt.MainRpt.PageCount);         // the stored report settings still hold
            Assert.Contains("<mySet:reportSheetName>三月</mySet:reportSheetName>", File.ReadAllText(xml));
        }

        [Fact]
        public void TemplateWithoutWorksheetOptionsOpensAndSavesItsPageSetup()
        {
            string xml = Template(x => Regex.Replace(x, "<WorksheetOptions.*</WorksheetOptions>", "", RegexOptions.Singleline));
            xReport rpt = OpenReport(xml);
            rpt.MainRpt.oSheet.SavePrintSet();
            Assert.Contains("<PageMargins", File.ReadAllText(xml));
            Assert.Equal(rpt.MainRpt.PageCount, OpenReport(xml).MainRpt.PageCount);
        }

        [Fact]
        public void TemplateWithoutSettingsThatCannotBeWrittenOpensWithDefaults()
        {
            string xml = Template(x => Regex.Replace(x, "<mySet:ReportSet>.*</mySet:Split>", "", RegexOptions.Singleline));
            xReport rpt = null;
            List<string> seen;
            using (new FileStream(xml, FileMode.Open, FileAccess.Read, FileShare.Read))     // another program holds the file
                seen = TestEnv.Modal(() => rpt = OpenReport(xml), f => f.Close());
            Assert.Equal(2, seen.Count);                    // the report and split defaults could not be written
            Assert.Equal(Rows, rpt.MainRpt.PageCount);      // one record a page by default
        }

        [Fact]
        public void CellStylesFollowTheirOwnRowAndKeepMinutes()
        {
            string xml = Template(x => x
                .Replace("</Styles>", "<Style ss:ID=\"band\"><Interior ss:Color=\"#FFFF00\" ss:Pattern=\"Solid\"/></Style>"
                    + "<Style ss:ID=\"time\"><NumberFormat ss:Format=\"h:mm;@\"/></Style>"
                    + "<Style ss:ID=\"stamp\"><NumberFormat ss:Format=\"yyyy-mm-dd hh:mm\"/></Style>"
                    + "<Style ss:ID=\"date\"><NumberFormat ss:Format=\"yyyy&quot;年&quot;m&quot;月&quot;d&quot;日&quot;\"/></Style></Styles>")
                .Replace("<Row ss:Height=\"18\">\n    <Cell ss:StyleID=\"cell\">", "<Row ss:Height=\"18\" ss:StyleID=\"band\">\n    <Cell ss:StyleID=\"cell\">")
                .Replace("ss:StyleID=\"page\"", "ss:StyleID=\"cell\"")
                .Replace("\"head\"><Data ss:Type=\"String\">工号", "\"time\"><Data ss:Type=\"String\">工号")
                .Replace("\"head\"><Data ss:Type=\"String\">姓名", "\"stamp\"><Data ss:Type=\"String\">姓名")
                .Replace("\"head\"><Data ss:Type=\"String\">部门", "\"date\"><Data ss:Type=\"String\">部门"));
            var t = new xlsPrint.SheetClass { LoadXlsToPrint = false };        // as the grid layouts open it
            Assert.True(t.OpenXml(xml));

            // the data row has a yellow row style; the page row's cell shares the data cells' style but not their row
            Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), t.Cells(3, 1).Style.BackColor.ToArgb());
            Assert.Equal(Color.Empty, t.Cells(5, 1).Style.BackColor);

            var at = new DateTime(2024, 3, 1, 8, 45, 0);
            Assert.Equal(new[] { "8:45", "2024-03-01 08:45", "2024年3月1日" }, Enumerable.Range(2, 3).Select(c => at.ToString(t.Cells(2, c).Style.NumberFormat)));
        }

        [Fact]
        public void PrintDialogPageRangePrintsThosePagesToPdf()
        {
            xReport rpt = OpenReport(Template());
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // A second print of the same report gives the same pages.
            for (int run = 0; run < 2; run++)
            {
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
}
