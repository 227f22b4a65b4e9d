/*
 * Static data helpers that work over the shared kqInit.conn connection. Converters turn null,
 * DBNull or unparsable values into zero. The add and delete helpers change a table's DefaultView
 * and adjust an exGrid's RowCount by the same amount. SaveData writes a DataTable's pending
 * changes back as literal SQL text, relying on MakeSaveSql to fill parallel lists of field names
 * and type codes that GetFieldValueSql then reads by index. The remaining methods check rows
 * before saving and load code-to-text dictionaries for combo columns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using GlControl;
using System.Collections.Generic;

namespace CyveNia
{
    class DataClass
    {
        // ==========static method
        public static int GetIntValue(object value)
        {
            // TryParse leaves t at 0 on failure, so null, DBNull and text such as "12.5" or "abc"
            // all give 0.
            int t = 0;
            if ((value != DBNull.Value) && (value != null))
                int.TryParse(value.ToString(), out t);
            return t;
        }
        public static Int16 GetShortValue(object value)
        {
            // A value outside the Int16 range, such as "40000", fails TryParse and gives 0.
            Int16 t = 0;
            if ((value != DBNull.Value) && (value != null))
                Int16.TryParse(value.ToString(), out t);
            return t;
        }
        public static decimal GetDecimalValue(object value)
        {
            decimal t = new decimal(0);
            if ((value != DBNull.Value) && (value != null))
                decimal.TryParse(value.ToString(), out t);
            return t;
        }
        
        /// <summary>
        ///  取得最大ID号
        /// </summary>       
        public static int GetMaxId(string IdName, string TableName)
        {
            // Both names are pasted into the SQL unquoted. On an empty table Max returns NULL,
            // which GetIntValue turns into 0, so the first new id becomes 1.
            string sql = "Select Max({0}) As maxId From {1}";
            sql = string.Format(sql, IdName, TableName);
            return DataClass.GetIntValue(DataClass.ExecuteScalar(sql));
        }
        /// <summary>
        ///  表格中新增N行数据
        /// </summary>
        public static void AddNew(DataTable tbl, ref int MaxId, exGrid exGrid1, int AddNum = 1)
        {
            // Ids are handed out from the caller's counter: with MaxId 10 and AddNum 3 the rows
            // get 11, 12 and 13, and MaxId ends at 13.
            for (int i = 0; i < AddNum; i++)
            {
                DataRowView vRow = tbl.DefaultView.AddNew();
                MaxId += 1;
                vRow["id"] = MaxId;
                vRow.EndEdit();
            }
            // The grid's row count is raised by hand to match the rows just added to the view, and
            // DeleteRows relies on grid row k standing for DefaultView[k].
            exGrid1.RowCount += AddNum;
        }
        public static void AddNew(DataTable tbl, exGrid exGrid1, int AddNum = 1)
        {
            for (int i = 0; i < AddNum; i++)
            {
                DataRowView vRow = tbl.DefaultView.AddNew();
                vRow.EndEdit();
            }
            exGrid1.RowCount += AddNum;
        }
        
        /// <summary>
        ///  表格中删除选定的行
        /// </summary>
        ///<param name=" idDict">存放ID号的Hashset集合</param>
        public static void DeleteRows(DataTable tbl, exGrid exGrid1,HashSet<int> idDict=null)
        {
            bool idDictYn = idDict != null;
            exGrid1.Enabled = false;
            // Walks from the bottom because deleting a view row shifts every later row up one
            // index, and going downward keeps the rows still to be visited at their indexes.
            for (int k = exGrid1.RowCount - 1; k >= 0; k--)
            {
                DataGridViewRow row = exGrid1.Rows[k];
                if (row.Selected)
                {
                    if (idDictYn)
                    {
                        // The cast needs the id column to hold Int32 values. The id is read before
                        // Delete, while the row is still in the view.
                        int id = (int)tbl.DefaultView[k]["id"];
                        idDict.Remove(id);
                    }
                    // The grid count and the view shrink by one together, keeping their lengths
                    // equal.
                    exGrid1.RowCount -= 1;
                    tbl.DefaultView[k].Delete();
                }
            }
            exGrid1.Enabled = true;
        }
        /// <summary>
        ///  保存表格中的数据
        /// </summary>
        /// <param name="tbl">表格绑定的表</param>
        /// <param name="tblName">表名</param>
        /// <param name="IdName">id字段名</param>
        /// <param name="FieldDict">需要保存的字段,为null则全部保存</param>
        public static void SaveData(DataTable tbl, string tblName, string IdName,HashSet<string> FieldDict)
        {
            // Table and id names are joined in unquoted, and every value later goes in as literal
            // SQL text, not as a parameter.
            string uptSql = "Update " + tblName + " Set  ";
            string addSql = "Insert Into " + tblName + " (";
            string delSql = "Delete * From " + tblName + " Where " + IdName + "=";
            int colCount;
            List<int> colTypeLst = new List<int>();
            List<string> FieldNames = new List<string>();

            // 生成插入表格的sql语句
            colCount = 0;
            // colCount starts at 0 because MakeSaveSql adds to it rather than resetting it. For
            // columns id and name the insert prefix becomes "Insert Into t ([id],[name],".
            MakeSaveSql(tbl, FieldDict, ref colCount, ref addSql, colTypeLst, FieldNames);
            // 去掉插入表格 最后字段的','号,并加入') Values ('                                    
            addSql = addSql.Substring(0, addSql.Length - 1);
            addSql += ") Values (";

            //====================================开始保存表格
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = kqInit.conn;
            // ========删除相关
            for (int i = tbl.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = tbl.Rows[i];
                string sql = "";
                if (row.RowState == System.Data.DataRowState.Deleted)
                {
                    // A deleted row only keeps its Original version, so the id has to be read that
                    // way. The delete SQL filters on IdName, as the update does.
                    sql = delSql + row[IdName, System.Data.DataRowVersion.Original].ToString();
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    row.AcceptChanges();
                }
            }
            // =============Added行
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                DataRow row = tbl.Rows[i];
                string sql = "";
                if (row.RowState == System.Data.DataRowState.Added)
                {
                    sql = addSql + GetFieldValueSql(colCount, row, colTypeLst, FieldNames, true, IdName);
                    sql += ")";
                }
                else if (row.RowState == System.Data.DataRowState.Modified)
                {
                    sql = uptSql + GetFieldValueSql(colCount, row, colTypeLst, FieldNames, false, IdName);
                    sql += " Where " + IdName + "=" + row[IdName].ToString();
                }
                if (sql != "")
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    if (row.RowState != System.Data.DataRowState.Detached)
                        row.AcceptChanges();
                }
            }
            cmd.Dispose();
        }
        public static void MakeSaveSql(DataTable tbl, HashSet<string> FieldDict, ref int colCount, 
            ref string InsertSql, List<int> colTypeLst,List<string> FieldNames)
        {
            // 检查字段是否需要处理 
            for (int c = 0; c < tbl.Columns.Count; c++)
            {
                DataColumn tcol = tbl.Columns[c];
                // A null FieldDict selects every column. Each selected column adds one entry to
                // FieldNames and colTypeLst and one to colCount, so index c means the same column
                // in all three. The type codes are 0 for text, 2 for DateTime, 3 for bool and 1
                // for everything else, and GetFieldValueSql uses them to pick the quoting.
                if (FieldDict==null || FieldDict.Contains(tcol.ColumnName))
                {
                    colCount += 1;
                    FieldNames.Add(tcol.ColumnName);
                    InsertSql = InsertSql + "[" + tcol.ColumnName + "],";
                    if (tcol.DataType == typeof(string))
                        colTypeLst.Add(0);
                    else if (tcol.DataType == typeof(DateTime))
                        colTypeLst.Add(2);
                    else if (tcol.DataType == typeof(bool))
                        colTypeLst.Add(3);
                    else
                        colTypeLst.Add(1);
                }
            }
        }
        /// <summary>
        /// 生成insert,update语句的字段,如果是修改记录则将主键从生成语句中去掉
        /// </summary>        
        public static string GetFieldValueSql(int colCount, DataRow row, List<int> colTypeLst, List<string> FieldNames,bool AddYn,string idName)
        {
            string s = "";
            // For an insert every field is emitted as a bare value in column order. For an update
            // each becomes [name]=value, and the id field is left out because it goes in the Where
            // clause.
            for (int c = 0; c < colCount; c++)
            {
                if (AddYn || (FieldNames[c] != idName))
                {
                    // DBNull turns into "" here, so a null text column is written as '' rather
                    // than null.
                    string f = row[FieldNames[c]].ToString();
                    // For example, text it's becomes 'it''s', and a DateTime goes between # signs
                    // in its current-culture ToString form. A null date becomes null, a null
                    // number 0 and a null bool false.
                    if (colTypeLst[c] == 0)
                        f = "'" + f.Replace("'", "''") + "'";
                    else if (colTypeLst[c] == 2)
                        f = (row[FieldNames[c]] == DBNull.Value) ? "null" : "#" + f + "#";
                    else if (colTypeLst[c] == 1)
                        f = (row[FieldNames[c]] == DBNull.Value) ? "0" : f ;
                    else if (colTypeLst[c] == 3)
                        f = (row[FieldNames[c]] == DBNull.Value) ? "false" : f;
                    // The comma goes before every field but the first written, so a skipped id
                    // in last place leaves none behind.
                    if (s != "")
                        s += ",";
                    if (!AddYn)
                        f = "[" + FieldNames[c] + "]=" + f;
                    s += f;
                }
            }
            return s;
        }
        //================================================================================
        // ==============检查数据函数
        // 检查出现空值,重复数据时字段
        /// <param name="NullFields">不能为空值的字段集</param>
        /// <param name="RepeatFields">不能有重复值的字段集  字典(字段名,字段名中文描述)</param>
        //================================================================================
        public static bool CheckRepeatNull(DataView dv, string[] NullFields, Dictionary<string, string> RepeatFields)
        {
            // Both checks collect into one list, so all problems appear in a single dialog, and
            // the result is true only when the list stays empty.
            List<string> errInfo = new List<string>();
            // 检查空字段
            if (NullFields != null)
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView row = dv[i];
                    //检查是否空值
                    bool nullYn = false;
                    // A row is reported once however many required fields it lacks, and an empty
                    // string counts the same as DBNull. Row numbers are 1-based in view order.
                    foreach (string k in NullFields)
                    {
                        if (row[k] == DBNull.Value || row[k].ToString() == "")
                        {
                            nullYn = true;
                            break;
                        }
                    }
                    if (nullYn)
                        errInfo.Add(string.Format("{0}行有空值", i + 1));
                }
            }

            // 检查重复字段                       
            if (RepeatFields != null)
            {
                Dictionary<string, HashSet<string>> valueDict = new Dictionary<string, HashSet<string>>();
                foreach (string k in RepeatFields.Keys)
                {
                    HashSet<string> v = new HashSet<string>();
                    valueDict.Add(k, v);
                }
                for (int i = 0; i < dv.Count; i++)
                {
                    DataRowView row = dv[i];
                    foreach (string k in RepeatFields.Keys)
                    {
                        // Values are compared as text, so DBNull and "" clash and two empty cells
                        // count as a duplicate. The first occurrence is kept and each later one is
                        // reported: A, B, A, A reports rows 3 and 4.
                        string value = row[k].ToString();
                        if (valueDict[k].Contains(value))
                        {
                            errInfo.Add(string.Format("第{0}行,{1} 不能为重复数据", i + 1, RepeatFields[k]));
                        }
                        else
                            valueDict[k].Add(value);
                    }
                }
            }
            return FunctionsClass.ShowErrForm(errInfo);
        }
        // 取表格的字段对应关系
        public static List<string> GetFieldColDict(DataTable tbl, exGrid exGrid1)
        {
            // The list runs parallel to the grid's columns, with "" for a column whose
            // DataPropertyName is not in the table, so index i can be used for grid column i.
            List<string> tblFields = new List<string>();
            for(int i = 0; i < exGrid1.ColumnCount; i++)
            {
                string f = exGrid1.Columns[i].DataPropertyName;
                if (tbl.Columns.Contains(f))
                    tblFields.Add(f);
                else
                    tblFields.Add("");
            }
           return tblFields;
        }

        /// <summary>
        ///  设置表格中下拉组合框单元栏的值
        /// </summary>
        public static void SetComboCol(DataGridViewComboBoxColumn comboColumn, exGrid.exColPropertyClass exColPr, Dictionary<Int16, string> dict)
        {
            exColPr.ColumnInputType = GridColumnInputType.comboCol;
            exColPr.DisplayValues = dict;
            // With an empty dictionary the column still gets the combo input type but no data
            // source.
            if (dict.Count > 0)
            {
                BindingSource s = new BindingSource();
                s.DataSource = exColPr.DisplayValues;
                comboColumn.ValueMember = "Key";
                comboColumn.DisplayMember = "Value";
                comboColumn.DataSource = s;
            }
            // DisplayStyle Nothing hides the drop-down button while the cell is not being edited.
            comboColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        }

        /// <summary>
        ///  返回放系统字典内容的Dictionary  
        ///  dict:需填充数据的dict 
        ///  field:字段名  nullYn 是否包括空
        /// </summary>
        public static void FillSysDict(Dictionary<Int16, string> dict, string field, bool nullYn = true)
        {
            // The blank entry takes key 0, so a sysData row with code 0 would make Add throw on
            // the duplicate key.
            if (nullYn)
                dict.Add(0, "");
            // Single quotes in field are doubled before it is placed in the literal.
            string sql = "Select code,content From sysData Where field='" + (field == null ? field : field.Replace("'", "''")) + "' Order By code";
            DataTable tbl = DbHelp.FillTable(sql);
            foreach (DataRowView row in tbl.DefaultView)
            {
                Int16 code = Convert.ToInt16(row["code"]);
                dict.Add(code, row["content"].ToString());
            }
        }
        public static Dictionary<Int16, string> GetKqXiangMuDict()
        {
            Dictionary<Int16, string> dict = new Dictionary<Int16, string>();
            // Key 0 again stands for the blank choice, and the texts come from the cached
            // kqInit.KqXiangMuDict, not from the database.
            dict.Add(0, "");
            foreach (Int16 k in kqInit.KqXiangMuDict.Keys)
            { dict.Add(k, kqInit.KqXiangMuDict[k].ShowTxt); }
            return dict;
        }
        public static Dictionary<Int16, KqXiangMuStruct> GetKqXiangMuAllDict()
        {
            Dictionary<Int16, KqXiangMuStruct> dict = new Dictionary<Int16, KqXiangMuStruct>();
            string sql = "Select kqName,kqCode,cqLb,ShowTxt,Color From kqXiangMu Order By kqCode";
            DataTable tbl = DbHelp.FillTable(sql);
            foreach (DataRowView row in tbl.DefaultView)
            {
                KqXiangMuStruct info = new KqXiangMuStruct();
                info.kqCode = Convert.ToInt16(row["kqCode"]);
                info.kqName = row["kqName"].ToString();
                info.ShowTxt = row["ShowTxt"].ToString(); 
                info.cqLb = Convert.ToInt16(row["cqLb"]);
                // Color is stored as a packed ARGB integer, and a null value gives 0, which
                // FromArgb makes fully transparent black. Convert.ToInt16 throws on a DBNull
                // kqCode or cqLb.
                info.kqColor = System.Drawing.Color.FromArgb(GetIntValue(row["Color"]));
                dict.Add(info.kqCode, info);
            }
            return dict;
        }
        public static Dictionary<Int16, string> GetQingJiaDict()
        {
            Dictionary<Int16, string> dict = new Dictionary<Int16, string>();
            // Only rows whose qingjiayn flag is true are listed, after a blank entry at key 0.
            string sql = "Select kqName,kqCode From kqXiangMu  Where qingjiayn Order By kqCode";
            DataTable tbl = DbHelp.FillTable(sql);
            dict.Add(0, "");
            foreach (DataRowView row in tbl.DefaultView)
            {
                Int16 kqCode = Convert.ToInt16(row["kqCode"]);
                dict.Add(kqCode, row["kqName"].ToString());
            }
            return dict;
        }
        public static object ExecuteScalar(string sql)
        {
            // Exceptions reach the caller, unlike ExecuteNonQuery, which returns the message
            // instead.
            using (OleDbCommand cmd = new OleDbCommand(sql, kqInit.conn))
                return cmd.ExecuteScalar();
        }
        public static string ExecuteNonQuery(string sql)
        {
            // Returns null on success and the exception message on failure, so callers test for
            // null, unlike CompactDataBase, which signals success with "".
            string errInfo = null;
            using (OleDbCommand cmd = new OleDbCommand(sql, kqInit.conn))
            {
                try { cmd.ExecuteNonQuery(); }
                catch (Exception err) { errInfo = err.Message; }
            }
            return errInfo;
        } 

    }
}
