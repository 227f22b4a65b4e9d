/*
 * Runs four screens against a database freshly prepared by TestEnv.Start: batch entry of workers,
 * monthly scheduling, the multi-month summary and the per-worker history. A final test checks
 * across three of these screens that an unknown day code is left out of the counts. Rows are
 * inserted through TestEnv.Sql with the Worker and Month statements, whose ? markers take the
 * given values in order. TestEnv.Modal returns the captions of the dialogs opened during an
 * action, and its handler answers each one. Some screens are opened through MainFrm's menu with
 * TestEnv.Open.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GlControl;
using Xunit;

namespace CyveNia.Tests
{
    /// <summary> The jobs of 成批导入, 考勤排班, 多月考勤汇总 and 个人考勤历史, each through its screen on a fresh database. </summary>
    public class JobTests
    {
        /// <summary>
        /// Values are id, name and number; department 1, shift 1 and zaiZhi true are fixed.
        /// </summary>
        const string Worker = "Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (?,?,1,?,1,true)";
        /// <summary>
        /// Values are id, workerId, month, days attended and the codes of days 1 and 2; the year is
        /// fixed at 2024.
        /// </summary>
        const string Month = "Insert Into MonKq (id,workerId,theYear,theMon,cqDays,dayLb1,dayLb2) Values (?,?,2024,?,?,?,?)";

        static void Click(Form f, string button)
        {
            // Unlike the roster test's helper, this one does not check for dialogs; callers wrap
            // it in TestEnv.Modal where prompts are expected.
            TestEnv.Field<ToolStripButton>(f, button).PerformClick();
        }

        /// <summary> 新增人员 row by row, then each row's "department,name,number" typed in. </summary>
        static void AddRows(Form f, exGrid grid, params string[] rows)
        {
            foreach (string row in rows)
            {
                Click(f, "AddNewToolStripButton");
                // Split keeps empty entries, so "车间,,103" types an empty name into column 1.
                string[] v = row.Split(',');
                for (int c = 0; c < 3; c++)
                    grid[c, grid.RowCount - 1].Value = v[c];
            }
        }

        [Fact]
        public void BatchAppendFrmSavesNewDepartmentAndWorkersAndRejectsEmptyNameOrKnownNumber()
        {
            TestEnv.Start();
            using (var f = new batchAppendFrm())
            {
                f.Show();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                AddRows(f, grid, "车间,张三,101", "车间,李四,102");
                // An error list is accepted through its accept button; every other dialog is just
                // closed.
                var seen = TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d =>
                {
                    if (d is errListForm) d.AcceptButton.PerformClick(); else d.Close();
                });
                // 车间 is not yet a saved department, so the save first asks to confirm it.
                Assert.Equal(new[] { "是否保存以下部门?", "提示" }, seen);
                // Ordering by number puts 101 before 102.
                var tbl = DbHelp.FillTable("Select w.xm,w.zaiZhi From workers As w Inner Join dwInfo As d On w.dwId=d.id Where d.dwName='车间' Order By w.kqBh");
                Assert.Equal(new object[] { "张三", true, "李四", true }, tbl.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
                // An empty name, then a number already saved in the last row: each is reported and nothing is saved.
                AddRows(f, grid, "车间,,103", "车间,王五,104");
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                grid["xm", 0].Value = "赵六";
                grid.CurrentCell = grid["kqBh", 1];
                grid.BeginEdit(true);
                // The number is typed into the open editor and not committed, and the save still
                // reports it as an already saved number.
                grid.EditingControl.Text = "101";
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                // Both failed saves leave the count at the two workers saved first.
                Assert.Equal(2, DataClass.GetIntValue(DataClass.ExecuteScalar("Select Count(*) From workers")));
                // Yes to saving on closing meets the same check: the window stays with the rows.
                Assert.Equal(new[] { "提示", "错误信息" }, TestEnv.Modal(f.Close, d => { if (d is errListForm) d.Close(); else d.DialogResult = DialogResult.Yes; }));
                Assert.True(f.Visible);
                // This time no prompt is answered Yes, so the window closes without saving.
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }

        [Fact]
        public void PaiBanFrmAppendsNoOneAlreadyListedOnSavedMonth()
        {
            TestEnv.Start();
            TestEnv.Sql(Worker, 1, "王五", "001");
            TestEnv.Sql(Worker, 2, "李四", "002");
            TestEnv.Sql(Worker, 3, "张三", "003");
            using (var f = new PaiBanFrm())
            {
                f.Show();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                Click(f, "AppenToolStripButton");
                Click(f, "SaveToolStripButton");
                // The saved month is read again and one person deleted: only that person comes back.
                var month = TestEnv.Field<ToolStripComboBox>(f, "MonthToolStripComboBox");
                int m = month.SelectedIndex;
                // (m + 1) % 12 moves to another month and stays within 0 to 11, for example 11
                // becomes 0. Switching back reloads the saved month.
                month.SelectedIndex = (m + 1) % 12;
                month.SelectedIndex = m;
                grid.Rows[0].Selected = true;
                Click(f, "DelToolStripButton");
                Click(f, "AppenToolStripButton");
                // After the delete and the append, each worker is listed exactly once.
                Assert.Equal(new object[] { "李四", "王五", "张三" }, Enumerable.Range(0, grid.RowCount).Select(r => grid["xm", r].Value));
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }

        [Fact]
        public void PaiBanFrmAsksToSaveAppendedWorkersAndAutoFilledDays()
        {
            TestEnv.Start();
            TestEnv.Sql(Worker, 1, "张三", "001");
            Action<Form> yes = d => d.DialogResult = DialogResult.Yes;
            using (var f = new PaiBanFrm())
            {
                f.Show();
                Click(f, "AppenToolStripButton");
                // Closing with appended, unsaved rows asks to save, and Yes writes one kqPaiBan
                // row.
                Assert.Equal(new[] { "提示" }, TestEnv.Modal(f.Close, yes));
            }
            Assert.Equal(1, DataClass.GetIntValue(DataClass.ExecuteScalar("Select Count(*) From kqPaiBan")));
            using (var f = new PaiBanFrm())
            {
                f.Show();
                var month = TestEnv.Field<ToolStripComboBox>(f, "MonthToolStripComboBox");
                // m is the month number of the selected index, and y is the year shown.
                int m = month.SelectedIndex + 1, y = DataClass.GetIntValue(TestEnv.Field<ToolStripComboBox>(f, "YearToolStripComboBox").Text);
                Click(f, "AutoWriteToolStripButton");
                // Another month is chosen: the filled weekdays are saved first.
                Assert.Equal(new[] { "提示" }, TestEnv.Modal(() => month.SelectedIndex = m % 12, yes));
                // DayOfWeek numbers Sunday 0 and Saturday 6, so % 6 != 0 keeps Monday to Friday.
                int weekdays = Enumerable.Range(1, DateTime.DaysInMonth(y, m)).Count(d => (int)new DateTime(y, m, d).DayOfWeek % 6 != 0);
                Assert.Equal(weekdays, DataClass.GetIntValue(DataClass.ExecuteScalar("Select PaiBanCqDays From kqPaiBan")));
                // The change was already saved, so closing asks nothing.
                Assert.Empty(TestEnv.Modal(f.Close, d => d.Close()));
            }
        }

        [Fact]
        public void YearKqFrmSumsEachWorkersMonthsInTheChosenRange()
        {
            TestEnv.Start();
            TestEnv.Sql(Worker, 1, "张三", "001");
            TestEnv.Sql(Worker, 2, "李四", "002");
            TestEnv.Sql(Month, 1, 1, 2, 20, 1, 6);
            TestEnv.Sql(Month, 2, 1, 3, 21, 1, 1);
            TestEnv.Sql(Month, 3, 2, 3, 22, 2, 1);
            TestEnv.Sql(Month, 4, 2, 4, 19, 1, 1);
            using (var main = new MainFrm())
            {
                main.Show();
                var f = TestEnv.Open<YearKqFrm>(main, "多月考勤汇总");
                // Indexes 0 and 1 cover February and March; April is outside the range.
                TestEnv.Field<ToolStripComboBox>(f, "QsNyComboBox").SelectedIndex = 0;
                TestEnv.Field<ToolStripComboBox>(f, "ZzNyComboBox").SelectedIndex = 1;
                Click(f, "LoadData_toolStripButton");
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                // February 2024 has 29 days and March 31; the days not written are blank (kq0).
                var cols = new[] { "xm", "cqDays", "kq1", "kq2", "kq6", "kq0" };
                Assert.Equal(2, grid.RowCount);
                // 张三: days 20 + 21 = 41. Code 1 on February day 1 and on both March days gives 3.
                // Code 6 on February day 2 gives 1. Blank days are (29 - 2) + (31 - 2) = 56.
                Assert.Equal(new[] { "张三", "41", "3", "", "1", "56" }, cols.Select(c => grid[c, 0].FormattedValue));
                // 李四 has only March in range: 22 days, code 1 once, code 2 once, and 31 - 2 = 29
                // blank days.
                Assert.Equal(new[] { "李四", "22", "1", "1", "", "29" }, cols.Select(c => grid[c, 1].FormattedValue));
                f.Close();
                main.Close();
            }
        }

        [Fact]
        public void KqHistroyFrmListsTheChosenWorkersMonthsWithDayCodes()
        {
            TestEnv.Start();
            TestEnv.Sql(Worker, 1, "张三", "001");
            TestEnv.Sql(Worker, 2, "李四", "002");
            TestEnv.Sql(Month, 1, 1, 2, 20, 1, 1);
            TestEnv.Sql(Month, 2, 2, 2, 21, 6, 1);
            TestEnv.Sql(Month, 3, 2, 3, 22, 2, 9);
            using (var main = new MainFrm())
            {
                main.Show();
                var f = TestEnv.Open<kqHistroyFrm>(main, "个人考勤历史");
                var list = TestEnv.Field<exGrid>(f, "exGrid_List");
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                // Row 1 of the list is 李四, whose months then fill exeGrid1.
                list.CurrentCell = list[0, 1];
                Assert.Equal("李四", list[1, 1].Value);
                // Year, month, days attended, then the codes of days 1 and 2 as their short texts.
                Assert.Equal(new[] { "2024", "2", "21", "事", "√", "2024", "3", "22", "迟", "法" },
                    Enumerable.Range(0, grid.RowCount).SelectMany(r => Enumerable.Range(0, 5).Select(c => grid[c, r].FormattedValue)));
                f.Close();
                main.Close();
            }
        }

        static void Key(Control c, Keys k)
        {
            // OnKeyDown is protected, so reflection invokes it directly on the grid to simulate
            // the key press.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(k) });
        }

        [Fact]
        public void KqHistroyFrmTotalsCountEveryYearAndSumOnlyTheCountColumns()
        {
            TestEnv.Start();
            TestEnv.Sql(Worker, 1, "张三", "001");
            TestEnv.Sql(Worker, 2, "李四", "002");
            const string month = "Insert Into MonKq (id,workerId,theYear,theMon,cqDays,dayLb1,dayLb2) Values (?,2,?,?,2,1,1)";
            TestEnv.Sql(month, 1, 2023, 12);
            TestEnv.Sql(month, 2, 2024, 1);
            using (var f = new kqHistroyFrm())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                // 李四 is chosen while only 2024 is shown; all years and the totals view are shown after.
                TestEnv.Field<ToolStripComboBox>(f, "YearComboBox").SelectedItem = "2024";
                var list = TestEnv.Field<exGrid>(f, "exGrid_List");
                list.CurrentCell = list[0, 1];
                TestEnv.Field<ToolStripComboBox>(f, "YearComboBox").SelectedIndex = 0;
                TestEnv.Field<ToolStripComboBox>(f, "Show_comboBox").SelectedIndex = 2;
                // 2023-12 has code 1 on both written days, and 31 - 2 = 29 blank days.
                Assert.Equal(new[] { "2023", "12", "2", "29" }, new[] { "theYear", "theMon", "kq1", "kq0" }.Select(c => grid[c, 0].FormattedValue));
                // Two count cells are summed; widened to the month column, the sum is not made.
                var info = TestEnv.Field<ToolStripStatusLabel>(f, "Count_toolStripStatusLabel");
                grid.CurrentCell = grid[2, 0];
                // Shift+Right extends the selection from the kq1 cell to the next count cell.
                Key(grid, Keys.Right | Keys.Shift);
                string sum = info.Text;
                Assert.StartsWith("共计: ", sum);
                grid.CurrentCell = grid[1, 0];
                Key(grid, Keys.Right | Keys.Shift);
                Key(grid, Keys.Right | Keys.Shift);
                Assert.Equal(3, grid.SelectedCells.Count);
                // Three cells are selected including the month column, and the label still shows
                // the earlier total.
                Assert.Equal(sum, info.Text);
                f.Close();
            }
        }

        [Fact]
        public void DayCodeNoLongerAnItemIsLeftOutOfTheMonthlyYearlyAndHistoryCounts()
        {
            TestEnv.Start();
            TestEnv.Sql(Worker, 1, "张三", "001");
            // March 2024 for worker 1: one day attended, code 1 on day 1 and code 99 on day 2.
            TestEnv.Sql(Month, 1, 1, 3, 1, 1, 99);
            using (var mon = new MonKqFrm())
            using (var year = new YearKqFrm())
            using (var hist = new kqHistroyFrm())
            {
                mon.Show();
                TestEnv.Field<ToolStripComboBox>(mon, "Show_comboBox").SelectedIndex = 2;
                year.Show();
                TestEnv.Field<ToolStripComboBox>(year, "QsNyComboBox").SelectedIndex = 0;
                TestEnv.Field<ToolStripComboBox>(year, "ZzNyComboBox").SelectedIndex = 0;
                Click(year, "LoadData_toolStripButton");
                hist.Show();
                TestEnv.Field<ToolStripComboBox>(hist, "Show_comboBox").SelectedIndex = 2;
                // March 2024: day 1 正常出勤, day 2 the unknown code, 29 days blank.
                foreach (Form f in new Form[] { mon, year, hist })
                {
                    var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                    // Code 99 is counted in no column, so only kq1 = 1 and kq0 = 31 - 2 = 29 are
                    // checked.
                    Assert.Equal(new[] { "1", "29" }, new[] { "kq1", "kq0" }.Select(c => grid[c, 0].FormattedValue));
                    f.Close();
                }
            }
        }
    }
}
