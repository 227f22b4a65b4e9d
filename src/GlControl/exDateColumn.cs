using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GlControl
{
    /// <summary>
    /// 日期列: shows DateTime values in DateFormat ("yyyy-MM-dd", "yyyy-MM" or "HH:mm") and edits
    /// them with exDateTimePt.
    /// </summary>
    public class exDateColumn : DataGridViewColumn
    {
        // Used by Clone.
        public exDateColumn()
            : this("yyyy-MM-dd")
        {
        }

        public exDateColumn(string dateFormat)
            : base(new exDateCell())
        {
            DateFormat = dateFormat;
        }

        public string DateFormat { get; set; }

        public override object Clone()
        {
            exDateColumn col = (exDateColumn)base.Clone();
            col.DateFormat = DateFormat;
            return col;
        }
    }

    /// <summary>
    /// 日期单元格. On Mono the TextBox cell base installs its own text box instead of
    /// exDateTimePt, and the date is then edited as text.
    /// </summary>
    public class exDateCell : DataGridViewTextBoxCell
    {
        // The column's DateFormat is used, because the grid layout loader overwrites
        // DefaultCellStyle.Format.
        private string DateFormat
        {
            get
            {
                exDateColumn col = OwningColumn as exDateColumn;
                return col == null ? "yyyy-MM-dd" : col.DateFormat;
            }
        }

        public override Type EditType
        {
            get { return typeof(exDateTimePt); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get { return DBNull.Value; }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            exDateTimePt ctl = DataGridView.EditingControl as exDateTimePt;
            if (ctl != null)
            {
                // MinDate stands for "no date".
                ctl.DateFormat = DateFormat;
                ctl.ExValue = Value is DateTime ? (DateTime)Value : ctl.MinDate;
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            cellStyle = new DataGridViewCellStyle(cellStyle);
            cellStyle.Format = DateFormat;
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Empty text, or exDateTimePt left at MinDate, is stored as DBNull.
            exDateTimePt ctl = DataGridView == null ? null : DataGridView.EditingControl as exDateTimePt;
            if (Convert.ToString(formattedValue).Trim() == "" || (ctl != null && ctl.Value == ctl.MinDate))
                return DBNull.Value;
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
