/*
 * Checks that edits reach the database and come back intact. The worker roster screen is driven
 * through its tool strip buttons and reopened after each save, so inserts, edits and deletes are
 * read back from the database rather than from the open grid. A leave ledger row is saved with
 * DataClass.SaveData under two cultures and found again through Access Year()/Month() filters. A
 * Select Top query shows whether a month already has rows. Each test calls TestEnv.Start first and
 * inserts every row it later looks for.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GlControl;
using Xunit;

namespace CyveNia.Tests
{
    /// <summary> The Jet OLE DB stand-in: saves through DataClass.SaveData and the Access SQL the program sends. </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Show followed by DoEvents lets the form's pending load messages run, so the grid is
        /// filled before the caller reads it.
        /// </summary>
        static workerFrm OpenRoster()
        {
            var f = new workerFrm();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Returns null when no row has that number; the last check of the roster test relies on
        /// this to prove the delete. Convert.ToString turns a null or DBNull cell into an empty
        /// string, so blank rows never match.
        /// </summary>
        static DataGridViewRow FindWorker(workerFrm f, string kqBh)
        {
            return TestEnv.Field<exGrid>(f, "exGrid1").Rows.Cast<DataGridViewRow>()
                .FirstOrDefault(r => Convert.ToString(r.Cells["Col_kqBh"].Value) == kqBh);
        }

        /// <summary> Clicks a tool strip button; no error list or prompt may open. </summary>
        static void Click(Form f, string button)
        {
            // TestEnv.Modal collects the caption of each dialog opened during the action while the
            // handler closes it. Requiring an empty list makes any error list or prompt fail the
            // test instead of leaving it blocked.
            Assert.Empty(TestEnv.Modal(() => { TestEnv.Field<ToolStripButton>(f, button).PerformClick(); Application.DoEvents(); }, d => d.Close()));
        }

        [Fact]
        public void RosterScreenSavesEditsAndDeletesAWorkerAcrossReopening()
        {
            TestEnv.Start();
            var f = OpenRoster();
            var grid = TestEnv.Field<exGrid>(f, "exGrid1");
            // The new row is appended at the end of the grid, which is why the next line takes the
            // last row.
            Click(f, "AddNewToolStripButton");
            var row = grid.Rows[grid.RowCount - 1];
            // The single quote checks that a name containing a string-literal delimiter is saved
            // and read back unchanged.
            row.Cells["Col_xm"].Value = "O'张三";
            row.Cells["Col_kqBh"].Value = "T001";
            // The value is boxed as a short because the reread cell is compared with (short)1. A
            // boxed Int32 would not be equal to it.
            row.Cells["Col_dwId"].Value = (short)1;
            row.Cells["Col_zaizhi"].Value = false;
            Click(f, "SaveToolStripButton");
            // Closing and reopening makes the next checks read from the database, not from the
            // grid's in-memory rows.
            f.Close();

            f = OpenRoster();
            row = FindWorker(f, "T001");
            Assert.NotNull(row);
            Assert.Equal("O'张三", row.Cells["Col_xm"].Value);
            Assert.Equal((short)1, row.Cells["Col_dwId"].Value);
            Assert.Equal(false, row.Cells["Col_zaizhi"].Value);
            row.Cells["Col_xm"].Value = "李四";
            row.Cells["Col_zaizhi"].Value = true;
            Click(f, "SaveToolStripButton");
            f.Close();

            f = OpenRoster();
            row = FindWorker(f, "T001");
            Assert.Equal("李四", row.Cells["Col_xm"].Value);
            Assert.Equal(true, row.Cells["Col_zaizhi"].Value);
            var grid2 = TestEnv.Field<exGrid>(f, "exGrid1");
            // Only T001 stays selected, so the delete acts on that row alone.
            grid2.ClearSelection();
            row.Selected = true;
            Click(f, "DelToolStripButton");
            // The save follows the delete so the removal is written; the reopen below then
            // confirms it from the database.
            Click(f, "SaveToolStripButton");
            f.Close();

            f = OpenRoster();
            Assert.Null(FindWorker(f, "T001"));
            f.Close();
        }

        /// <summary>
        /// The leave ledger's save as frmHolidayLedger calls it: DateTime columns go out as #ToString()# in the
        /// running culture, then are read back through Year()/Month() as Mon_ResultFrm and the ledger's year combo do.
        /// </summary>
        [Theory]
        [InlineData("zh-CN")]
        [InlineData("en-US")]
        public void LeaveLedgerDatesRoundTripInTheRunningCulture(string culture)
        {
            TestEnv.Start();
            // A worker with id 1 is needed for the inner join below to return the ledger row; a
            // null result means the statement succeeded.
            Assert.Null(DataClass.ExecuteNonQuery("Insert Into workers (id,xm,dwId,kqBh,zaiZhi) Values (1,'王五',1,'B01',1)"));
            // The culture is changed for this thread only and restored in finally, so later tests
            // run in the old culture even if an assertion fails.
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                // Names only HolidayLedger's own columns. The table also holds the joined worker
                // columns xm, dwId and kqBh.
                var fields = new HashSet<string> { "id", "workerId", "XiuJiaLb", "StartDate", "EndDate", "days", "memo" };
                // Where 1<>1 matches no row, so only the column schema is loaded and the table
                // starts empty.
                DataTable tbl = DbHelp.FillSchemaTable("Select w.xm,w.dwId,w.kqBh,h.* From HolidayLedger As h Inner Join workers As w On h.workerId=w.id Where 1<>1");
                DataRow r = tbl.NewRow();
                r["id"] = 1; r["workerId"] = 1; r["xm"] = "王五"; r["dwId"] = (short)1; r["kqBh"] = "B01";
                r["XiuJiaLb"] = (short)6;
                // Day 5 of month 3 shows a day/month swap; 20:30 shows a lost PM.
                r["StartDate"] = new DateTime(2024, 3, 5, 20, 30, 0);
                r["EndDate"] = new DateTime(2024, 3, 6);
                r["days"] = 2;
                // # delimits Access date literals and ' delimits string literals, so this memo
                // checks that both survive inside text.
                r["memo"] = "#1 O'Neil #2";
                tbl.Rows.Add(r);
                DataClass.SaveData(tbl, "HolidayLedger", "id", fields);

                // Filters on the stored StartDate. A March 5 saved with day and month swapped
                // would be May 3, so the March query would find nothing and the May query at the
                // check below would find one row.
                string byMonth = "Select w.kqbh,h.XiuJiaLb,h.StartDate,h.EndDate,h.memo From HolidayLedger As h Inner Join workers As w On h.workerId=w.id Where Year(StartDate)={0} And Month(StartDate)={1}";
                DataTable back = DbHelp.FillTable(string.Format(byMonth, 2024, 3));
                Assert.Equal(1, back.Rows.Count);
                // Full DateTime equality also proves the 20:30 time of day was kept and not turned
                // into 08:30.
                Assert.Equal(new DateTime(2024, 3, 5, 20, 30, 0), back.Rows[0]["StartDate"]);
                Assert.Equal((short)6, back.Rows[0]["XiuJiaLb"]);
                Assert.Equal("#1 O'Neil #2", back.Rows[0]["memo"]);
                Assert.Equal(0, DbHelp.FillTable(string.Format(byMonth, 2024, 5)).Rows.Count);
                var years = new ComboBox();
                frmHolidayLedger.FillYearCombo(years);
                // With the single 2024 row, the year combo must hold exactly the all-years entry
                // and "2024".
                Assert.Equal(new object[] { "所有年度", "2024" }, years.Items.Cast<object>());

                // The same row, already saved once, is changed and saved again. The December query
                // must then return an end date that falls in the following year.
                r["StartDate"] = new DateTime(2024, 12, 31, 8, 0, 0);
                r["EndDate"] = new DateTime(2025, 1, 2);
                DataClass.SaveData(tbl, "HolidayLedger", "id", fields);
                back = DbHelp.FillTable(string.Format(byMonth, 2024, 12));
                Assert.Equal(new DateTime(2025, 1, 2), back.Rows[0]["EndDate"]);

                // Delete marks the row, and the following SaveData must remove it, leaving the
                // ledger empty.
                r.Delete();
                DataClass.SaveData(tbl, "HolidayLedger", "id", fields);
                Assert.Equal(0, DbHelp.FillTable("Select * From HolidayLedger").Rows.Count);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        /// <summary> Mon_ResultFrm's "month already saved?" check, an Access Select Top. </summary>
        [Fact]
        public void SelectTopFindsWhetherAMonthIsSaved()
        {
            TestEnv.Start();
            // Top 1 returns the constant 888 when at least one row matches. With no match the
            // result set is empty and ExecuteScalar gives null.
            string sql = "Select Top 1 888 From MonKq Where theYear={0} And theMon={1}";
            Assert.Null(DbHelp.ExecuteScalar(string.Format(sql, 2024, 3), kqInit.conn));
            Assert.Null(DataClass.ExecuteNonQuery("Insert Into MonKq (id,workerId,theYear,theMon) Values (1,1,2024,3)"));
            // Two rows for March 2024 check that Top 1 still yields one scalar when several rows
            // match.
            Assert.Null(DataClass.ExecuteNonQuery("Insert Into MonKq (id,workerId,theYear,theMon) Values (2,2,2024,3)"));
            Assert.Equal(888, DataClass.GetIntValue(DbHelp.ExecuteScalar(string.Format(sql, 2024, 3), kqInit.conn)));
            // April has no rows, so the scalar is null again.
            Assert.Null(DbHelp.ExecuteScalar(string.Format(sql, 2024, 4), kqInit.conn));
        }
    }
}
