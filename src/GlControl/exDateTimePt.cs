/*
 * Date picker that can also act as a DataGridView editing control, with a borderless masked text
 * box laid over its text area so that dates can be typed. MinDate means no date: a custom format
 * of spaces blanks the picker's own text, and the text box shows the empty mask whenever Value
 * equals MinDate. Typed text is parsed into Value during validation, and OnValueChanged writes
 * Value back into the box in DateFormat. On leaving the control, the value is written to the
 * grid's current cell as a date or as DBNull.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace GlControl
{
    public class exDateTimePt : DateTimePicker, IDataGridViewEditingControl
    {
        DataGridView dataGridView;
        bool valueChanged = false;
        int rowIndex;
        /// <summary>
        /// DateMask is what the box text reads when empty, with prompt characters in place of
        /// digits. It must match the Mask set alongside it, because Validating and OnValueChanged
        /// compare the box text with it.
        /// </summary>
        private MaskedTextBox TxtDate; private string DateMask = "____-__-__";
        private int _dropDownButtonWidth=40;

        /// <summary>
        /// Width left uncovered on the right for the drop-down button. The text box is resized only
        /// if it would stay wider than 10 pixels; a 120-wide control with 40 gives an 80-wide box.
        /// </summary>
        public int DropDownButtonWidth
        {
            get { return _dropDownButtonWidth; }
            set { _dropDownButtonWidth = value;
            if (this.Width - DropDownButtonWidth > 10)
            {
                TxtDate.Width = this.Width - DropDownButtonWidth;
            }
            }

        }

        private string _DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Three formats are recognised, each with its own mask; any other value keeps the previous
        /// mask. For HH:mm the box covers the full width, which covers the button too.
        /// </summary>
        public string DateFormat
        {
            get { return _DateFormat; }
            set
            {
                _DateFormat = value;
                TxtDate.Width = this.Width - DropDownButtonWidth;

                if (_DateFormat == "yyyy-MM-dd")
                {
                    TxtDate.Mask = "0000-00-00";
                    DateMask = "____-__-__";
                }
                else if ((_DateFormat == "yyyy-MM"))
                {
                    TxtDate.Mask = "0000-00";
                    DateMask = "____-__";
                }
                else if ((_DateFormat == "HH:mm"))
                {
                    TxtDate.Mask = "00:00";
                    DateMask = "__:__";
                    TxtDate.Width = this.Width;
                }
            }
        }
        private DateTime _exValue;

        /// <summary>
        /// Holds the last value written to the grid cell. Value is updated only for dates from
        /// MinDate up to, but not including, MaxDate; other dates are kept here alone.
        /// </summary>
        public DateTime ExValue
        {
            get { return _exValue; }
            set
            {
                _exValue = value;
                if (value >= this.MinDate && value < this.MaxDate)
                {
                    this.Value = value;

                }
            }
        }

        public exDateTimePt()
        {
            this.Format = DateTimePickerFormat.Custom;//自定义格式
            // This lower bound also serves as the no-date marker throughout the class.
            this.MinDate = DateTime.Parse("1900-01-01");
            // A format of spaces hides the picker's own text, so only the masked box shows a date.
            this.CustomFormat = "          ";
            SetDateTxtBox();
        }
        /// <summary>
        /// The box sits at (1,1) inside the border and is anchored on all sides so it resizes with
        /// the control. Removing each handler before adding it keeps one subscription for each.
        /// </summary>
        void SetDateTxtBox()
        {
            TxtDate = new MaskedTextBox();
            TxtDate.Height = this.Height;
            TxtDate.Width = this.Width - DropDownButtonWidth;
            TxtDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TxtDate.Location = new System.Drawing.Point(1, 1);
            TxtDate.Mask = "0000-00-00";           
            // With prompts and literals included, an empty box's Text equals DateMask exactly.
            TxtDate.TextMaskFormat=MaskFormat.IncludePromptAndLiterals;
            TxtDate.Visible = true;
            TxtDate.Anchor = ((AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                 | System.Windows.Forms.AnchorStyles.Left)
                                 | System.Windows.Forms.AnchorStyles.Right)));

            TxtDate.Validating -= TxtDate_Validating;
            TxtDate.Validating += TxtDate_Validating;
            TxtDate.GotFocus -= TxtDate_GotFocus;
            TxtDate.GotFocus += TxtDate_GotFocus;
            TxtDate.Validated += TxtDate_Validated;
            TxtDate.LostFocus += TxtDate_LostFocus;
            this.Controls.Add(TxtDate);
        }

        /// <summary>
        /// Blank mask clears the date to MinDate; unparsable text, or a date past MaxDate, is
        /// reverted to the current date or to the blank mask; a parsed date only replaces Value
        /// when it is later than MinDate.
        /// </summary>
        void TxtDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (TxtDate.Text == DateMask)
            {
                if (Value != MinDate)
                {
                    Value = MinDate;
                }
            }
            else
            {
                DateTime tTime;
                if (!DateTime.TryParse(TxtDate.Text, out tTime) || tTime > MaxDate)
                {
                    if (Value != MinDate)
                    {
                        // Reverts the box to the current Value formatted with DateFormat.
                        TxtDate.Text = Value.ToString(this.DateFormat);
                    }
                    else
                    { TxtDate.Text = DateMask; }
                }
                else
                {
                    if (tTime > MinDate)
                    {

                        if (Value != tTime)
                        {
                            Value = tTime;
                        }
                    }
                }
            }
        }

        void TxtDate_Validated(object sender, EventArgs e)
        {
        }

        void TxtDate_LostFocus(object sender, EventArgs e)
        {
        }

        void TxtDate_GotFocus(object sender, EventArgs e)
        {
            TxtDate.SelectAll();
        }

        private string FormatValue()
        {
            return this.Value.ToString(this.DateFormat);
        }

        /// <summary>
        /// Focus given to the picker moves to the text box, so typing goes into the mask.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            TxtDate.Focus();
        }
        /// <summary>
        /// Keeps the box in step with Value and skips the assignment when the text already matches.
        /// Setting valueChanged tells the grid that the editing control has a change.
        /// </summary>
        protected override void OnValueChanged(EventArgs eventargs)
        {

            if (Value != MinDate)
            {
                String value = FormatValue();
                if (TxtDate.Text != value)
                {
                    TxtDate.Text = value;
                }
            }
            else
            {
                if (TxtDate.Text != DateMask)
                {
                    TxtDate.Text = DateMask;
                }
            }
            valueChanged = true;
            base.OnValueChanged(eventargs);

        }
        /// <summary>
        /// The typed text is validated first, so it has reached Value before Value is compared with
        /// ExValue. The cell is written only when they differ: MinDate becomes DBNull, and for
        /// yyyy-MM the day is first moved to 1, so day 17 becomes day 1 of the same month.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            this.TxtDate_Validating(null, null);
            if (EditingControlDataGridView != null)
            {
                if (ExValue != this.Value)
                {
                    ExValue = this.Value;
                    if (EditingControlDataGridView.CurrentCell != null)
                    {
                        if (Value == MinDate)
                        {
                            EditingControlDataGridView.CurrentCell.Value = System.DBNull.Value;
                        }
                        else
                        {
                            if (this.DateFormat == "yyyy-MM")
                            {
                                if (this.Value.Day != 1)
                                {
                                    // Builds a year-month-01 string and parses it back, which also
                                    // drops any time of day; this assignment raises OnValueChanged
                                    // again.
                                    this.Value = Convert.ToDateTime(Value.Year.ToString() + "-" + Value.Month.ToString() + "-01");
                                }
                            }

                            EditingControlDataGridView.CurrentCell.Value = Value;
                        }
                    }
                }
            }
            base.OnLeave(e);
        }
        protected override void OnValidated(EventArgs e)
        {

            base.OnValidated(e);
        }
        #region IDataGridViewEditingControl 成员

        public object EditingControlFormattedValue
        {
            get
            {
                // MinDate stands for no date, so it is given as empty text.
                return Value == MinDate ? "" : FormatValue();
            }
            set
            {
                if (value is string)
                {
                    string str = value.ToString();
                    System.DateTime tTime;
                    // Empty or unparsable strings, or a date past MaxDate, leave Value unchanged.
                    if (str != "" && System.DateTime.TryParse(str, out tTime) && tTime <= MaxDate)
                    { this.Value = tTime; }
                }
            }
        }

        /// <summary>
        /// Returns the same text as EditingControlFormattedValue, whatever the context.
        /// </summary>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;

        }

        /// <summary>
        /// Only the font and the calendar colours are taken from the cell style.
        /// </summary>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;

        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Let the DateTimePicker handle the keys listed.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    // Any other key goes to the control only when the grid does not want it.
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            selectAll = true;
        }

        /// <summary>
        /// The control is not moved or resized when its value changes.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        /// <summary>
        /// Set by OnValueChanged, and read and reset by the grid through this property.
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        /// <summary>
        /// The editing panel shows this control's own cursor.
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get
            {
                return base.Cursor;
            }
        }

        #endregion


    }
}
