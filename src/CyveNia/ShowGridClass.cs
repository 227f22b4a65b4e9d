/*
 * Builds an exGrid's columns and headers from a spreadsheet layout file. The last sheet row names
 * one table field per sheet column, each wrapped in one character on each side, and the rows above
 * it form the header. FillGridFromReport matches those names against the DataTable and asks
 * MakeGridColumn for a column suited to each field's type. SetGridHeaders then copies header text,
 * merges, row heights, fonts, alignment and widths from the sheet. SpecialComboxCols, set
 * beforehand, turns Int16 fields into combo columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GlControl;
using System.Data;
using xlsPrint;
using xlsPrint.myClass;
using System.Drawing;

namespace CyveNia
{
    /// <summary>
    ///如果需要特殊设置一些列，先设置具体情况,否则自动
    ///SpecialCols 存放需要专用数据库的列
    /// </summary>
    class ShowGridClass
    {
        /// <summary>
        /// Keys must be lower case, since lookups use colName.ToLower(), and each value maps codes
        /// to display text.
        /// </summary>
        public Dictionary<string, Dictionary<short, string>> SpecialComboxCols { set; get; }

        // 创建表格字段的显示方式，需要块中确定,特殊处理一些列
        private DataGridViewColumn MakeGridColumn(DataTable tb, ref exGrid exGrid1, string colName, 
                Dictionary<string, GridColumnInputType> specialCols)
        {
            // One exColPropertyClass is appended to ExColPros on every call, even when no column
            // type fits and null is returned.
            DataGridViewColumn col = null;
            Type colType = tb.Columns[colName].DataType;
            exGrid.exColPropertyClass exColPro = new exGrid.exColPropertyClass();
            if (colType == typeof(DateTime))
            {
                // Dates show as year-month-day unless specialCols asks for a month-only or
                // time-only format for this name.
                col = new exDateColumn("yyyy-MM-dd");
                // 是否只显示月份
                if (specialCols !=null && specialCols.ContainsKey(colName))
                {
                    if (specialCols[colName] == GridColumnInputType.yyyymmColumn)
                    {
                        exColPro.ColumnInputType = GridColumnInputType.yyyymmColumn;
                        col = new exDateColumn("yyyy-MM");
                    }
                    else if (specialCols[colName] == GridColumnInputType.hhmmColumn)
                    {
                        exColPro.ColumnInputType = GridColumnInputType.hhmmColumn;
                        col = new exDateColumn("HH:mm");
                    }
                }
            }
            else if (colType == typeof(Single))
            {
                exColPro.ColumnInputType = GridColumnInputType.Single;
                exColPro.ColMaxLength = 12;
                col = new DataGridViewTextBoxColumn();
            }
            else if (colType == typeof(Double))
            {
                exColPro.ColumnInputType = GridColumnInputType.Double;
                exColPro.ColMaxLength = 15;
                col = new DataGridViewTextBoxColumn();
            }
            else if (colType == typeof(decimal))
            {
                exColPro.ColumnInputType = GridColumnInputType.Decimal;
                exColPro.ColMaxLength = 15;
                col = new DataGridViewTextBoxColumn();
            }
            else if (colType == typeof(Int32))
            {
                exColPro.ColMaxLength = 12;
                exColPro.ColumnInputType = GridColumnInputType.intCol;
                col = new DataGridViewTextBoxColumn();
            }
            else if (colType == typeof(byte))
            {
                exColPro.ColMaxLength = 3;
                exColPro.ColumnInputType = GridColumnInputType.intCol;
                col = new DataGridViewTextBoxColumn();
            }
            else if (colType == typeof(Int16))
            {
                // Int16 fields have three outcomes. A non-empty dictionary gives a combo bound to
                // it by Key and Value, an empty one gives a read-only integer text column, and no
                // entry gives an editable integer text column.
                Dictionary<Int16, string> DisplayValues = null;
                if (SpecialComboxCols != null && SpecialComboxCols.ContainsKey(colName.ToLower()))
                { DisplayValues = SpecialComboxCols[colName.ToLower()]; }
                if (DisplayValues != null)
                {
                    if (DisplayValues.Count > 0)
                    {
                        exColPro.ColumnInputType = GridColumnInputType.comboCol;                       
                        exColPro.DisplayValues = DisplayValues;
                        BindingSource s = new BindingSource();
                        s.DataSource = exColPro.DisplayValues;
                        col = new DataGridViewComboBoxColumn
                        {
                            DataSource = s,
                            DisplayMember = "Value",
                            ValueMember = "Key",
                            DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing
                        };
                    }
                    else
                    {
                        exColPro.ColMaxLength = 5;
                        exColPro.ColumnInputType = GridColumnInputType.intCol;
                        col = new DataGridViewTextBoxColumn();
                        col.ReadOnly = true;
                    }
                }
                else
                {
                    exColPro.ColMaxLength = 12;
                    exColPro.ColumnInputType = GridColumnInputType.intCol;
                    col = new DataGridViewTextBoxColumn();
                }
            }
            else if (colType == typeof(Boolean))
            {
                exColPro.ColumnInputType = GridColumnInputType.BoolCol;
                col = new DataGridViewCheckBoxColumn();
            }
            // ==============特殊字段默认显示                   
            else if (colType == typeof(string) && (specialCols != null) && specialCols.ContainsKey(colName)
                && specialCols[colName] == GridColumnInputType.yyyymmColumn)
            {
                if (specialCols[colName] == GridColumnInputType.yyyymmColumn)
                {
                    exColPro.ColumnInputType = GridColumnInputType.yyyymmColumn;
                    col = new DataGridViewTextBoxColumn();
                }
            }
            else if (colType == typeof(string))
            {
                exColPro.ColumnInputType = GridColumnInputType.TextColumm;
                // MaxLength comes from the loaded schema, and a table filled without FillSchema
                // reports -1 here.
                exColPro.ColMaxLength = tb.Columns[colName].MaxLength;
                col = new DataGridViewTextBoxColumn();
            }
            // A type not listed here, such as Int64, leaves col null, and FillGridFromReport then
            // puts in a plain text column bound to the field.
            exGrid1.ExColPros.Add(exColPro);
            if (col != null)
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            return col;
        }
        /// <summary>
        /// 去掉首尾字符取出字段名(小写)
        /// </summary>
        public string GetFieldName(string fn)
        {
            // Drops the first and last character and lower-cases the rest, so [Hours] gives hours.
            // Text of two characters or fewer gives null.
            string rt = null;
            if (fn.Length > 2)
                rt = fn.Substring(1, fn.Length-2);
            rt = rt == null ? rt : rt.ToLower();
            return rt;
        }
        /// <summary>
        /// 按照excel文件建立表格
        /// </summary>
        public bool FillGridFromReport(string GridViewFile, ref exGrid exGrid1, DataTable tb, 
                    Dictionary<string, GridColumnInputType> specialCols, bool GridViewYn = true)
        {
            SheetClass rpt = new SheetClass();
            rpt.LoadXlsToPrint = false;
            rpt.OpenXml(GridViewFile);           
            // 清空显示字段
            exGrid1.Columns.Clear();
            exGrid1.ExColPros.Clear();
            // At least two rows are needed: one or more header rows above the row of field names.
            if (rpt.RowsCount > 1)
            {
                // 取现有的字段
                Dictionary<string, string> existFields = new Dictionary<string, string>();
                foreach ( DataColumn cl in tb.Columns)
                {
                    // Keys are lower case, so sheet names match table columns without regard to
                    // case; values keep the table's spelling for the column Name, which Mono looks
                    // up case-sensitively (Columns["WorkingHours"]). Add throws if two column names
                    // differ only in case.
                    existFields.Add(cl.ColumnName.ToLower(), cl.ColumnName);
                } 
                // 取显示报表的字段和列名,分析出属于exGrid的报表定义格式
                for (int i = 1; i <= rpt.ColsCount; i++)
                {
                    // The field names come from the last sheet row, one per sheet column, so grid
                    // column i-1 corresponds to sheet column i.
                    string name = GetFieldName(rpt.Cells(rpt.RowsCount, i).Text);
                    DataGridViewColumn col = null;                   
                    if (name!= null && existFields.ContainsKey(name))
                        col = MakeGridColumn(tb, ref exGrid1, name, specialCols);
                    // 如果字段名错误,这时形成一个只读文本列
                    if (col == null)
                        col = new DataGridViewTextBoxColumn();
                    // A matched column takes the table's spelling as its Name. An unmatched one
                    // keeps the lower-case text and is made read-only with no DataPropertyName, so
                    // it stays unbound.
                    if ( name != null )
                        col.Name = existFields.ContainsKey(name) ? existFields[name] : name;
                    if (name != null && existFields.ContainsKey(name))
                        col.DataPropertyName = name;
                    else
                        col.ReadOnly = true;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    // 增加列
                    exGrid1.Columns.Add(col);
                }
                exGrid1.DataSource = null;
                SetGridHeaders(ref exGrid1, rpt);
                return true;
            }
            return false;
        }        

        //设置Grid的表头、样式和列宽
        private void SetGridHeaders(ref exGrid exGrid1, SheetClass rpt)
        {                                                      
            // 如果有表头的设置
            exGrid1.exHeader.exHeaderRows = rpt.RowsCount - 1;
            // Every sheet row above the field row is a header row. A single one (RowsCount 2)
            // becomes plain HeaderText; with more, the texts are cleared and exHeader draws them
            // instead.
            for (int j = 0; j < exGrid1.ColumnCount; j++)
            {
                if (rpt.RowsCount > 2)
                    exGrid1.Columns[j].HeaderText = "";
                else
                    exGrid1.Columns[j].HeaderText = rpt.Cells(1,( j + 1)).Text;
            }
            if (rpt.RowsCount > 2)
            {
                // Sheet rows and columns are 1-based and exHeader indexes are 0-based, hence i - 1
                // and j - 1. Only the main cell of a merge passes its across and down spans.
                for (int i = 1; i < rpt.RowsCount; i++)
                {                    
                    for (int j = 1; j <= rpt.ColsCount; j++)
                    {
                        Cell tCell = rpt.Cells(i,j);
                        exGrid1.exHeader.exSetHeaderText(i - 1, j - 1, tCell.Text);
                        // 如果有合并格
                        if (tCell.Merge.Merge == xlsPrint.myEnum.MergeType.MergeYes_Main)
                        exGrid1.exHeader.exSetHeaderCellMerge(i - 1, j - 1, tCell.Merge.MergeAcross, tCell.Merge.MergeDown);
                    }
                }
                for (int i =0;i < exGrid1.exHeader.exHeaderRows;i++)
                    exGrid1.exHeader.exSetHeaderRowHeight(i, (int)rpt.RowHeights(i + 1)); 
            }
            else
            {
                 // With one header row, its sheet height sets the standard header height.
                 exGrid1.ColumnHeadersHeight=Convert.ToInt32(rpt.RowHeights(1));
            }
            //设置默认字体，转入DataGridCellStyle中
            // 表格默认字体
            DataGridViewCellStyle cellStyle = exGrid1.DefaultCellStyle;
            MyCellStyle xlsStyle = rpt.DefaultStyle;
            SetCellStyle(ref cellStyle, ref xlsStyle);
            // 各列默认字体
            for (int i = 1; i <= rpt.ColsCount; i++)
            {
                // Each column's font, color, format and alignment come from its cell in the
                // field-name row, overriding the grid default set just above.
                Cell fieldCell = rpt.Cells(rpt.RowsCount,i);
                DataGridViewColumn gridCol = exGrid1.Columns[i - 1];
                cellStyle = gridCol.DefaultCellStyle;
                xlsStyle = fieldCell.Style;
                SetCellStyle(ref cellStyle, ref xlsStyle);
            }
            // Widths are assigned from the sheet's column widths by position.
            for (int i = 0; i < exGrid1.ColumnCount; i++)
                exGrid1.Columns[i].Width = Convert.ToInt32(rpt.ColWidths(i + 1));
        }
        private void SetCellStyle(ref DataGridViewCellStyle CellStyle, ref MyCellStyle xlsStyle)
        {
            // Font, color and number format are always replaced, overwriting any earlier values in
            // the style passed in.
            CellStyle.Font = new Font(xlsStyle.CellFont.FontName, xlsStyle.CellFont.FontSize, xlsStyle.CellFont.Style);
            CellStyle.ForeColor = xlsStyle.CellFont.ForeColor;
            CellStyle.Format = xlsStyle.NumberFormat;
            // BottomCenter stands whenever the sheet style carries no alignment.
            CellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;

            if (xlsStyle.Alignment.yn)
            {
                int i = 0;
                int j = 0;
                // DataGridViewContentAlignment uses one bit per position: a row factor of 1, 16 or
                // 256 for top, middle and bottom, multiplied by 1, 2 or 4 for left, center and
                // right.
                switch (xlsStyle.Alignment.StrFormat.LineAlignment)
                {
                    case System.Drawing.StringAlignment.Near:
                        j = 0x01;
                        break;
                    case System.Drawing.StringAlignment.Center:
                        j = 0x10;
                        break;
                    case System.Drawing.StringAlignment.Far:
                        j = 0x100;
                        break;
                }
                // StringAlignment Near, Center and Far are 0, 1 and 2, so doubling gives 0, 2 and
                // 4, with 0 raised to 1. Center/Center gives 2 × 16 = 32, MiddleCenter, and
                // Far/Far gives 4 × 256 = 1024, BottomRight.
                i = ((int)xlsStyle.Alignment.StrFormat.Alignment) * 2;
                if (i == 0)
                {
                    i = 1;
                }                
                CellStyle.Alignment = (DataGridViewContentAlignment)(i * j);
            }
        }
    }
}
