/*
 * Lets the user type or paste rows of department, name, attendance number, shift and ID number
 * into a virtual-mode grid, then inserts them as new workers. The grid holds no data itself:
 * CellValueNeeded reads from, and CellValuePushed writes to, the DataView dv over the in-memory
 * table tbl, and each push sets DataChangeYn. Saving runs in a fixed order. CheckData validates
 * the rows, GetDwData and GetBanciData load name-to-id maps, DwAddYn offers to create unknown
 * departments, and SaveWorkers inserts the rows. After that the grid and table are emptied and the
 * existing-number map is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using CyveNia.Properties;

namespace CyveNia
{
    public partial class batchAppendFrm : Form
    {
        public batchAppendFrm()
        {
            InitializeComponent();
        }

        private void batchAppendFrm_Load(object sender, EventArgs e)
        {
            init();
        }
        /// <summary>
        /// The backing table is built before the grid, so both take their column order from fields.
        /// The cell value handlers depend on grid column index i matching table column index i.
        /// </summary>
        void init()
        {
            Icon = Resources._3333;
            // Selects the first choice, "1", so the combo text always holds a number for
            // Convert.ToInt32 in AddNewToolStripButton_Click.
            toolStripComboBox_AddRows.SelectedIndex = 0;
            initTbl();
            initGrid();
            FillAllKqBhDict();
        }
        /// <summary>
        /// Column names shared by tbl and the grid, in the order that sets both column indexes. The
        /// last name ends in a space, and SaveWorkers reads it with that same spelling.
        /// </summary>
        string[] fields = new string[] { "dwName", "xm", "kqBh", "banCi","sfzhm " }; 
        void initTbl()
        {
            tbl = new DataTable();
            // Maximum lengths by position in fields; for example, the fifth column takes at most
            // 18 characters. initGrid repeats the same list for the grid columns.
            int[] ColLenLst = new int[] { 50, 20 ,50 ,20, 18};

            for (int i=0; i < fields.Length;i++ )
            {
                DataColumn dc = new DataColumn(fields[i], typeof(string));
                dc.MaxLength = ColLenLst[i];
                tbl.Columns.Add(dc);
            }
            // All reads, writes, saves and the row count go through dv, so its row order is the
            // grid's row order.
            dv = tbl.DefaultView;
        }
        void initGrid()
        {
            // Headers marked with * are the required columns; the loop also colours the first
            // three red.
            string[] colTxt = new string[] { "部门名称*", "姓名*", "工号*", "班次", "身份证号码" };
            int[] ColLenLst = new int[] { 50, 20, 50, 20, 18 };
            exGrid1.SuspendLayout();
            for (int i = 0; i < fields.Length; i++)
            {
                DataGridViewTextBoxColumn dgc = new DataGridViewTextBoxColumn() ;
                dgc.Name=fields[i] ;
                dgc.HeaderText = colTxt[i];
                dgc.Width=100;
                dgc.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (i < 3)
                {
                    dgc.HeaderCell.Style.ForeColor = Color.Red;
                }
                exGrid1.Columns.Add(dgc);
                // Each grid column gets a matching ExColPros entry in the same order. The entry
                // marks it as a text column with the same maximum length as the table column.
                GlControl.exGrid.exColPropertyClass exCol = new GlControl.exGrid.exColPropertyClass();
                exCol.ColumnInputType = GlControl.GridColumnInputType.TextColumm;
                exCol.ColMaxLength = ColLenLst[i];
                exGrid1.ExColPros.Add(exCol);

            }
            exGrid1.ResumeLayout();
        }

        #region //按钮      

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }
        void SaveData()
        {
            // Clearing the current cell ends any open edit, so its value is checked and saved.
            exGrid1.CurrentCell = null;
            // Nothing is written unless the checks pass. The department and shift maps are
            // reloaded on every save, so they match the current database tables.
            if (CheckData())
            {
                GetDwData();
                GetBanciData();
                // If the user declines to create the listed departments, nothing is saved; the
                // rows and DataChangeYn stay as they were.
                if (DwAddYn())
                {
                    SaveWorkers();
                    // After a save the grid and table are emptied. AllKqBhDict is then reloaded,
                    // so the numbers just inserted count as existing at the next check.
                    exGrid1.RowCount = 0;
                    tbl.Rows.Clear();
                    FillAllKqBhDict();
                    DataChangeYn=false;
                }
            }
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion


        #region //数据处理

        /// <summary>
        /// Set by cell pushes and deletions and cleared only after a completed save. While it is
        /// true, closing the form asks whether to save.
        /// </summary>
        bool DataChangeYn = false;

        /// <summary>
        /// Maps each attendance number already in workers to that worker's name; CheckData uses it
        /// to report clashes.
        /// </summary>
        Dictionary<string, string> AllKqBhDict;

        void SaveWorkers()
        {

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = kqInit.conn;
            // New ids continue from the largest id in workers and are incremented before each
            // insert; with a maximum of 41, the rows get 42, 43 and so on.
            int id = DataClass.GetMaxId("id", "workers");
            string strSql; string banCi; string dwName;
            foreach (DataRowView dr in dv)
            {
                strSql = "Insert Into workers (id,xm,dwId,kqBh,banCi,sfzhm) Values (?,?,?,?,?,?)";
                banCi = dr["banCi"].ToString().Trim();
                dwName = dr["dwName"].ToString().Trim();
                id++;
                // The indexer throws if a name is missing. DwAddYn runs before this and, when the
                // user confirms, reloads dwDict from dwInfo after inserting the new names.
                int dwId = dwDict[dwName];
                // OleDb binds parameters by position, so they are added in the same order as the
                // columns in the insert.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@xm", dr["xm"].ToString());
                cmd.Parameters.AddWithValue("@dwId", dwId);
                cmd.Parameters.AddWithValue("@kqBh", dr["kqBh"].ToString());
                // A shift name not found in kqBanCi, including an empty cell, is stored as a
                // database null rather than rejected.
                if (banCiDict.ContainsKey(banCi))
                {
                    int banCiId = banCiDict[banCi];
                    cmd.Parameters.Add("@banCi", OleDbType.Integer).Value = banCiId;
                }
                else
                {
                    cmd.Parameters.Add("@banCi", OleDbType.Integer).Value = DBNull.Value;
                }
                cmd.Parameters.AddWithValue("@sfzhm", dr["sfzhm "].ToString());

                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
            }
            MessageBox.Show("共导入了 " + dv.Count + " 条信息", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        /// <summary>
        /// Returns true when every department name already exists, or when the user confirms
        /// creating the missing ones. Each missing name goes into dwDict with id 0 as soon as it is
        /// found, so a name repeated on many rows is listed only once.
        /// </summary>
        bool DwAddYn()
        {
            List<string> errLst = new List<string>();
            string dwName;
            foreach (DataRowView dr in dv)
            {
                dwName = dr["dwName"].ToString().Trim();
                if (!dwDict.ContainsKey(dwName))
                {
                    dwDict.Add(dwName, 0);
                    errLst.Add(dwName);
                }
            }
            bool yn = errLst.Count == 0;
            if (!yn)
            {
                errListForm errFrm = new errListForm();
                errFrm.ShowErrTxt(errLst);
                errFrm.Text = "是否保存以下部门?";
                if (errFrm.ShowDialog() == DialogResult.OK)
                {
                    SaveDwData(errLst);
                    // Reloading replaces the placeholder ids of 0 with the ids that were just
                    // inserted.
                    GetDwData();
                    yn = true;
                }
                errFrm.Dispose();

            }
            return yn;
        }
        void SaveDwData(List<string> dwLst)
        {
            // New departments continue from the current maximum id and the maximum xh separately;
            // with a maximum id of 7 and a maximum xh of 12, two new names get (8, 13) and (9,
            // 14).
            int maxId = DataClass.GetMaxId("id", "dwInfo");
            int maxXh = DataClass.GetMaxId("xh", "dwInfo");
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = kqInit.conn;
            string strSql;
            foreach (string dw in dwLst)
            {
                strSql = "Insert Into dwInfo (id,xh,dwName) Values (?,?,?)";
                maxXh++;
                maxId++;
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@id", maxId);
                cmd.Parameters.AddWithValue("@xh", maxXh);
                cmd.Parameters.AddWithValue("@dwName", dw);
                cmd.CommandText = strSql;
                cmd.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// First passes the three required columns, plus kqBh as the field that must not repeat, to
        /// DataClass.CheckRepeatNull. Only if that returns true are the rows compared with numbers
        /// already in workers, giving one message per clash. The result of ShowErrForm for that
        /// list becomes the return value.
        /// </summary>
        bool CheckData()
        {
            Dictionary<string, string> repeatFields = new Dictionary<string, string>();
            repeatFields.Add("kqBh", "考勤工号");
            bool yn = DataClass.CheckRepeatNull(dv, new string[] { "xm", "kqBh", "dwName" }, repeatFields);
            if (yn)
            {
                List<string> errLst = new List<string>();
                // Takes rows in the Added or ModifiedCurrent state, so deleted rows are left out.
                DataRow[] drLst = tbl.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
                string kqBh;
                foreach (DataRow dr in drLst)
                {
                    kqBh = dr["kqBh"].ToString();
                    // The match is on the raw text without trimming, so the key must be exactly
                    // equal.
                    if (AllKqBhDict.ContainsKey(kqBh))
                    {
                        errLst.Add("系统中已存在此考勤工号：" + kqBh + ",姓名：" + AllKqBhDict[kqBh]);
                    }
                }
                yn = FunctionsClass.ShowErrForm(errLst);
            }
            return yn;
        }
        /// <summary>
        /// Rebuilds the map from the whole workers table; Dictionary.Add throws if two workers
        /// share an attendance number.
        /// </summary>
        void FillAllKqBhDict()
        {
            AllKqBhDict = new Dictionary<string, string>();
            string strSql = "Select kqBh,xm From workers ";
            DataTable tbl1 = DbHelp.FillTable(strSql);
            foreach (DataRowView dr in tbl1.DefaultView)
            {
                AllKqBhDict.Add(dr["kqBh"].ToString(), dr["xm"].ToString());
            }
        }

        DataTable tbl;
        DataView dv;
        
        Dictionary<string, int> dwDict;
        /// <summary>
        /// Keys are the department names as stored, while SaveWorkers and DwAddYn look them up with
        /// trimmed grid text. Add throws if a name appears twice in dwInfo.
        /// </summary>
        void GetDwData()
        {
            string strSql = "Select id,xh,dwName From dwInfo";
            DataTable tbl1 = DbHelp.FillTable(strSql);
            dwDict = new Dictionary<string, int>();
            foreach (DataRowView dr in tbl1.DefaultView)
            {
                dwDict.Add(dr["dwName"].ToString(), DataClass.GetIntValue(dr["id"]));
            }
        }

        Dictionary<string, int> banCiDict;
        /// <summary>
        /// Maps shift name to id in the same way, keyed by banCiName as stored; a repeated name
        /// would make Add throw.
        /// </summary>
        void GetBanciData()
        {
            string strSql = "Select id,banCiName From kqBanCi";
            DataTable tbl1 = DbHelp.FillTable(strSql);
            banCiDict = new Dictionary<string, int>();
            foreach (DataRowView dr in tbl1.DefaultView)
            {
                banCiDict.Add(dr["banCiName"].ToString(), DataClass.GetIntValue(dr["id"]));
            }
        }


        #endregion




        #region //表格事件
      

        /// <summary>
        /// In virtual mode the grid asks for each displayed cell, and the value is read from dv at
        /// the same row and column index. Negative indexes are skipped.
        /// </summary>
        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                e.Value = dv[e.RowIndex][e.ColumnIndex].ToString();
            }
        }

        /// <summary>
        /// Writes the edited value back into dv at the same position and marks the form as changed.
        /// </summary>
        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            dv[e.RowIndex][e.ColumnIndex] = e.Value;
            DataChangeYn = true;

        }





        #endregion

        /// <summary>
        /// Adds as many empty rows as the combo shows, so choosing 50 adds 50 rows. Both the table
        /// and the grid are passed to DataClass.AddNew.
        /// </summary>
        private void AddNewToolStripButton_Click(object sender, EventArgs e)
        {
            int iAddRows = Convert.ToInt32(toolStripComboBox_AddRows.Text);
            DataClass.AddNew(tbl, exGrid1, iAddRows);


        }

        /// <summary>
        /// Does nothing without a selected row; otherwise tbl and the grid go to
        /// DataClass.DeleteRows, and the form is marked as changed.
        /// </summary>
        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            if (exGrid1.SelectedRows.Count > 0)
            {
                DataClass.DeleteRows(tbl, exGrid1, null);

                DataChangeYn = true;
            }
        }

        /// <summary>
        /// Limits the find to the name column xm, with its label, before calling exFind.
        /// </summary>
        private void FindToolStripButton_Click(object sender, EventArgs e)
        {
            exGrid1.ExFindColValues = new Dictionary<string, string>();
            exGrid1.ExFindColValues.Add("xm", "姓名");
            exGrid1.exFind();

        }

        /// <summary>
        /// Asks only while DataChangeYn is set; answering No closes without saving.
        /// </summary>
        private void batchAppendFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DataChangeYn)
            {
                if (MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo , MessageBoxIcon.Information )== DialogResult.Yes)
                {
                    SaveData();
                    // A failed check, or departments not confirmed, keeps the form open.
                    e.Cancel = DataChangeYn;
                }
            }
            
        }
    }
}
