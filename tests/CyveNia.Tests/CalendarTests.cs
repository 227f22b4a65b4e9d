/*
 * These tests drive the work calendar window headlessly through TestEnv, which must be started at
 * the top of each test. They reach private controls by field name and run dialogs through
 * TestEnv.Modal, whose returned sequence gives the dialogs that appeared, in order. The calendar
 * grid is addressed as [day − 1, month − 1], so grid[0, 9] is 1 October and grid[28, 8] is 29
 * September. Each test checks the cell tooltips, colours and status-bar text after edits are saved
 * or the current cell moves.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyveNia.Tests
{
    public class CalendarTests
    {
        /// <summary> Opens the work calendar on a year, as the main window's 工作日历 does. </summary>
        static frmCalendar OpenCalendar(string year)
        {
            var cal = new frmCalendar();
            cal.Show();
            // Pumping messages after Show and again after choosing the year lets the form load and
            // then redraw for that year before the caller reads the grid.
            Application.DoEvents();
            TestEnv.Field<ToolStripComboBox>(cal, "YearToolStripComboBox").SelectedItem = year;
            Application.DoEvents();
            return cal;
        }

        [Fact]
        public void HolidaysAutoFilledEditedAndSavedAreMarkedInTheCalendar()
        {
            TestEnv.Start();
            using (var cal = OpenCalendar("2024"))
            {
                int rows = 0;
                string edited = null;
                // The handler runs for each form that Modal sees. The first is frmHoliday, and any
                // other form is the confirmation raised by a later 自动填写 click.
                var seen = TestEnv.Modal(() => cal.HolidaySet_toolStripButton.PerformClick(), f =>
                {
                    var h = f as frmHoliday;
                    if (h == null)
                    {
                        // 自动填写 over rows already there asks first: No keeps them.
                        f.DialogResult = DialogResult.No;
                        return;
                    }
                    // Driven from the dialog's own loop, so the tick ends and its questions are answered here.
                    h.BeginInvoke((MethodInvoker)delegate
                    {
                        h.Year_toolStripComboBox.SelectedItem = "2024";
                        h.AutoWriteToolStripButton.PerformClick();
                        // The count is taken after the first auto-fill, so it must equal the
                        // template's row count.
                        rows = h.exGrid1.RowCount;
                        // 国庆节: leave until 10-07 (10-01..03 stay legal), make-up workday on Sunday 09-29.
                        int r = h.DataLst.FindIndex(d => d.Name == "国庆节");
                        h.exGrid1[2, r].Value = "2024-10-07";
                        h.exGrid1[5, r].Value = "2024-09-29";
                        // This second click finds rows already present. The prompt is answered No,
                        // so the edited end date survives and is read back just after.
                        h.AutoWriteToolStripButton.PerformClick();
                        edited = (string)h.exGrid1[2, r].Value;
                        h.SaveToolStripButton.PerformClick();
                        h.ExitToolStripButton.PerformClick();
                    });
                });
                // Exactly one prompt is expected, from the second auto-fill click only.
                Assert.Equal(new[] { "节假日设置", "提示" }, seen);
                Assert.Equal(xmlData.MainXml.GetHolidayTemplateData().Count, rows);
                Assert.Equal("2024-10-07", edited);

                var grid = TestEnv.Field<DataGridView>(cal, "calendarGrid");
                // With the leave ending 10-07, 10-01 (grid[0, 9]) stays a legal holiday and 10-07
                // (grid[6, 9]) is marked as leave in red. 29 September (grid[28, 8]) is marked as
                // the make-up workday.
                Assert.Equal("国庆节 -法定节假日", grid[0, 9].ToolTipText);
                Assert.Equal("国庆节 -休假", grid[6, 9].ToolTipText);
                Assert.Equal(Color.Red, grid[6, 9].Style.ForeColor);
                Assert.Equal("国庆节 -调休", grid[28, 8].ToolTipText);
                Assert.Equal("元旦 -法定节假日", grid[0, 0].ToolTipText);
                cal.Close();
            }
        }

        [Fact]
        public void FestivalNameIsRejectedForAnImpossibleDateAndShownOnceValid()
        {
            TestEnv.Start();
            using (var cal = OpenCalendar("2024"))
            {
                // The flag starts true, so the test fails if the delegate never runs. It is set to
                // whether 公司日 was stored after the first save.
                bool savedBad = true;
                var seen = TestEnv.Modal(() => cal.HdNamesSet_toolStripButton.PerformClick(), f =>
                {
                    var n = f as frmHdNames;
                    if (n == null)
                    {
                        f.Close();
                        return;
                    }
                    n.BeginInvoke((MethodInvoker)delegate
                    {
                        n.AddNewToolStripButton.PerformClick();
                        // A new row is appended last, so Count − 1 is its index in both the list
                        // and the grid.
                        int bad = n.DataLst.Count - 1;
                        n.exGrid1[0, bad].Value = "坏日子";
                        n.exGrid1[1, bad].Value = "2";
                        n.exGrid1[2, bad].Value = "30";
                        n.AddNewToolStripButton.PerformClick();
                        int good = n.DataLst.Count - 1;
                        n.exGrid1[0, good].Value = "公司日";
                        n.exGrid1[1, good].Value = "3";
                        n.exGrid1[2, good].Value = "3";
                        n.SaveToolStripButton.PerformClick();
                        // The first save holds the invalid 2-30 row next to the valid 3-3 row. It
                        // must store neither and raise the 错误信息 dialog.
                        savedBad = xmlData.MainXml.GetHdNamesData().Any(d => d.Name == "公司日");

                        // The selection is cleared first so that Delete removes only the invalid
                        // row. The second save can then store 公司日.
                        n.exGrid1.ClearSelection();
                        n.exGrid1.Rows[bad].Selected = true;
                        n.DelToolStripButton.PerformClick();
                        n.SaveToolStripButton.PerformClick();
                        n.ExitToolStripButton.PerformClick();
                    });
                });
                Assert.Equal(new[] { "常用节日", "错误信息" }, seen);
                Assert.False(savedBad);
                Assert.DoesNotContain(xmlData.MainXml.GetHdNamesData(), d => d.Name == "坏日子");

                // 3 March selected: the status bar gives the lunar date and the festival name.
                var grid = TestEnv.Field<DataGridView>(cal, "calendarGrid");
                // grid[2, 2] is 3 March, the date given to 公司日 above.
                grid.CurrentCell = grid[2, 2];
                Application.DoEvents();
                Assert.EndsWith("公司日", TestEnv.Field<ToolStripStatusLabel>(cal, "toolStripStatusLabel_Info").Text);
                cal.Close();
            }
        }

        [Fact]
        public void DecemberAndLunarFestivalsOfALeapMonthYearShowOnTheirDays()
        {
            TestEnv.Start();
            using (var cal = OpenCalendar("2025"))
            {
                var grid = TestEnv.Field<DataGridView>(cal, "calendarGrid");
                var info = TestEnv.Field<ToolStripStatusLabel>(cal, "toolStripStatusLabel_Info");
                // 25 December 2025 is a Thursday, so its cell holds the weekday character 四.
                Assert.Equal("四", grid[24, 11].Value);
                grid.CurrentCell = grid[24, 11];
                Application.DoEvents();
                Assert.EndsWith("圣诞节", info.Text);
                // 2025 has 闰六月: 七夕 (七月初七) is 29 August.
                grid.CurrentCell = grid[28, 7];
                Application.DoEvents();
                Assert.EndsWith("七夕节", info.Text);
                cal.Close();
            }
        }

        [Fact]
        public void RightOnTheLastDayOfAMonthGoesToTheFirstOfTheNext()
        {
            TestEnv.Start();
            using (var cal = OpenCalendar("2024"))
            {
                var grid = TestEnv.Field<DataGridView>(cal, "calendarGrid");
                grid.CurrentCell = grid[30, 0];
                // OnKeyDown is protected, so reflection calls it to deliver the Right key without
                // the grid needing focus. The current cell is 31 January (grid[30, 0]).
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Right) });
                Application.DoEvents();
                // Point's X is the column and its Y is the row, so (0, 1) is 1 February.
                Assert.Equal(new Point(0, 1), grid.CurrentCellAddress);
                cal.Close();
            }
        }
    }
}
