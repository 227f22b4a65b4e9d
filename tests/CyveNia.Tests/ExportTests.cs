/*
 * Drives the Excel exports of three screens and reads the written .xls files back with NPOI to
 * check headers and cells. Export passes the click to TestEnv.Modal: the save dialog gets the file
 * name and is accepted, and every other dialog is closed. The returned captions show which dialogs
 * appeared and in what order. The name is given without an extension while the file is read with
 * ".xls" appended, so the export adds the extension. TestEnv.Start's return value is the folder
 * the files are written into.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace CyveNia.Tests
{
    public class ExportTests
    {
        static void Sql(string sql)
        {
            // A null result is required, so a failing setup statement stops the test here.
            Assert.Null(DbHelp.ExecuteNonQuery(sql, kqInit.conn));
        }

        /// <summary>
        /// Runs an export: the save dialog (on Mono a form holding an editable file-name box) gets
        /// the file name and is accepted; the message that follows is closed. Returns the captions.
        /// </summary>
        static List<string> Export(Action click, string file)
        {
            return TestEnv.Modal(click, f =>
            {
                // The save dialog is recognised by an editable DropDown combo box anywhere in its
                // control tree. A dialog without one, such as the message that follows, is simply
                // closed.
                var name = FindAll(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name == null)
                {
                    f.Close();
                    return;
                }
                name.Text = file;
                // Clicking the dialog's accept button confirms the typed name.
                f.AcceptButton.PerformClick();
            });
        }

        static IEnumerable<Control> FindAll(Control c)
        {
            // Walks the tree depth first, yielding each child before its descendants; the starting
            // control itself is not included.
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(FindAll(k)));
        }

        static ISheet ReadSheet(string file)
        {
            // HSSFWorkbook reads the whole stream in its constructor, so the returned sheet stays
            // usable after the stream is closed.
            using (var fs = File.OpenRead(file))
                return new HSSFWorkbook(fs).GetSheet("sheet1");
        }

        [Fact]
        public void MonthlySheetExportWritesHeadersAndRowsWithDayTypesAsShown()
        {
            string dir = TestEnv.Start();
            using (var f = new MonKqFrm())
            {
                // Nothing saved yet: the export only says so.
                f.Show();
                Application.DoEvents();
                // With no saved month, the only dialog is the "提示" message, so the name "x" is
                // never used.
                Assert.Equal(new[] { "提示" }, Export(TestEnv.Field<ToolStripButton>(f, "ExportData_ToolStripButton").PerformClick, "x"));
                f.Close();
            }
            Sql("Insert Into workers (id,xm,dwId,kqBh,banCi) Values (1,'张三',1,'A001',1)");
            // February 2024 for worker 1: two days attended and day codes 1, 2 and 9 for days 1 to
            // 3.
            Sql("Insert Into MonKq (id,workerId,theYear,theMon,cqDays,dayLb1,dayLb2,dayLb3) Values (1,1,2024,2,2,1,2,9)");
            string file = Path.Combine(dir, "月度考勤");
            using (var f = new MonKqFrm())
            {
                f.Show();
                Application.DoEvents();
                var seen = Export(TestEnv.Field<ToolStripButton>(f, "ExportData_ToolStripButton").PerformClick, file);
                Assert.Equal(new[] { "Save As", "提示" }, seen);
                f.Close();
            }

            ISheet sheet = ReadSheet(file + ".xls");
            IRow head = sheet.GetRow(0), row = sheet.GetRow(1);
            Assert.Equal(new[] { "部门", "员工编号", "姓名", "出勤天数" }, Enumerable.Range(0, 4).Select(c => head.GetCell(c).StringCellValue));
            // LastCellNum is one past the last cell index. Four fixed columns plus 29 day columns
            // for leap-year February give 33.
            Assert.Equal(4 + 29, head.LastCellNum);
            // February 1, 2024 was a Thursday, so the first day header is "1" followed by
            // WeekDict's text for Thursday.
            Assert.Equal("1" + kqInit.WeekDict[DayOfWeek.Thursday], head.GetCell(4).StringCellValue);
            // Department 1 is written as its name "办公室", not as its id.
            Assert.Equal(new[] { "办公室", "A001", "张三" }, Enumerable.Range(0, 3).Select(c => row.GetCell(c).StringCellValue));
            Assert.Equal(2, row.GetCell(3).NumericCellValue);
            // Codes 1, 2 and 9 are written as the texts "√", "迟" and "法", as the screen shows
            // them.
            Assert.Equal(new[] { "√", "迟", "法" }, Enumerable.Range(4, 3).Select(c => row.GetCell(c).StringCellValue));
            // Row 0 is the header and row 1 the single worker, so nothing follows.
            Assert.Equal(1, sheet.LastRowNum);
        }

        [Fact]
        public void LeaveLedgerExportFromTheGridMenuWritesCombosAndDatesAsShown()
        {
            string dir = TestEnv.Start();
            Sql("Insert Into workers (id,xm,dwId,kqBh,banCi) Values (1,'张三',1,'A001',1)");
            Sql("Insert Into HolidayLedger (id,workerId,XiuJiaLb,StartDate,EndDate,days,memo) Values (1,1,6,'2024-03-04 00:00:00','2024-03-06 00:00:00',3,'回家')");
            string file = Path.Combine(dir, "休假台账");
            using (var f = new frmHolidayLedger())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<GlControl.exGrid>(f, "exGrid1");
                // This export starts from the grid's context-menu item rather than a tool strip
                // button.
                var seen = Export(TestEnv.Field<ToolStripMenuItem>(grid, "ExportDataToolStripMenuItem").PerformClick, file);
                Assert.Equal(new[] { "Save As", "提示" }, seen);
                f.Close();
            }

            ISheet sheet = ReadSheet(file + ".xls");
            IRow head = sheet.GetRow(0), row = sheet.GetRow(1);
            Assert.Equal(new[] { "姓名", "部门", "考勤工号", "休假类别", "开始日期", "结束日期", "天数", "备注" }, Enumerable.Range(0, 8).Select(c => head.GetCell(c).StringCellValue));
            // The layout's date columns are text columns to the export, so they keep the grid's yyyy-MM-dd.
            Assert.Equal(new[] { "张三", "办公室", "A001", "事假", "2024-03-04", "2024-03-06" }, Enumerable.Range(0, 6).Select(c => row.GetCell(c).StringCellValue));
            // The days column is written as a number, unlike the date columns.
            Assert.Equal(3, row.GetCell(6).NumericCellValue);
            Assert.Equal("回家", row.GetCell(7).StringCellValue);
        }

        [Fact]
        public void FestivalNameWithoutADateExportsItsMonthAndDayEmpty()
        {
            string dir = TestEnv.Start();
            string file = Path.Combine(dir, "常用节日");
            int r;
            using (var f = new frmHdNames())
            {
                f.Show();
                Application.DoEvents();
                // The new row is the last one, so r - 1 is its grid index. The header occupies
                // sheet row 0, so grid row r - 1 lands on sheet row r.
                f.AddNewToolStripButton.PerformClick();
                r = f.DataLst.Count;
                // Only the name is set; the month and day are left empty.
                f.exGrid1[0, r - 1].Value = "公司日";
                var seen = Export(TestEnv.Field<ToolStripMenuItem>(f.exGrid1, "ExportDataToolStripMenuItem").PerformClick, file);
                Assert.Equal(new[] { "Save As", "提示" }, seen);
                f.Close();
            }

            IRow row = ReadSheet(file + ".xls").GetRow(r);
            Assert.Equal("公司日", row.GetCell(0).StringCellValue);
            // An empty month or day produces no cell at all, not a blank or zero cell.
            Assert.Null(row.GetCell(1));
            Assert.Null(row.GetCell(2));
            // The fourth column is written as a boolean, and the new row's value is false.
            Assert.False(row.GetCell(3).BooleanCellValue);
        }
    }
}
