// Stand-in for the Jet OLE DB 4.0 Excel 8.0 driver (Extended Properties='Excel 8.0;HDR=YES'),
// which Mono does not have. OleDbConnection routes Excel connections here and the .xls (BIFF8)
// is read and written through NPOI HSSF. Only the statements the program sends are understood:
// Create Table [name$] (...), Insert Into [name$](...) Values (...) and Select * From [name$].
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    internal class JetExcelBook
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private readonly string path;
        private readonly HSSFWorkbook book;
        private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
        private bool changed;

        public JetExcelBook(string path)
        {
            this.path = path;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                book = new HSSFWorkbook(fs);
        }

        /// <summary>
        /// Only the Create Table and Insert Into shapes are matched here. Any other statement that
        /// the Jet driver would run throws NotSupportedException in this stub.
        /// </summary>
        public int ExecuteNonQuery(string sql, IList<object> values)
        {
            Match m = Regex.Match(sql, @"^\s*Create\s+Table\s+\[(.+?)\$\]\s*\((.*)\)\s*$", Opt);
            if (m.Success)
            {
                // The template's empty sheet of that name is reused; the field names become row 1.
                ISheet sheet = book.GetSheet(m.Groups[1].Value) ?? book.CreateSheet(m.Groups[1].Value);
                IRow header = sheet.CreateRow(0);
                int col = 0;
                foreach (string def in m.Groups[2].Value.Split(','))
                {
                    // A field is "name type"; the name may hold spaces, the type is the last word.
                    string d = def.Trim();
                    if (d == "") continue;
                    header.CreateCell(col++).SetCellValue(Unbracket(d.Substring(0, d.LastIndexOf(' '))));
                }
                changed = true;
                return 0;
            }
            m = Regex.Match(sql, @"^\s*Insert\s+Into\s+\[(.+?)\$\]\s*\((.*)\)\s*Values\s*\((.*)\)\s*$", Opt);
            if (!m.Success)
                throw new NotSupportedException("JetExcelBook: " + sql);
            ISheet s = GetSheet(m.Groups[1].Value);
            IRow head = s.GetRow(s.FirstRowNum);
            IRow row = s.CreateRow(s.LastRowNum + 1);
            string[] names = m.Groups[2].Value.Split(','), vals = m.Groups[3].Value.Split(',');
            int p = 0;
            for (int i = 0; i < names.Length; i++)
            {
                // Values are '?' (taken from values in order), null, or an inline number.
                string v = vals[i].Trim();
                // A value must be '?', null, empty or a plain number. A quoted text literal, which
                // the Jet driver accepts, makes double.Parse throw in this stub.
                object value = v == "?" ? values[p++]
                    : v == "" || v.Equals("null", StringComparison.OrdinalIgnoreCase) ? null
                    : (object)double.Parse(v, CultureInfo.InvariantCulture);
                if (value == null || value == DBNull.Value) continue;
                ICell cell = row.CreateCell(ColumnIndex(head, Unbracket(names[i])));
                if (value is string) cell.SetCellValue((string)value);
                else if (value is bool) cell.SetCellValue((bool)value);
                else if (value is DateTime)
                {
                    DateTime dt = (DateTime)value;
                    cell.SetCellValue(dt);
                    cell.CellStyle = DateStyle(dt.TimeOfDay == TimeSpan.Zero ? "yyyy-mm-dd" : "yyyy-mm-dd hh:mm:ss");
                }
                else cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            changed = true;
            return 1;
        }

        /// <summary>
        /// HDR=YES: the first non-empty row names the columns (F1, F2... when blank or repeated).
        /// A column whose values are all of one type (string, double, DateTime, bool) gets that
        /// type, a mixed column gets text. Entirely empty rows are skipped.
        /// </summary>
        public void Fill(string sql, DataTable table)
        {
            // Only a bare Select * From [sheet$] is matched. A column list, Where or Order By,
            // which the Jet driver accepts, throws NotSupportedException here.
            Match m = Regex.Match(sql, @"^\s*Select\s+\*\s+From\s+\[(.+?)\$\]\s*$", Opt);
            if (!m.Success)
                throw new NotSupportedException("JetExcelBook: " + sql);
            ISheet sheet = GetSheet(m.Groups[1].Value);
            int c0 = int.MaxValue, c1 = 0;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || row.FirstCellNum < 0) continue;
                c0 = Math.Min(c0, row.FirstCellNum);
                c1 = Math.Max(c1, row.LastCellNum);
            }
            List<object[]> rows = new List<object[]>();
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum && c0 < c1; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                object[] vals = new object[c1 - c0];
                bool empty = true;
                for (int c = c0; c < c1; c++)
                {
                    vals[c - c0] = CellValue(row.GetCell(c));
                    empty &= vals[c - c0] == DBNull.Value;
                }
                if (!empty) rows.Add(vals);
            }
            if (rows.Count == 0) return;
            DataColumn[] cols = new DataColumn[c1 - c0];
            List<string> taken = new List<string>();
            for (int c = 0; c < cols.Length; c++)
            {
                string name = Convert.ToString(rows[0][c]);
                if (name == "" || taken.Contains(name.ToLower())) name = "F" + (c + 1);
                taken.Add(name.ToLower());
                Type type = null;
                // The type is chosen from every data row, not from a sample of leading rows as the
                // Jet driver does by default.
                for (int r = 1; r < rows.Count; r++)
                {
                    if (rows[r][c] == DBNull.Value) continue;
                    Type t = rows[r][c].GetType();
                    type = type == null || type == t ? t : typeof(string);
                }
                cols[c] = table.Columns.Contains(name) ? table.Columns[name] : table.Columns.Add(name, type ?? typeof(string));
            }
            for (int r = 1; r < rows.Count; r++)
            {
                DataRow dr = table.NewRow();
                for (int c = 0; c < cols.Length; c++)
                {
                    object v = rows[r][c];
                    dr[cols[c]] = cols[c].DataType == typeof(string) && v != DBNull.Value ? Convert.ToString(v) : v;
                }
                table.Rows.Add(dr);
                dr.AcceptChanges();
            }
        }

        public void Close()
        {
            if (!changed) return;
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                book.Write(fs);
            changed = false;
        }

        private ISheet GetSheet(string name)
        {
            ISheet sheet = book.GetSheet(name);
            if (sheet == null)
                throw new InvalidOperationException("Microsoft Jet 数据库引擎找不到对象'" + name + "$'。");
            return sheet;
        }

        private static int ColumnIndex(IRow head, string name)
        {
            for (int c = 0; head != null && c < head.LastCellNum; c++)
            {
                ICell cell = head.GetCell(c);
                if (cell != null && string.Equals(cell.ToString(), name, StringComparison.OrdinalIgnoreCase))
                    return c;
            }
            throw new InvalidOperationException("INSERT INTO 语句包含未知字段名称 '" + name + "'。");
        }

        private static string Unbracket(string name)
        {
            name = name.Trim();
            return name.StartsWith("[") && name.EndsWith("]") ? name.Substring(1, name.Length - 2) : name;
        }

        private ICellStyle DateStyle(string format)
        {
            ICellStyle style;
            if (!styles.TryGetValue(format, out style))
            {
                style = book.CreateCellStyle();
                style.DataFormat = book.CreateDataFormat().GetFormat(format);
                styles[format] = style;
            }
            return style;
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null) return DBNull.Value;
            switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue == "" ? (object)DBNull.Value : cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return DBNull.Value;
            }
        }
    }
}
