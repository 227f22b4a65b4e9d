/*
 * Edits the kqXiangMu table in a virtual-mode grid. On load it fills tbl ordered by kqCode, maps
 * each grid column to a field name in FieldColLst, reads the highest id and builds per-column
 * input settings. The grid holds no data itself: CellValueNeeded reads from dv and CellValuePushed
 * writes to it, so tbl, dv and FieldColLst must all be set before the grid gets any rows. Rows
 * with FixedYn set cannot be deleted, and their kqCode and kqName cannot be edited. Saving ends
 * the open edit, blanks zero codes, checks for empty and repeated values, then writes tbl back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using GlControl;
using CyveNia.Properties;

namespace CyveNia
{
    public partial class KqXiangMuFrm : Form 
    {
        protected ToolStrip ToolStrip1;
        protected ToolStripButton AddNewToolStripButton;
        protected ToolStripButton DelToolStripButton;
        protected ToolStripButton SaveToolStripButton;
        protected ToolStripButton ExitToolStripButton;
        private exGrid exGrid1;
        private DataTable tbl;
        /// <summary>
        /// Field name for each grid column index; an empty string means the column has no field.
        /// </summary>
        private List<string> FieldColLst;
        int MaxId;
        /// <summary>
        /// The table's DefaultView; grid row i is dv[i], in kqCode order from the query.
        /// </summary>
        DataView dv;
        /// <summary>
        /// Set when a cell value is pushed, cleared after a successful save.
        /// </summary>
        bool DataChangeYn;

        public KqXiangMuFrm()
        {
            InitializeComponent();
        }

        private void KqXiangMuFrm_Load(object sender, EventArgs e)
        {
            init();
        }
        void init()
        {
            this.Icon = global::CyveNia.Properties.Resources._3333;
            // LoadData must run first, because the field map and initGrid both read tbl and dv.
            LoadData();
            FieldColLst = DataClass.GetFieldColDict(tbl, exGrid1);
            MaxId = DataClass.GetMaxId("id", "kqXiangMu");
            initGrid();
        }
        void initGrid()
        {
            // One property object is added per column, even for unmatched types, so ExColPros
            // stays aligned with the column index.
            for (int i = 0; i < exGrid1.ColumnCount; i++)
            {
                exGrid.exColPropertyClass p = new exGrid.exColPropertyClass();
                if (tbl.Columns[FieldColLst[i]].DataType == typeof(string))
                {
                    p.ColumnInputType = GridColumnInputType.TextColumm;
                    p.ColMaxLength = tbl.Columns[FieldColLst[i]].MaxLength;
                }
                else if (tbl.Columns[FieldColLst[i]].DataType == typeof(Int16))
                {
                    Dictionary<Int16, string> dic = new Dictionary<short, string>();
                    p.ColumnInputType = GridColumnInputType.comboCol;
                    // Every Int16 field gets its combo items from the cqLb dictionary.
                    DataClass.FillSysDict(dic,"cqLb",false);
                    DataClass.SetComboCol((DataGridViewComboBoxColumn)exGrid1.Columns[i], p, dic);
                }
                else if (tbl.Columns[FieldColLst[i]].DataType == typeof(Int32))
                {
                    p.ColumnInputType = GridColumnInputType.intCol;
                    // Int32 input is capped at three characters.
                    p.ColMaxLength = 3;
                }
                else if (tbl.Columns[FieldColLst[i]].DataType == typeof(bool))
                {
                    p.ColumnInputType = GridColumnInputType.BoolCol;
                }
                exGrid1.ExColPros.Add(p);
            }

            // The row count is set last, because only then does the virtual grid start asking for
            // cell values.
            exGrid1.RowCount = dv.Count;
        }
        private void LoadData()
        {
            string s = "Select * From kqXiangMu Order By kqCode";
            // Zeroing the row count first means the grid asks for no values while tbl and dv are
            // being replaced.
            exGrid1.RowCount = 0;
            tbl = DbHelp.FillTable(s);
            // A new row gets FixedYn false, so the (bool) casts on it do not meet DBNull.
            tbl.Columns["FixedYn"].DefaultValue = false;
            dv = tbl.DefaultView;
        }
        private void Delete()
        {
            List<string> er = new List<string>();
            // Grid rows and dv rows share an index, so row i and dv[i] describe the same record.
            for (int i = 0; i < exGrid1.RowCount; i++)
            {
                DataRowView dr = dv[i];
                DataGridViewRow row = exGrid1.Rows[i];
                if ((bool)dr["FixedYn"] && row.Selected)
                {
                    // Fixed rows are deselected before the grid goes to DeleteRows, and one
                    // message is kept for each of them.
                    row.Selected = false;
                    er.Add(dr["kqName"].ToString() + " 不可删除，此值为固定值！");
                }
            }
            DataClass.DeleteRows(tbl, exGrid1, null);
            FunctionsClass.ShowErrForm(er);
        }
        bool CheckData()
        {
            // Maps a field to the label shown in repeat messages; cqLb gets the null check only.
            Dictionary<string, string> repeatFields = new Dictionary<string, string>();
            repeatFields.Add("kqName", "考勤名称");
            repeatFields.Add("kqCode", "考勤编码");
            repeatFields.Add("ShowTxt", "考勤符号");
            for (int i = 0; i < dv.Count; i++)
            {
                // A code that reads as 0 is stored as DBNull, so it counts as empty rather than as
                // code 0.
                if (DataClass.GetIntValue(dv[i]["kqCode"]) == 0)
                    dv[i]["kqCode"] = DBNull.Value;
            }
            return DataClass.CheckRepeatNull(dv, new string[] { "kqName", "kqCode", "ShowTxt","cqLb" }, repeatFields);
        }
        void SaveData()
        {
            // Clearing CurrentCell ends any open edit, so its value is pushed into dv before the
            // check and the save.
            exGrid1.CurrentCell = null;
            if (CheckData())
            {
                DataClass.SaveData(tbl, "kqXiangMu", "id", null);
                // After the save, the row count is synced to dv and the grid is redrawn.
                exGrid1.RowCount = dv.Count;
                exGrid1.Refresh();
                DataChangeYn = false;
            }
        }


        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Columns whose field name is empty get no value.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
                FieldColLst[e.ColumnIndex] != "")
                e.Value = dv[e.RowIndex][FieldColLst[e.ColumnIndex]];
        }

        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
                FieldColLst[e.ColumnIndex] != "")
            {
                // The write goes through when the row is not fixed, or when the column is neither
                // kqcode nor kqname (case-insensitive). For example, on a fixed row a ShowTxt edit
                // is stored, but a kqCode edit is dropped and the old value shows on the next
                // redraw.
                if (!(bool)dv[e.RowIndex]["FixedYn"] ||
                    FieldColLst[e.ColumnIndex].ToLower() != "kqcode" && FieldColLst[e.ColumnIndex].ToLower() != "kqname")
                {
                    dv[e.RowIndex][FieldColLst[e.ColumnIndex]] = e.Value == null ? DBNull.Value : e.Value;
                    DataChangeYn = true;
                }
            }
        }

        private void exGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (FieldColLst[e.ColumnIndex] == "ShowTxt")
            {
                // The color field holds an ARGB int, and it sets the fore colour of the ShowTxt
                // cell; 0 (none) keeps the default, since on Mono it would draw the text unseen.
                int color = DataClass.GetIntValue(dv[e.RowIndex]["color"]);
                exGrid1[e.ColumnIndex, e.RowIndex].Style.ForeColor = color == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(color);
            }        
        }

        private void ColorToolStripButton_Click(object sender, EventArgs e)
        {
            if (exGrid1.CurrentCell != null)
            {
                // The dialog starts from the ShowTxt colour shown in the current row.
                myColorClass mcc = new myColorClass(exGrid1["Col_ShowTxt", exGrid1.CurrentCell.RowIndex].Style.ForeColor);
                frmColorDialog fcd = new frmColorDialog();
                fcd.theColor = mcc;
                if (fcd.ShowDialog() == DialogResult.OK)
                {
                    int i = fcd.theColor.color.ToArgb();
                    // On OK, the ARGB int goes into the color field and the cell style changes at
                    // once, without waiting for CellFormatting.
                    dv[exGrid1.CurrentCell.RowIndex]["color"] = i;
                    exGrid1["Col_ShowTxt", exGrid1.CurrentCell.RowIndex].Style.ForeColor = fcd.theColor.color;
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                fcd.Dispose();
            }
        }

        private void AddNewToolStripButton_Click(object sender, EventArgs e)
        {
            // MaxId is passed by ref, so the callee can move the id counter forward.
            DataClass.AddNew(tbl, ref MaxId, exGrid1, 1);
        }

        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
