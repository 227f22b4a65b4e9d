extern alias App;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GlControl;
using Xunit;
using OleDbCommand = App::System.Data.OleDb.OleDbCommand;

namespace CyveNia.Tests
{
    /// <summary> The jobs of 成批导入 and 考勤排班, each through its screen on a fresh database. </summary>
    public class JobTests
    {
        const string Worker = "Insert Into workers (id,xm,dwId,kqBh,banCi,zaiZhi) Values (?,?,1,?,1,true)";

        static void Sql(string sql, params object[] values)
        {
            var cmd = new OleDbCommand(sql, kqInit.conn);
            foreach (object v in values)
                cmd.Parameters.AddWithValue("?", v);
            cmd.ExecuteNonQuery();
        }

        static void Click(Form f, string button)
        {
            TestEnv.Field<ToolStripButton>(f, button).PerformClick();
        }

        /// <summary> 新增人员 row by row, then each row's "department,name,number" typed in. </summary>
        static void AddRows(Form f, exGrid grid, params string[] rows)
        {
            foreach (string row in rows)
            {
                Click(f, "AddNewToolStripButton");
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
                var seen = TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d =>
                {
                    if (d is errListForm) d.AcceptButton.PerformClick(); else d.Close();
                });
                Assert.Equal(new[] { "是否保存以下部门?", "提示" }, seen);
                var tbl = DbHelp.FillTable("Select w.xm,w.zaiZhi From workers As w Inner Join dwInfo As d On w.dwId=d.id Where d.dwName='车间' Order By w.kqBh");
                Assert.Equal(new object[] { "张三", true, "李四", true }, tbl.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
                // An empty name, then a number already saved in the last row: each is reported and nothing is saved.
                AddRows(f, grid, "车间,,103", "车间,王五,104");
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                grid["xm", 0].Value = "赵六";
                grid["kqBh", 1].Value = "101";
                Assert.Equal(new[] { "错误信息" }, TestEnv.Modal(() => Click(f, "SaveToolStripButton"), d => d.Close()));
                Assert.Equal(2, DataClass.GetIntValue(DataClass.ExecuteScalar("Select Count(*) From workers")));
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }

        [Fact]
        public void PaiBanFrmAppendsNoOneAlreadyListedOnSavedMonth()
        {
            TestEnv.Start();
            Sql(Worker, 1, "王五", "001");
            Sql(Worker, 2, "李四", "002");
            Sql(Worker, 3, "张三", "003");
            using (var f = new PaiBanFrm())
            {
                f.Show();
                var grid = TestEnv.Field<exGrid>(f, "exGrid1");
                Click(f, "AppenToolStripButton");
                Click(f, "SaveToolStripButton");
                // The saved month is read again and one person deleted: only that person comes back.
                var month = TestEnv.Field<ToolStripComboBox>(f, "MonthToolStripComboBox");
                int m = month.SelectedIndex;
                month.SelectedIndex = (m + 1) % 12;
                month.SelectedIndex = m;
                grid.Rows[0].Selected = true;
                Click(f, "DelToolStripButton");
                Click(f, "AppenToolStripButton");
                Assert.Equal(new object[] { "李四", "王五", "张三" }, Enumerable.Range(0, grid.RowCount).Select(r => grid["xm", r].Value));
                TestEnv.Modal(f.Close, d => d.Close());
            }
        }
    }
}
