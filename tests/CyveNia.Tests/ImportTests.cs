/*
 * Builds time-clock spreadsheets, imports them through KqImport.ImportFile and checks the per-day
 * rows in the returned mainTb. Those rows are then passed through kqResultFrm into Mon_ResultFrm,
 * the month is saved, and the saved MonKq rows are read in the database and in MonKqFrm. Setup
 * covers shifts in kqBanCi, kqPaiBan schedules that replace a worker's shift, holidays saved
 * through xmlData, and leave in HolidayLedger. Day rows are found by worker number bh and the rq
 * key that KqClass.GetRq gives for a date. A file without punch columns or punch rows must produce
 * one "提示" and a null result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace CyveNia.Tests
{
    public class ImportTests
    {
        /// <summary> Writes a one-sheet .xls of text cells, as the time clock exports it. </summary>
        private static string Book(string path, string sheet, params string[][] rows)
        {
            // Every cell is written as a string, dates and times included, so the import has to
            // parse text.
            var book = new HSSFWorkbook();
            ISheet s = book.CreateSheet(sheet);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = s.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (var fs = new FileStream(path, FileMode.Create))
                book.Write(fs);
            return path;
        }

        private static int Int(object v)
        {
            // Maps DBNull to 0, so a blank count compares equal to zero.
            return v == DBNull.Value ? 0 : Convert.ToInt32(v);
        }

        [Fact]
        public void ImportedPunchesGiveDailyRowsAndSavedMonthlyAttendance()
        {
            string dir = TestEnv.Start();
            DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (1,'张三',1,'001',0,1)");
            DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (2,'李四',1,'002',0,1)");
            // 李四 works 晚班 09:00-18:00 all June by the schedule; otherwise the department's 正常班 08:00-17:00.
            DataClass.ExecuteNonQuery("Insert Into kqBanCi (id,banCiName,StartTimeA,EndTimeA,BreakMinutesA,BreakMinutesB,WorkingHours,ZaoTuiOverTimeA,ChiDaoOverTimeA,ZaoTuiOverTimeB,ChiDaoOverTimeB,NoWorkingTime,JiaBanOverTime,LeastMinute,WeekEndYn) Values (2,'晚班','1899-12-30 09:00:00','1899-12-30 18:00:00',60,0,480,5,5,5,5,'',30,120,1)");
            // Builds the column list day1 to day30 and 30 values of "2", putting 李四 on shift 2 for
            // every day of June 2024.
            DataClass.ExecuteNonQuery("Insert Into kqPaiBan (id,workerId,dwId,theYear,theMon," + string.Join(",", Enumerable.Range(1, 30).Select(d => "day" + d)) + ") Values (1,2,1,2024,6," + string.Join(",", Enumerable.Repeat("2", 30)) + ")");
            // June 8 to 10 is the holiday span, with June 10 alone as the legal day.
            xmlData.MainXml.SaveHolidayData(2024, new List<xmlData.HolidayData> { new xmlData.HolidayData { Name = "端午节",
                HolidayStartDate = new DateTime(2024, 6, 8), HolidayEndDate = new DateTime(2024, 6, 10), LegalStartDate = new DateTime(2024, 6, 10), LegalEndDate = new DateTime(2024, 6, 10) } });
            // 张三's leave starts in May and goes on into June.
            DataClass.ExecuteNonQuery("Insert Into HolidayLedger (id,workerId,XiuJiaLb,StartDate,EndDate,days) Values (1,1,6,'2024-05-31 00:00:00','2024-06-05 00:00:00',6)");
            // 李四's leave on June 5 is of an item deleted since (code 99): the totals leave it out.
            DataClass.ExecuteNonQuery("Insert Into HolidayLedger (id,workerId,XiuJiaLb,StartDate,EndDate,days) Values (2,2,99,'2024-06-05 00:00:00','2024-06-05 00:00:00',1)");
            // The first row holds the headers. Each punch row holds one worker and date, with that
            // day's times separated by spaces.
            string file = Book(Path.Combine(dir, "考勤.xls"), "考勤汇总",
                new[] { "工号", "姓名", "部门", "日期", "时间" },
                new[] { "001", "张三", "办公室", "2024-05-30", "08:12 17:01" },
                new[] { "001", "张三", "办公室", "2024-05-31", "07:58" },
                new[] { "001", "张三", "办公室", "2024-06-03", "07:55 17:05" },
                new[] { "002", "李四", "车间", "2024-05-31", "07:50 17:10" },
                new[] { "002", "李四", "车间", "2024-06-03", "09:02 18:00" });

            KqRecordClass krc = KqImport.ImportFile(file);
            // Single throws unless exactly one day row matches, so a duplicated or missing day
            // fails the test.
            Func<string, int, int, DataRow> day = (bh, m, d) => krc.mainTb.Rows.Cast<DataRow>().Single(r => (string)r["bh"] == bh && (int)r["rq"] == KqClass.GetRq(new DateTime(2024, m, d)));
            // The five punch rows become five day rows.
            Assert.Equal(5, krc.mainTb.Rows.Count);
            DataRow late = day("001", 5, 30), noOut = day("001", 5, 31), paiBan = day("002", 6, 3);
            // 08:12 against the 08:00 start gives 12 minutes late and code 2. 08:12 to 17:01 is
            // 529 minutes, and 469 is that less 60.
            Assert.Equal((short)2, late["kqlb"]);
            Assert.Equal(12, late["chiDaoMinute"]);
            Assert.Equal(469, late["TotalMinute"]);
            // A single 07:58 punch leaves the sign-out missing and the day without a code.
            Assert.Equal("签退", noOut["KqLou"]);
            Assert.Equal(DBNull.Value, noOut["kqlb"]);
            // Under the June schedule's 09:00 start, 09:02 is within the 5-minute allowance, so
            // the day is normal and no late minutes are set. 09:02 to 18:00 is 538 minutes; less
            // the 60-minute break that gives 478.
            Assert.Equal((short)1, paiBan["kqlb"]);
            Assert.Equal(DBNull.Value, paiBan["chiDaoMinute"]);
            Assert.Equal(478, paiBan["TotalMinute"]);
            // May has no schedule row for 李四, so 07:50 to 17:10 is judged against the department
            // shift and counts as normal.
            Assert.Equal((short)1, day("002", 5, 31)["kqlb"]);

            var kr = new kqResultFrm { tbl = krc.mainTb, bhDateBanciDict = krc.bhDateBanciDict };
            kr.Show();
            Application.DoEvents();
            Assert.Equal(5, TestEnv.Field<GlControl.exGrid>(kr, "exGrid1").RowCount);
            object juneNormal = null;
            // The try/finally closes every dialog even when a lookup inside throws, so the modal
            // loop cannot hang the test.
            var seen = TestEnv.Modal(() => TestEnv.Field<ToolStripButton>(kr, "MakeMonKq_toolStripButton").PerformClick(), f =>
            {
                try
                {
                    if (f is Mon_ResultFrm)
                    {
                        // One department, then June, then all departments: the totals view counts 车间's June too.
                        var dw = TestEnv.Field<ToolStripComboBox>(f, "Dw_toolStripComboBox");
                        // The department is chosen first, then the second month, then index 0
                        // again, so the totals view must still include 车间's June rows.
                        dw.SelectedItem = "办公室";
                        TestEnv.Field<ToolStripComboBox>(f, "NyComboBox").SelectedIndex = 1;
                        dw.SelectedIndex = 0;
                        TestEnv.Field<ToolStripComboBox>(f, "Show_comboBox").SelectedIndex = 2;
                        // For 002 in June only the 3rd has punches, so the normal-day count kq1 is
                        // 1.
                        juneNormal = TestEnv.Field<DataTable>(f, "MonKq_tb").Rows.Cast<DataRow>().Single(r => (string)r["bh"] == "002" && (int)r["theMon"] == 6)["kq1"];
                        TestEnv.Field<ToolStripButton>(f, "SaveData_toolStripButton").PerformClick();
                    }
                }
                finally { f.Close(); }
            });
            kr.Close();
            // Mon_ResultFrm is the only dialog that appears.
            Assert.Equal(new[] { "月度考勤表" }, seen);
            Assert.Equal(1, Int(juneNormal));

            DataRow may = DbHelp.FillTable("Select m.* From MonKq As m Inner Join workers As w On m.workerId=w.id Where w.kqBh='001' And m.theMon=5").Rows[0];
            // May 30's late arrival is saved as code 2, and ChiDaoCiShu counts it once.
            Assert.Equal(2, Int(may["dayLb30"]));
            Assert.Equal(5, Int(may["dayLb4"]));    // Saturday
            Assert.Equal(1, Int(may["ChiDaoCiShu"]));
            using (var mk = new MonKqFrm())
            {
                mk.Show();
                Application.DoEvents();
                var ny = TestEnv.Field<ToolStripComboBox>(mk, "NyComboBox");
                // Both imported months were saved, so each appears as a year-month entry.
                Assert.Equal(new[] { "202405", "202406" }, ny.Items.Cast<string>());
                ny.SelectedIndex = 1;
                Application.DoEvents();
                // Choosing June shows both workers.
                Assert.Equal(2, TestEnv.Field<GlControl.exGrid>(mk, "exGrid1").RowCount);
                DataRow june = TestEnv.Field<DataTable>(mk, "MonKq_tb").Rows.Cast<DataRow>().Single(r => (string)r["bh"] == "002");
                // June 3's normal day keeps the 478 minutes computed at import.
                Assert.Equal(1, Int(june["dayLb3"]));
                Assert.Equal(478, Int(june["dayTimes3"]));
                Assert.Equal(5, Int(june["dayLb8"]));   // Saturday in the holiday
                Assert.Equal(9, Int(june["dayLb10"]));  // legal holiday, a Monday
                // June 4 is a scheduled workday with no punches.
                Assert.Equal(0, Int(june["dayLb4"]));   // scheduled workday without punches
                // 张三's leave from May 31 to June 5 carries its code 6 into June 4.
                Assert.Equal(6, Int(TestEnv.Field<DataTable>(mk, "MonKq_tb").Rows.Cast<DataRow>().Single(r => (string)r["bh"] == "001")["dayLb4"]));
                mk.Close();
            }
        }

        /// <summary> Punches across the new year, on an overnight shift and on a two-period shift with a short break. </summary>
        [Fact]
        public void PunchesAcrossTheYearEndOvernightAndAfterAShortBreak()
        {
            string dir = TestEnv.Start();
            DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (1,'张三',1,'001',0,1)");
            // Shift 3 is the overnight 夜班, and shift 4 is the two-period 短休班.
            DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (2,'李四',1,'002',3,1)");
            DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (3,'王五',1,'003',4,1)");
            string cols = "Insert Into kqBanCi (id,banCiName,StartTimeA,EndTimeA,StartTimeB,EndTimeB,BreakMinutesA,BreakMinutesB,WorkingHours,ZaoTuiOverTimeA,ChiDaoOverTimeA,ZaoTuiOverTimeB,ChiDaoOverTimeB,NoWorkingTime,JiaBanOverTime,LeastMinute,WeekEndYn) Values ";
            DataClass.ExecuteNonQuery(cols + "(2,'晚班','1899-12-30 09:00:00','1899-12-30 18:00:00',null,null,60,0,480,5,5,5,5,'',30,120,1)");
            // The end time is earlier than the start, so the shift runs from 20:00 to 06:00 the
            // next morning; 600 minutes are counted as work.
            DataClass.ExecuteNonQuery(cols + "(3,'夜班','1899-12-30 20:00:00','1899-12-30 06:00:00',null,null,0,0,600,5,5,5,5,'',30,120,1)");
            // Period A from 08:00 to 12:00 and period B from 12:15 to 17:00 give 240 + 225 = 465
            // working minutes around a 15-minute gap.
            DataClass.ExecuteNonQuery(cols + "(4,'短休班','1899-12-30 08:00:00','1899-12-30 12:00:00','1899-12-30 12:15:00','1899-12-30 17:00:00',0,0,465,5,5,5,5,'',30,120,1)");
            // 张三 works 晚班 09:00-18:00 by the schedule of December and of January.
            for (int m = 0; m < 2; m++)
                DataClass.ExecuteNonQuery("Insert Into kqPaiBan (id,workerId,dwId,theYear,theMon," + string.Join(",", Enumerable.Range(1, 31).Select(d => "day" + d)) + ") Values (" + (m + 1) + ",1,1," + (m == 0 ? "2024,12," : "2025,1,") + string.Join(",", Enumerable.Repeat("2", 31)) + ")");
            xmlData.MainXml.SaveHolidayData(2025, new List<xmlData.HolidayData> { new xmlData.HolidayData { Name = "元旦",
                HolidayStartDate = new DateTime(2025, 1, 1), HolidayEndDate = new DateTime(2025, 1, 1), LegalStartDate = new DateTime(2025, 1, 1), LegalEndDate = new DateTime(2025, 1, 1) } });
            string file = Book(Path.Combine(dir, "考勤.xls"), "考勤汇总",
                new[] { "工号", "姓名", "部门", "日期", "时间" },
                new[] { "001", "张三", "办公室", "2024-12-31", "09:01 18:02" },
                new[] { "001", "张三", "办公室", "2025-01-01", "09:03 18:01" },
                new[] { "002", "李四", "办公室", "2024-12-30", "19:55 20:03" },
                new[] { "002", "李四", "办公室", "2024-12-31", "06:02" },
                new[] { "003", "王五", "办公室", "2024-12-30", "12:06 12:09" });

            KqRecordClass krc = KqImport.ImportFile(file);
            Func<string, DataRow[]> rows = bh => krc.mainTb.Rows.Cast<DataRow>().Where(r => (string)r["bh"] == bh).ToArray();
            DataRow newYear = rows("001").Single(r => (int)r["rq"] == KqClass.GetRq(new DateTime(2025, 1, 1)));
            // 09:03 is within the 5-minute allowance of the scheduled 09:00 start, so New Year's
            // Day is coded normal.
            Assert.Equal((short)1, newYear["kqlb"]);
            // The overnight punches give a single row. 19:55 on December 30 to 06:02 on December
            // 31 is 607 minutes, with no break on this shift.
            Assert.Equal(607, Assert.Single(rows("002"))["TotalMinute"]);
            // Both of 王五's punches fall in the 15-minute gap between periods; the check is on the
            // period B in-time field.
            Assert.Equal(727, Assert.Single(rows("003"))["InDateB"]);

            using (var kr = new kqResultFrm { tbl = krc.mainTb, bhDateBanciDict = krc.bhDateBanciDict })
            {
                kr.Show();
                Application.DoEvents();
                // The memo is checked only after the form has been shown: worked on the legal 元旦,
                // the day reads as legal-holiday overtime.
                Assert.StartsWith("元旦-法定节假日加班", newYear["memo"].ToString());
                kr.Close();
            }
            // Clone copies the schema without rows, so the grid must still lay out its 17 columns
            // with zero rows.
            using (var kr = new kqResultFrm { tbl = krc.mainTb.Clone(), bhDateBanciDict = krc.bhDateBanciDict })
            {
                kr.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<GlControl.exGrid>(kr, "exGrid1");
                Assert.Equal(17, grid.ColumnCount);
                Assert.Equal(0, grid.RowCount);
                kr.Close();
            }
        }

        [Fact]
        public void FileWithoutPunchesIsReportedAndImportsNothing()
        {
            string dir = TestEnv.Start();
            // The first file lacks the date and time columns; the second has only the header row.
            string noCols = Book(Path.Combine(dir, "a.xls"), "考勤记录", new[] { "部门", "姓名", "工号" }, new[] { "办公室", "张三", "001" });
            string noRows = Book(Path.Combine(dir, "b.xls"), "考勤汇总", new[] { "工号", "姓名", "部门", "日期", "时间" });
            foreach (string file in new[] { noCols, noRows })
            {
                // krc starts non-null, so the null check proves ImportFile returned null instead
                // of leaving the variable unchanged.
                KqRecordClass krc = new KqRecordClass();
                var seen = TestEnv.Modal(() => krc = KqImport.ImportFile(file), f => f.Close());
                Assert.Null(krc);
                Assert.Equal(new[] { "提示" }, seen);
            }
        }
    }
}
