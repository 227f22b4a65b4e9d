/*
 * Helpers for grids, combos and dates. MinDate serves as the no-date value: GetDateFromString and
 * GetDateFromValue return it for missing input, and GetValueFromDate and GetStringFromDate turn
 * any date not later than it back into null or "". ShowErrForm shows collected messages in a modal
 * dialog, and AddCol appends a column to an exGrid together with its exColPropertyClass.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using GlControl;
using System.Reflection;


namespace CyveNia
{
    class FunctionsClass
    {
        public static DateTime MinDate = DateTime.Parse("1900-01-01");
               // 返回单元格的值
        public static string GetCellValue(DataGridViewCell cell)
        {
            if (cell.Value != null)
                return cell.Value.ToString();
            else
                return "";
        }
        //  从HHmm中取得DateTime
        public static DateTime GetDateFromHHmm(string HHmm)
        {
            DateTime dt = DateTime.MinValue;
            // A fixed day is prefixed so only the time matters, and "08:30" gives that day at
            // 8:30. Text that fails to parse yields DateTime.MinValue, not MinDate.
            string s = "2000-01-01 " + HHmm;
            DateTime.TryParse(s, out dt);
            return dt;
        }
        //==============================================过程函数
        // 显示出错提示
        public static bool ShowErrForm(List<string> errColl)
        {
            // Returns true with no dialog when the list is empty, and false after the user closes
            // the dialog.
            if (errColl.Count > 0)
            {
                errListForm Frm = new errListForm();
                Frm.ShowErrTxt(errColl);
                Frm.ShowDialog();
                Frm.Dispose();
                return false;
            }
            return true;
        }
        // 填充年份组合框
        public static void FillYearCombo(int startYear, int endYear, ComboBox combo1)
        {
            // With endYear one less than startYear the array is empty. Any lower and the size goes
            // negative, and the allocation throws.
            string[] YearList = new string[endYear - startYear + 1];
            combo1.Items.Clear();
            for (int i = startYear; i <= endYear; i++)
                YearList[i - startYear] = i.ToString();
            combo1.Items.AddRange(YearList);
            // If the current year is outside the range, IndexOf gives -1, and SelectedIndex -1
            // leaves nothing selected.
            int SelIndex = combo1.Items.IndexOf(DateTime.Now.Year.ToString());
            combo1.SelectedIndex = SelIndex;
        }
        public static void FillMonthCombo(ComboBox combo1)
        {
            string[] MonthList = new string[12] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" };
            combo1.Items.Clear();
            combo1.Items.AddRange(MonthList);
            // Month numbers print without a leading zero, matching the items above.
            int SelIndex = combo1.Items.IndexOf(DateTime.Now.Month.ToString());
            combo1.SelectedIndex = SelIndex;
        }        
        //  字符串转成时间
        public static DateTime GetDateFromString(string s)
        {
            DateTime dt = MinDate;
            if (s != null)
            {
                // Strings of seven characters or fewer are treated as no date without parsing, and
                // text that fails to convert also leaves MinDate.
                if (s.Length > 7)
                {
                    try { dt = Convert.ToDateTime(s); }                    
                    catch { }
                }
            }
            return dt;
        }        
        //  DateTime转成Object
        public static object GetValueFromDate(DateTime dt)
        {
            object value = null;
            // The comparison is strict, so MinDate itself maps to null.
            if (dt > MinDate)
                value = dt;
            return value;
        }
        //  DateTime转成yyyy-MM-dd格式
        public static string GetStringFromDate(DateTime dt)
        {
            string value = "";
            if (dt > MinDate)
                value = dt.ToString("yyyy-MM-dd");
            return value;
        }

        public static DateTime GetDateFromValue(object value)
        {
            DateTime dt = (value == null || Convert.IsDBNull(value)) ? MinDate : Convert.ToDateTime(value);
            return dt;

        }
        // 增加DataGridView的刷新速度(增加了双缓冲功能)
        public static void DoubleBuffered(DataGridView dgv, Boolean setting)
        {
            Type dgvType = dgv.GetType();
            // DoubleBuffered is a protected member of Control, reachable from outside the class
            // only through reflection.
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
        public static int GetYYYYMMDD(DateTime dt)
        {
            // Year times 10000 leaves four digits for month times 100 plus day, so the integers
            // sort in the same order as the dates.
            return dt.Year * 10000 + dt.Month * 100 + dt.Day;
        }
        public static DataGridViewColumn AddCol(string ColName, string HeaderText, int ColWidth, GridColumnInputType ColType,
                            List<string> GridFields, exGrid exGrid1)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.ReadOnly = true;
            col.Name = ColName;
            col.DataPropertyName = col.Name;
            col.HeaderText = HeaderText;
            // GridFields, Columns and ExColPros each get one entry here, keeping index i aligned
            // across the three.
            GridFields.Add(col.DataPropertyName);
            exGrid.exColPropertyClass exColPro = new exGrid.exColPropertyClass();
            exColPro.ColumnInputType = ColType;
            col.Width = ColWidth;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            exGrid1.Columns.Add(col);
            exGrid1.ExColPros.Add(exColPro);
            return col;
        }
    }
}
