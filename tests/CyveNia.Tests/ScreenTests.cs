/*
 * Drives the attendance screens the way a user does: values go in through grid editing controls
 * and toolbar clicks, and results are checked in the grid and in the database tables. Type and
 * Pick commit one cell edit each; NoDialog fails if any dialog appears, and Yes answers a save
 * prompt while closing the error list. Most tests call TestEnv.Start and add workers with
 * AddWorker before opening a screen. Several tests leave an edit open in a cell and then save,
 * switch department or close, checking that a failed check keeps both the edit and the window.
 * Those windows are then closed with the prompt dismissed, not answered Yes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GlControl;
using Xunit;

namespace CyveNia.Tests
{
    /// <summary> The jobs of 班次设置, 休假台账, 考勤项目, 查找 and 月度考勤表, each through its screen on a fresh database, and the date picker of the grids. </summary>
    public class ScreenTests
    {
        /// <summary> Types text into a grid cell as a user does: enter the cell, edit, leave. </summary>
        static void Type(DataGridView grid, int row, string col, string text)
        {
            // The current cell must be set first, or BeginEdit would edit whichever cell had
            // focus.
            grid.CurrentCell = grid[col, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // EndEdit commits the value and runs the screen's cell checks; any message they show
            // fails the test.
            NoDialog(() => grid.EndEdit());
        }

        /// <summary> Picks the entry shown as text in a combo cell's drop-down, as a user does. </summary>
        static void Pick(DataGridView grid, int row, string col, string text)
        {
            grid.CurrentCell = grid[col, row];
            grid.BeginEdit(true);
            // The cast throws if the column does not edit with a combo box.
            var combo = (ComboBox)grid.EditingControl;
            // FindStringExact gives -1 for text not in the list, which leaves nothing selected.
            combo.SelectedIndex = combo.FindStringExact(text);
            NoDialog(() => grid.EndEdit());
        }

        /// <summary> Runs action and fails if it opens a dialog (an error list or message), which is closed. </summary>
        static void NoDialog(Action action)
        {
            // Modal returns the captions of the dialogs it met, each one closed here, so an empty
            // list means none opened.
            Assert.Empty(TestEnv.Modal(action, d => d.Close()));
        }

        static void AddWorker(int id, string xm)
        {
            // The number is "00" plus the id, so worker 1 gets 001; every worker is placed in unit
            // 1, on shift 1 and marked as employed.
            Assert.Null(DataClass.ExecuteNonQuery(string.Format("Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values ({0},'{1}',1,'00{0}',1,true)", id, xm)));
        }

        static void Click(Form f, string button)
        {
            TestEnv.Field<ToolStripButton>(f, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary> Answers Yes to "是否保存？" and closes the error list. </summary>
        static void Yes(Form d)
        {
            // Error lists are only closed; any other dialog, the save prompt, gets Yes, which
            // starts a save.
            if (d is errListForm) d.Close(); else d.DialogResult = DialogResult.Yes;
        }

        [Fact]
        public void ShiftEnteredInBanCiSetFrmComputesWorkingHoursAndSaves()
        {
            TestEnv.Start();
            using (var f = new BanCiSetFrm())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                Click(f, "AddNewToolStripButton");
                int r = grid.RowCount - 1;
                Type(grid, r, "banCiName", "早班");
                Type(grid, r, "StartTimeA", "08:00");
                Type(grid, r, "EndTimeA", "12:00");
                Type(grid, r, "BreakMinutesA", "10");
                Type(grid, r, "StartTimeB", "13:30");
                Type(grid, r, "EndTimeB", "17:30");
                Type(grid, r, "BreakMinutesB", "20");
                // 240 - 10 + 240 - 20 minutes
                Assert.Equal("7.5", grid["WorkingHours", r].FormattedValue);
                // A save with no message must also set SaveDataYn.
                NoDialog(() => Click(f, "SaveToolStripButton"));
                Assert.True(f.SaveDataYn);
                // Stored in minutes, 450, while the grid shows hours.
                Assert.Equal(450, DataClass.GetIntValue(DataClass.ExecuteScalar("Select WorkingHours From kqBanCi Where banCiName='早班'")));
                // Yes to saving on closing meets a failed check: the window stays with the edit.
                Type(grid, r, "NoWorkingTime", "abc");
                // abc fails the no-work-time check, so the prompt is followed by the error list
                // and the close is cancelled.
                Assert.Equal(new[] { "提示", "错误信息" }, TestEnv.Modal(f.Close, Yes));
                Assert.True(f.Visible);
                // Closing the prompt instead of answering Yes lets the window close without
                // saving.
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }

        [Fact]
        public void LeaveInFrmHolidayLedgerCountsDaysAndSaves()
        {
            TestEnv.Start();
            AddWorker(1, "张三");
            using (var f = new frmHolidayLedger())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                // Picks the first worker, so the new ledger row belongs to worker 1.
                TestEnv.Field<ToolStripComboBox>(f, "Name_toolStripComboBox").SelectedIndex = 0;
                Click(f, "AddNewToolStripButton");
                Assert.Equal(1, grid.RowCount);
                Pick(grid, 0, "XiuJiaLb", "事假");
                Type(grid, 0, "StartDate", "2024-03-04");
                Type(grid, 0, "EndDate", "2024-03-06");
                // Days come from the inclusive dates: 4th to 6th is 3.
                Assert.Equal(3, DataClass.GetIntValue(grid["days", 0].Value));
                NoDialog(() => Click(f, "SaveToolStripButton"));
                var tbl = DbHelp.FillTable("Select workerId,XiuJiaLb,days From HolidayLedger");
                Assert.Equal(1, tbl.Rows.Count);
                // 事假 is stored as category 6.
                Assert.Equal(new[] { 1, 6, 3 }, tbl.Rows[0].ItemArray.Select(DataClass.GetIntValue).ToArray());
                // An end date before the start, saved while still in the cell, is reported and not saved.
                grid.CurrentCell = grid["EndDate", 0];
                grid.BeginEdit(true);
                // The edit is left uncommitted, so the save itself must commit it and run the
                // check.
                grid.EditingControl.Text = "2024-03-01";
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                // The stored length stays 3 because the failed save wrote nothing.
                Assert.Equal(3, DataClass.GetIntValue(DataClass.ExecuteScalar("Select days From HolidayLedger")));
                // Yes to saving on a department change or on closing meets the same check: the edit and the window stay.
                Assert.Equal(new[] { "提示", "错误信息" }, TestEnv.Modal(() => TestEnv.Field<ToolStripComboBox>(f, "Dw_toolStripComboBox").SelectedIndex = 1, Yes));
                // The rejected end date is still in the cell after the failed save.
                Assert.Equal(new DateTime(2024, 3, 1), grid["EndDate", 0].Value);
                Assert.Equal(new[] { "提示", "错误信息" }, TestEnv.Modal(f.Close, Yes));
                Assert.True(f.Visible);
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }

        [Fact]
        public void NewItemInKqXiangMuFrmIsEditedAndSaved()
        {
            TestEnv.Start();
            using (var f = new KqXiangMuFrm())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                Click(f, "AddNewToolStripButton");
                int r = grid.RowCount - 1;
                Type(grid, r, "Col_kqName", "婚假");
                Type(grid, r, "Col_ShowTxt", "婚");
                // Ctrl+Z takes back the last edit, also after moving through cells unedited.
                grid.CurrentCell = grid["Col_kqName", 0];
                grid.CurrentCell = grid["Col_ShowTxt", 0];
                // The undo removes the last typed value, 婚 in Col_ShowTxt, and leaves the name.
                grid.exUndo();
                Assert.Equal("婚假", grid["Col_kqName", r].Value);
                Assert.Equal("", grid["Col_ShowTxt", r].FormattedValue);
                Type(grid, r, "Col_ShowTxt", "婚");
                Type(grid, r, "Col_kqCode", "10");
                Pick(grid, r, "Col_cqLb", "请假");
                NoDialog(() => Click(f, "SaveToolStripButton"));
                var tbl = DbHelp.FillTable("Select ShowTxt,kqCode,cqLb From kqXiangMu Where kqName='婚假'");
                Assert.Equal(1, tbl.Rows.Count);
                Assert.Equal("婚", tbl.Rows[0]["ShowTxt"]);
                Assert.Equal(10, DataClass.GetIntValue(tbl.Rows[0]["kqCode"]));
                // 请假 is stored as category 2.
                Assert.Equal(2, DataClass.GetIntValue(tbl.Rows[0]["cqLb"]));
                // A name already used, saved while still in the cell, is reported and not saved.
                grid.CurrentCell = grid["Col_kqName", r];
                grid.BeginEdit(true);
                // Copies row 0's name into the new row, left uncommitted so the save must catch
                // the duplicate.
                grid.EditingControl.Text = (string)grid["Col_kqName", 0].Value;
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                // The count stays 1, so the failed save did not store the duplicate name.
                Assert.Equal(1, DataClass.GetIntValue(DataClass.ExecuteScalar("Select Count(*) From kqXiangMu Where kqName='婚假'")));
                f.Close();
            }
        }

        [Fact]
        public void DatePickerKeepsItsDateWhenAYearPastItsMaximumIsTypedAndReportsLeaving()
        {
            using (var f = new Form())
            {
                var picker = new exDateTimePt { Width = 150 };
                var other = new TextBox { Top = 40 };
                f.Controls.AddRange(new Control[] { picker, other });
                int leaves = 0;
                picker.Leave += (s, e) => leaves++;
                f.Show();
                // The starting date, which the out-of-range year typed below must not replace.
                picker.ExValue = new DateTime(2024, 3, 4);
                picker.Focus();
                Application.DoEvents();
                var box = picker.Controls.OfType<MaskedTextBox>().Single();
                // The text is set on the inner masked box, as typing would.
                box.Text = "9999-01-01";
                other.Focus();
                Application.DoEvents();
                Assert.Equal(new DateTime(2024, 3, 4), picker.Value);
                Assert.Equal("2024-03-04", box.Text);
                // Leave fires exactly once when focus moves to the text box.
                Assert.Equal(1, leaves);
            }
        }

        [Fact]
        public void FindInWorkerFrmMovesToMatchingNameFromAnotherColumn()
        {
            TestEnv.Start();
            AddWorker(1, "张三");
            AddWorker(2, "李四");
            AddWorker(3, "王五");
            using (var f = new workerFrm())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                // The search starts from the number column so the match has to move to the name
                // column.
                grid.CurrentCell = grid["Col_kqBh", 0];
                var seen = TestEnv.Modal(() => Click(f, "Find_toolStripButton"), d =>
                {
                    TestEnv.Field<ComboBox>(d, "comboBox_Find").Text = "王五";
                    TestEnv.Field<Button>(d, "FindButton").PerformClick();
                    d.Close();
                });
                Assert.Equal(new[] { "查找" }, seen);
                Assert.Equal("王五", grid.CurrentCell.Value);
                Assert.Equal("Col_xm", grid.CurrentCell.OwningColumn.Name);
                f.Close();
            }
        }

        [Fact]
        public void NumberTypedInWorkerFrmIsCheckedAndKeptWhenTheSaveFails()
        {
            TestEnv.Start();
            AddWorker(1, "张三");
            AddWorker(2, "李四");
            using (var f = new workerFrm())
            {
                f.Show();
                Application.DoEvents();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                // The other worker's number, saved while still in the cell, is reported and not saved.
                string bh = (string)grid["Col_kqBh", 0].Value;
                // Row 1 gets the number read from row 0.
                grid.CurrentCell = grid["Col_kqBh", 1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = bh;
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                // Both stored numbers are unchanged after the rejected save.
                Assert.Equal(new object[] { "001", "002" }, DbHelp.FillTable("Select kqBh From workers Order By kqBh").Rows.Cast<System.Data.DataRow>().Select(row => row[0]));
                // A department change asks first; Yes to saving there or on closing meets the same check: the edit and the window stay.
                Assert.Equal(new[] { "提示", "错误信息" }, TestEnv.Modal(() => TestEnv.Field<ToolStripComboBox>(f, "Dw_toolStripComboBox").SelectedIndex = 1, Yes));
                // The duplicate number is still in the cell after the failed save.
                Assert.Equal(bh, grid["Col_kqBh", 1].Value);
                Assert.Equal(new[] { "提示", "错误信息" }, TestEnv.Modal(f.Close, Yes));
                Assert.True(f.Visible);
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }

        [Fact]
        public void MonKqFrmOpensFromMainWindowWithNoMonthSaved()
        {
            TestEnv.Start();
            using (var main = new MainFrm())
            {
                main.Show();
                Application.DoEvents();
                // Opens the screen by its menu text; with no month saved the status shows 共0人.
                var frm = TestEnv.Open<MonKqFrm>(main, "月度考勤表");
                Assert.Equal("共0人", TestEnv.Field<ToolStripStatusLabel>(frm, "Info_toolStripStatusLabel").Text);
                frm.Close();
                main.Close();
            }
        }

        [Fact]
        public void DayCodeInMonKqFrmIsChangedFromItsDropDownAndSaved()
        {
            TestEnv.Start();
            AddWorker(1, "张三");
            // 2024-05 is saved with day 1 of 张三 as 正常出勤 (√, code 1).
            TestEnv.Sql("Insert Into MonKq (id,workerId,theYear,theMon,dayLb1) Values (?,?,?,?,?)", 1, 1, 2024, 5, 1);
            using (var main = new MainFrm())
            {
                main.Show();
                Application.DoEvents();
                var frm = TestEnv.Open<MonKqFrm>(main, "月度考勤表");
                Pick(TestEnv.Field<exGrid>(frm, "exGrid1"), 0, "Day1", "病");
                NoDialog(() => Click(frm, "SaveData_toolStripButton"));
                // 病 is stored as code 7.
                Assert.Equal(7, DataClass.GetIntValue(DataClass.ExecuteScalar("Select dayLb1 From MonKq Where id=1")));
                // A deleted row is unsaved too: closing asks.
                var grid = TestEnv.Field<exGrid>(frm, "exGrid1");
                grid.Rows[0].Selected = true;
                Click(frm, "DeletetoolStripButton");
                // Deleting a row counts as an unsaved change, so closing shows only the prompt,
                // which is closed unanswered.
                Assert.Equal(new[] { "提示" }, TestEnv.Modal(frm.Close, d => d.Close()));
                main.Close();
            }
        }
    }
}
