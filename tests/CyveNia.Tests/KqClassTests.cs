/*
 * Tests KqClass's day keys, its no-work-time text check and its overlap-minute count, then drives
 * real screens against the database that TestEnv.Start prepares. In
 * ScheduleSavedOnScreenIsFoundByTheImportKey, a schedule is written through PaiBanFrm and read
 * back with GetPaiBanBanCi under GetKqbhDateKey keys built from GetRq, which ties the schedule
 * screen to the import. The last test opens screens from MainFrm's menus and gathers any
 * Application.ThreadException, so a screen that fails while loading fails the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GlControl;
using Xunit;

namespace CyveNia.Tests
{
    /// <summary> KqClass rules the import, ledger and schedule rest on, and the screens that use them. </summary>
    public class KqClassTests
    {
        /// <summary> The ledger saves GetRq(end) - GetRq(start) + 1 as the leave length; punches carry a time of day. </summary>
        [Theory]
        [InlineData("2025-01-31 23:59", "2025-02-01 00:01", 2)]
        [InlineData("2024-12-30 08:00", "2025-01-02 17:00", 4)]
        [InlineData("2024-02-28 12:00", "2024-03-01 00:00", 3)]
        [InlineData("2024-03-30 00:00", "2024-04-02 23:59", 4)]
        public void DayKeyCountsDaysAcrossMonthAndYearEndsAndBack(string start, string end, int days)
        {
            DateTime s = DateTime.Parse(start), e = DateTime.Parse(end);
            // Inclusive count, e.g. 2024-02-28 12:00 to 2024-03-01 00:00 spans a leap day, so the
            // keys differ by 2 and the length is 3.
            Assert.Equal(days, KqClass.GetRq(e) - KqClass.GetRq(s) + 1);
            // The round trip returns midnight of the day, so the time of day is dropped.
            Assert.Equal(s.Date, KqClass.GetDateTimeFromRq(KqClass.GetRq(s)));
            Assert.Equal(e.Date, KqClass.GetDateTimeFromRq(KqClass.GetRq(e)));
            Assert.Equal(KqClass.GetRq(e.Date), KqClass.GetRq(e));
            // No assertion: this only fails if converting key 0 throws.
            KqClass.GetDateTimeFromRq(0);
        }

        /// <summary>
        /// Empty, null, blank, a full-width comma, a trailing comma and padding are accepted;
        /// one-digit hours, a start after its end, hour 25, minute 60, a semicolon and non-time
        /// text are rejected.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("", true)]
        [InlineData("  ", true)]
        [InlineData("06:00-08:30", true)]
        [InlineData("06:00-08:30,12:00-13:59", true)]
        [InlineData("06:00-08:30，12:00-13:59", true)]
        [InlineData("06:00-08:30,", true)]
        [InlineData(" 06:00-08:30 , 12:00-13:59 ", true)]
        [InlineData("6:00-8:30", false)]
        [InlineData("08:30-06:00", false)]
        [InlineData("25:00-26:00", false)]
        [InlineData("06:00-08:60", false)]
        [InlineData("06:00-08:30;12:00-13:00", false)]
        [InlineData("06:00-08:30,午休", false)]
        public void NoWorkTimeTextIsChecked(string text, bool ok)
        {
            Assert.Equal(ok, KqClass.CheckNoWorkintTime(text));
        }

        /// <summary> Times on the MinuteValue scale (h*60+m+1), as KqRecordClass and BanCiSetFrm pass them. </summary>
        [Theory]
        [InlineData("06:00-08:30,12:00-13:00", "07:00", "17:00", 150)]
        [InlineData("06:00-08:30，12:00-13:00", "07:00", "17:00", 150)]
        [InlineData("06:00-08:30,12:00-13:00", "22:00", "07:00", 60)]
        [InlineData("23:00-23:59,00:00-01:00", "22:00", "02:00", 119)]
        [InlineData("12:00-13:59", "08:00", "17:00", 119)]
        [InlineData("12:00-13:00", "13:00", "17:00", 0)]
        [InlineData("", "08:00", "17:00", 0)]
        public void NoWorkMinutesInAWorkSpan(string noWork, string from, string to, int minutes)
        {
            // Only 2000-01-01 is used so the values differ by time of day alone.
            var lst = KqClass.GetNoWorkingTimeLst(noWork);
            int start = HourMinuteStruct.GetDateTimeValue(DateTime.Parse("2000-01-01 " + from));
            int end = HourMinuteStruct.GetDateTimeValue(DateTime.Parse("2000-01-01 " + to));
            // 07:00-17:00 overlaps 06:00-08:30 for 90 and 12:00-13:00 for 60, giving 150. The
            // 22:00-07:00 span meets only 06:00-07:00, giving 60. A break that only touches the
            // span's start, as at 13:00, counts 0.
            Assert.Equal(minutes, KqClass.GetNoWorkMinute(lst, start, end));
        }

        /// <summary>
        /// A schedule saved by the schedule screen is found by the import's key: GetKqbhDateKey(kqBh, GetRq(punch)),
        /// with unscheduled days present as 0.
        /// </summary>
        [Fact]
        public void ScheduleSavedOnScreenIsFoundByTheImportKey()
        {
            TestEnv.Start();
            // The assertion expects null from a successful insert; kqBh P01 is the key part
            // checked below.
            Assert.Null(DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,zaiZhi) Values (1,'赵六',1,'P01',1)"));
            var f = new PaiBanFrm();
            f.Show();
            Application.DoEvents();
            TestEnv.Field<ToolStripComboBox>(f, "YearToolStripComboBox").SelectedItem = "2024";
            TestEnv.Field<ToolStripComboBox>(f, "MonthToolStripComboBox").SelectedItem = "12";
            // Appending adds a row per worker, so the single worker gives exactly one row.
            TestEnv.Field<ToolStripButton>(f, "AppenToolStripButton").PerformClick();
            var grid = TestEnv.Field<exGrid>(f, "exGrid1");
            Assert.Equal(1, grid.RowCount);
            // Only day 2 and day 31 get the shift, leaving day 3 unscheduled for the check below.
            grid.ClearSelection();
            grid["day2", 0].Selected = true;
            grid["day31", 0].Selected = true;
            TestEnv.Field<ToolStripComboBox>(f, "BanCi_ToolStripComboBox").ComboBox.SelectedValue = (short)1;
            TestEnv.Field<ToolStripButton>(f, "WriteSelectCells_ToolStripButton").PerformClick();
            // Save and close run inside Modal so any prompt or error is seen; an empty list means
            // none appeared.
            Assert.Empty(TestEnv.Modal(() => { TestEnv.Field<ToolStripButton>(f, "SaveToolStripButton").PerformClick(); f.Close(); }, d => d.Close()));

            Dictionary<string, int> dict = KqClass.GetPaiBanBanCi(2024, 12, 11);
            // One entry per December day for the single worker: 31 keys, scheduled or not.
            Assert.Equal(31, dict.Count);
            // 07:55 and 23:59 on the same dates give the same key, since GetRq drops the time of
            // day.
            Assert.Equal(1, dict[KqClass.GetKqbhDateKey("P01", KqClass.GetRq(new DateTime(2024, 12, 2, 7, 55, 0)))]);
            Assert.Equal(1, dict[KqClass.GetKqbhDateKey("P01", KqClass.GetRq(new DateTime(2024, 12, 31, 23, 59, 0)))]);
            Assert.Equal(0, dict[KqClass.GetKqbhDateKey("P01", KqClass.GetRq(new DateTime(2024, 12, 3)))]);
            // Nothing is saved for January 2025, so no keys are made at all.
            Assert.Equal(0, KqClass.GetPaiBanBanCi(2025, 1, 1).Count);
        }

        /// <summary> The roster, schedule, monthly, multi-month and history screens open from the main window on a fresh database. </summary>
        [Fact]
        public void MainWindowOpensTheAttendanceScreensOnAFreshDatabase()
        {
            TestEnv.Start();
            var errors = new List<Exception>();
            // Exceptions raised on the UI thread go to this handler rather than ending the test,
            // so they are collected and asserted at the end.
            ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += onError;
            try
            {
                using (var main = new MainFrm())
                {
                    main.Show();
                    Application.DoEvents();
                    // ToDictionary throws if two drop-down items share a text, so menu texts must
                    // stay unique.
                    var items = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                        .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).ToDictionary(i => i.Text);
                    foreach (string modal in new[] { "人员花名册", "考勤排班" })
                    {
                        // These two open as dialogs: the handler lets them load, then closes them,
                        // and only that title may appear.
                        var seen = TestEnv.Modal(() => items[modal].PerformClick(), dlg => { Application.DoEvents(); dlg.Close(); });
                        Assert.Equal(new[] { modal }, seen);
                    }
                    foreach (string screen in new[] { "月度考勤表", "多月考勤汇总", "个人考勤历史" })
                    {
                        items[screen].PerformClick();
                        Application.DoEvents();
                        // Single requires exactly one open form with that caption, so a screen
                        // opened twice or not at all fails.
                        Form f = Application.OpenForms.Cast<Form>().Single(o => o.Text == screen);
                        f.Close();
                        Application.DoEvents();
                    }
                    main.Close();
                }
            }
            finally
            {
                // Unhooked in finally so later tests do not add to this list.
                Application.ThreadException -= onError;
            }
            Assert.Empty(errors);
        }
    }
}
