/*
 * The form edits the workers table through a virtual-mode grid. init fills the department
 * selector, loads rows through LoadData and gives each grid column its input settings.
 * CellValueNeeded and CellValuePushed then read and write dv, mapping each grid column index to a
 * field name through FieldColLst. Adding, deleting or editing a cell sets DataChangeYn, and
 * SaveData clears it only when CheckData passes. Changing department or closing the form first
 * offers to save pending changes, and FillAllKqBhDict gathers the attendance numbers held by other
 * departments so that CheckData can catch clashes with rows that are not on screen.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CyveNia
{
    public partial class workerFrm : Form
    {
        /// <summary>
        /// 基础数据表
        /// </summary>
        DataTable tbl;
        /// <summary>
        /// 列名列表
        /// </summary>
        List<string> FieldColLst;
        /// <summary>
        /// Seeded from the largest id in workers and passed by ref to DataClass.AddNew, which can
        /// advance it as new rows are created.
        /// </summary>
        int MaxId;
        DataView dv;
        /// <summary>
        /// 全部考勤工号字典
        /// </summary>
        Dictionary<string, string> AllKqBhDict;


        /// <summary>
        /// A save that fails CheckData leaves this true, and the department and closing handlers
        /// read that as a failed save.
        /// </summary>
        bool DataChangeYn;

        public workerFrm()
        {
            InitializeComponent();
        }

        private void workerFrm_Load(object sender, EventArgs e)
        {
            init();
        }
        /// <summary>
        /// While this is true, LoadData does nothing, so a SelectedIndexChanged raised while
        /// FillDwCombox fills the selector does not run a query.
        /// </summary>
        bool initYn = true;
        /// <summary>
        /// 初始化
        /// </summary>
        private void init()
        {
            Icon = Properties.Resources._3333;
            //装载部门选择框
            KqClass.FillDwCombox(Dw_toolStripComboBox.ComboBox);
            initYn = false;
            // LoadData must run before GetFieldColDict because that call reads tbl, which LoadData
            // creates.
            LoadData();
            //取最大工号
            MaxId = DataClass.GetMaxId("id", "workers");
            // Entry i names the field for grid column i. The cell handlers skip entries that are
            // an empty string.
            FieldColLst = DataClass.GetFieldColDict(tbl, exGrid1);

            //取列数
            for (int i = 0; i < exGrid1.ColumnCount; i++)
            {
                GlControl.exGrid.exColPropertyClass exColPro = new GlControl.exGrid.exColPropertyClass();
                // String columns take the table's MaxLength. Int16 columns become combo columns
                // whose lists are filled only for banCi and dwId, so any other Int16 column gets
                // an empty dictionary.
                if (tbl.Columns[FieldColLst[i]].DataType == typeof(string))
                {
                    exColPro.ColumnInputType = GlControl.GridColumnInputType.TextColumm;
                    exColPro.ColMaxLength = tbl.Columns[FieldColLst[i]].MaxLength;
                }
                else if (tbl.Columns[FieldColLst[i]].DataType == typeof(Int16))
                {
                    Dictionary<Int16, string> TempDict = new Dictionary<Int16, string>();
                    exColPro.ColumnInputType = GlControl.GridColumnInputType.comboCol;
                    if (FieldColLst[i] == "banCi")
                    {
                        KqClass.FillBanciDict(TempDict, true);
                    }
                    else if (FieldColLst[i] == "dwId")
                    {
                        KqClass.FillDwDict(TempDict, null);
                    }

                    DataClass.SetComboCol((DataGridViewComboBoxColumn)exGrid1.Columns[i], exColPro, TempDict);
                }

                exGrid1.ExColPros.Add(exColPro);
            }

            // In virtual mode this count is the only thing that tells the grid how many rows to
            // request.
            exGrid1.RowCount = dv.Count;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            if (!initYn)
            {
                string strCom = "Select * From workers Order By dwId,xm";
                // Index 0 shows every worker, sorted by department and then by name. Any higher
                // index limits the query to the selected department.
                if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
                {
                    int dwId = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
                    strCom = "Select * From workers Where dwId=" + dwId.ToString() + " Order By xm";
                }

                // Rows are cleared before tbl and dv are replaced, so the grid holds no row
                // indices into the old view during the swap.
                exGrid1.RowCount = 0;
                tbl = DbHelp.FillTable(strCom);
                dv = tbl.DefaultView;
                exGrid1.RowCount = dv.Count;
                FillAllKqBhDict();
            }
        }
        /// <summary>
        /// 准备全部考勤号的字典。此为了避免工号重复
        /// </summary>
        private void FillAllKqBhDict()
        {
            AllKqBhDict = new Dictionary<string, string>();

            //若选定部门
            if (Dw_toolStripComboBox.ComboBox.SelectedIndex > 0)
            {
                int dwId = DataClass.GetIntValue(Dw_toolStripComboBox.ComboBox.SelectedValue);
                string strCom = "Select kqBh,xm From workers Where dwId <>" + dwId.ToString();
                DataTable kqtbl = DbHelp.FillTable(strCom);
                foreach (DataRowView dr in kqtbl.DefaultView)
                {
                    AllKqBhDict.Add(dr["kqBh"].ToString(), dr["xm"].ToString());
                }
            }
        }
        /// <summary>
        /// 数据检查
        /// </summary>
        /// <returns></returns>
        bool CheckData()
        {
            Dictionary<string, string> repeatFields = new Dictionary<string, string>();
            repeatFields.Add("kqBh", "考勤工号");
            // Checks xm and kqBh for empty values and kqBh for repeats within dv. The dictionary
            // maps each field to the label used in messages.
            bool RetYN = DataClass.CheckRepeatNull(dv, new string[] { "xm", "kqBh" }, repeatFields);

            if (RetYN)
            {
                //遍历表，返回跟原有的重复的所有考勤工号
                List<string> kqBhLst = new List<string>();
                // Only added and modified rows are compared. For example, with department 2 shown,
                // a new row with kqBh 1001 is reported if a worker in department 3 already has
                // 1001. When all departments are shown the dictionary is empty and nothing is
                // found here.
                DataRow[] drlst = tbl.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
                string kqBh;
                foreach (DataRow dr in drlst)
                {
                    kqBh = dr["kqBh"].ToString();
                    if (AllKqBhDict.ContainsKey(kqBh))
                    {
                        kqBhLst.Add("系统中已存在此考勤工号：" + kqBh + ",姓名：" + AllKqBhDict[kqBh]);
                    }
                }

                // The result of ShowErrForm for the collected messages becomes the check result.
                RetYN = FunctionsClass.ShowErrForm(kqBhLst);
            }
            return RetYN;
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        void SaveData()
        {
            // The current cell is cleared before the check and the save so a pending edit is
            // pushed into dv, checked and not lost.
            exGrid1.CurrentCell = null;
            if (CheckData())
            {
                DataClass.SaveData(tbl, "workers", "id", null);
                // Saving can change how many rows dv holds, for example after deletions, so the
                // virtual row count is set again.
                exGrid1.RowCount = dv.Count;
                exGrid1.Refresh();
                DataChangeYn = false;
            }
        }

        private void AddNewToolStripButton_Click(object sender, EventArgs e)
        {
            DataClass.AddNew(tbl, ref MaxId, exGrid1, 1);
            DataChangeYn = true;
        }

        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            if (exGrid1.SelectedRows.Count > 0)
            {
                DataClass.DeleteRows(tbl, exGrid1, null);
                DataChangeYn = true;
            }
        }

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Negative indices belong to header cells, which have no backing field.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && FieldColLst[e.ColumnIndex] != "")
            {
                e.Value = dv[e.RowIndex][FieldColLst[e.ColumnIndex]];
            }
        }

        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && FieldColLst[e.ColumnIndex] != "")
            {
                // A cleared cell arrives as null and is stored as DBNull so the DataRow accepts
                // it.
                dv[e.RowIndex][FieldColLst[e.ColumnIndex]] = e.Value == null ? DBNull.Value : e.Value;
                DataChangeYn = true;
            }
        }

        private void exGrid1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Console.WriteLine("错误:" + e.Exception.Message);
            // Setting Cancel stops the grid's default error dialog. The message goes only to the
            // console.
            e.Cancel = true;
        }

        private void Dw_toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unsaved edits are offered for saving first; if the check fails they stay on screen.
            if (DataChangeYn && MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                SaveData();
                // SaveData leaves DataChangeYn true when the check fails, so returning here keeps
                // the unsaved rows rather than reloading over them.
                if (DataChangeYn) return;
            }
            LoadData();
            DataChangeYn = false;
        }

        private void workerFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DataChangeYn)
            {
                // Choosing No closes without saving; when the save check fails the form stays open.
                if (MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    SaveData();
                    // The close is cancelled exactly when the save did not go through.
                    e.Cancel = DataChangeYn;
                }
            }
        }

        private void Find_toolStripButton_Click(object sender, EventArgs e)
        {
            // Searching is limited to the name column, keyed by column name and shown with its
            // label.
            exGrid1.ExFindColValues = new Dictionary<string, string>();
            exGrid1.ExFindColValues.Add("Col_xm", "姓名");
            exGrid1.exFind();
        }
    }
}
