/*
 * Extends the WinForms DataGridView into a data-entry grid with multi-row merged column headers,
 * numbered row headers, per-column input rules, a batch undo stack, clipboard copy and paste,
 * fill-down and increment commands, a find dialog, right-click style and sort menus, and export to
 * an .xls file. Most typed behaviour reads ExColPros, one exColPropertyClass per column matched by
 * index, so that list needs an entry for every column that is edited, converted or exported.
 * Typing, paste, delete, fill-down and increment each push the affected cells' old values onto the
 * gridUndo held in the private gridEdit, one batch per action, and Ctrl+Z pops one batch; removing
 * rows empties that stack. Text becomes a cell value through ConverCellValue, which validation,
 * paste and the combo value push all share. The grid does not sort by itself: the sort menu items
 * and exSortCol store a column and direction and raise exGridSort for a handler to act on.
 */
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data.OleDb;
using System.Linq;

namespace GlControl
{
    public class exGrid : System.Windows.Forms.DataGridView
    {
        #region  GridSetSortDelegate：声明了表格排序委托

        /// <summary>
        /// Handlers receive the column index and a direction code, 1 for ascending and 2 for
        /// descending, the same codes kept in ExSortDirection.
        /// </summary>
        public delegate void exGridSortDelegate(int colIndex, int sort);

        /// <summary>
        /// Backing field of exGridSort; it is null while no handler is attached, which is why every
        /// place that raises it checks for null first.
        /// </summary>
        private exGridSortDelegate GridSortDelegate;

        public event exGridSortDelegate exGridSort
        {
            // Adds the handler without a lock: it combines against a snapshot of the field and
            // swaps the result in only if the field still holds that snapshot, retrying otherwise,
            // so two threads subscribing at once both end up in the invocation list.
            add
            {
                exGridSortDelegate current = GridSortDelegate;
                exGridSortDelegate expected;
                do
                {
                    expected = current;
                    exGridSortDelegate updated = (exGridSortDelegate)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref GridSortDelegate, updated, expected);
                } while
                    ((current != expected));
            }
            // Removal uses the same compare-and-swap retry; removing a handler that was never
            // added leaves the list unchanged, and removing the last one sets the field back to
            // null.
            remove
            {
                exGridSortDelegate current = GridSortDelegate;
                exGridSortDelegate expected;
                do
                {
                    expected = current;
                    exGridSortDelegate updated = (exGridSortDelegate)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref GridSortDelegate, updated, expected);
                } while
                    ((current != expected));
            }
        }

        #endregion

        #region ExGridPasting：表格粘帖时
        /// <summary>
        /// Shared by exGridPasting and exGridDelete: the handler gets the grid, the column and row,
        /// and the text involved, and can set CancelYn to true to keep that cell from being written
        /// or cleared.
        /// </summary>
        public delegate void exGridCellChangeValueDele(object sender, int Col, int Row, string value, ref bool CancelYn);

        /// <summary>
        /// Raised by WriteCellValue once for each visible, editable target cell of a paste, before
        /// the pasted text is converted or written.
        /// </summary>
        public event exGridCellChangeValueDele exGridPasting;
        #endregion

        #region exGridPasteDataAddRow
        /// <summary>
        /// 当粘贴数据行大于表格现有行数时,发生此事件.
        /// </summary>
        public delegate void exGridPasteDataAddRowDelegate(int DataLength, int RowIndex);
        /// <summary>
        /// Backing field of exGridPasteDataAddRow, raised by exGridPaste with the number of pasted
        /// lines and the row the paste starts at, so a handler can add rows before target cells are
        /// collected.
        /// </summary>
        private exGridPasteDataAddRowDelegate PasteDataAddRowDelegate;
        /// <summary>
        /// 当粘贴数据行大于表格现有行数时,发生此事件.
        /// </summary>
        public event exGridPasteDataAddRowDelegate exGridPasteDataAddRow
        {
            add
            {
                exGridPasteDataAddRowDelegate current = PasteDataAddRowDelegate;
                exGridPasteDataAddRowDelegate expected;
                do
                {
                    expected = current;
                    exGridPasteDataAddRowDelegate updated = (exGridPasteDataAddRowDelegate)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref PasteDataAddRowDelegate, updated, expected);
                } while
                    ((current != expected));
            }
            remove
            {
                exGridPasteDataAddRowDelegate current = PasteDataAddRowDelegate;
                exGridPasteDataAddRowDelegate expected;
                do
                {
                    expected = current;
                    exGridPasteDataAddRowDelegate updated = (exGridPasteDataAddRowDelegate)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref PasteDataAddRowDelegate, updated, expected);
                } while
                    ((current != expected));
            }
        }
        #endregion

        #region exGridDelete
        /// <summary>
        /// Raised by exDeleteCellsValue for each selected combo or editable cell, with the cell's
        /// current value as text; setting CancelYn keeps that value.
        /// </summary>
        public event exGridCellChangeValueDele exGridDelete;
        #endregion

        #region 构造函数
        /// <summary>
        /// The header helper is linked back to this grid first, since its height and column lookups
        /// go through Grid. VirtualMode makes the grid raise its cell-value notifications for
        /// unbound cells, and OnCellValuePushed hooks the pushed one.
        /// </summary>
        public exGrid()
        {
            exHeader.Grid = this;
            DefaultCellStyle.SelectionBackColor = Color.FromArgb(169, 178, 202);
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(169, 178, 202);
            // Double buffering with all painting done in the paint message keeps the custom header
            // and row-number painting from flickering while scrolling.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
            InitMenu();
            TopLeftHeaderCell.Value = "行号";
            TopLeftHeaderCell.ToolTipText = "左键点我全选,右键点我设置表格样式";
            // With this mode the clipboard text includes header text when whole rows or columns
            // are selected; exGridCopy takes its text from GetClipboardContent and so follows this
            // setting.
            ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
            // Visual styles are turned off so the header alignment and selection colour set above
            // are used instead of the system theme's header look.
            EnableHeadersVisualStyles = false;
            VirtualMode = true;
            // The grid has its own binding context. Otherwise, on Mono, the first combo cell edited
            // creates the form's context, and that change rebinds the grid, which ends the edit and
            // moves the current cell.
            BindingContext = new BindingContext();
        }

        /// <summary>
        /// Re-applies the selection colour and header alignment that the constructor sets, for
        /// callers that have replaced the default styles since construction.
        /// </summary>
        public void SetGridStyle()
        {
            DefaultCellStyle.SelectionBackColor = Color.FromArgb(169, 178, 202);
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(169, 178, 202);
        }
        #endregion

        #region DataGridView相关属性定义

        /// <summary>
        /// Set true whenever ExDataView is given a non-null view and false when it is set to null;
        /// HaveDataViewYn can also be assigned on its own.
        /// </summary>
        private bool _HaveDataViewYn = false;

        /// <summary>
        /// DataGridView是否采用DataView进行数据绑定
        /// </summary>
        public bool HaveDataViewYn
        {
            get { return _HaveDataViewYn; }
            set { _HaveDataViewYn = value; }
        }

        private DataView _exDataView;
        /// <summary>
        /// exDataView
        /// </summary>
        public DataView ExDataView
        {
            get { return _exDataView; }
            set
            {
                _exDataView = value;
                _HaveDataViewYn = (_exDataView == null) ? false : true;
            }
        }

        #endregion

        #region exHeaderRows:列标题行数
        /// <summary>
        /// Created together with the grid; the constructor then assigns its Grid, which
        /// exHeaderRows, the height setters and the painting code all read.
        /// </summary>
        private exGridHeader _exHeader = new exGridHeader();
        /// <summary>
        /// exHeader
        /// </summary>
        public exGridHeader exHeader
        {
            get { return _exHeader; }
        }

        /// <summary>
        /// 列标题宽度改变时发生的事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            // A merged header block is drawn across the columns to the right of its base column,
            // so when a column inside a block changes width, the header cells from the block's
            // base column up to the resized column are invalidated and the block is redrawn at its
            // new width.
            int colIndex = e.Column.Index;
            if (exHeader.exHeaderRows > 1)
            {
                // One flag per column, so a column that lies under merged cells in several header
                // rows is invalidated only once. Example: a block based at column 2 covering
                // columns 2 to 4, with column 4 resized, invalidates the headers of columns 2 and
                // 3; column 4 repaints through the base call.
                bool[] updatedCols = new bool[this.ColumnCount];
                for (int row = 0; row < exHeader.exHeaderRows; row++)
                {
                    exHeaderCell cell = exHeader.HeaderCells[row][colIndex];
                    if (cell.Merge == MergeType.MergeYes_child)
                    {
                        for (int i = cell.MergeBaseCellCol; i < colIndex; i++)
                        {
                            if (!updatedCols[i])
                            {
                                this.InvalidateCell(this.Columns[i].HeaderCell);
                                updatedCols[i] = true;
                            }
                        }
                    }
                }
            }
            base.OnColumnWidthChanged(e);
        }
        #endregion

        #region OnCellPainting
        /// <summary>
        /// DataGridView单元格绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            int row = e.RowIndex;
            // With more than one header row every column header cell is painted by
            // exHeader.exDrawCell and default painting is skipped; the top-left corner cell,
            // column -1, keeps the grid's own painting.
            if (exHeader.exHeaderRows > 1)
            {
                if (row == -1 && e.ColumnIndex != -1)
                {
                    e.Handled = true;
                    exHeader.exDrawCell(e);
                }
            }

            // Row headers show a 1-based row number, so RowIndex 4 prints 5. The background
            // follows the row's selected state, and the number of the current row is drawn in red,
            // others in black.
            if (e.ColumnIndex == -1 && row > -1)
            {
                row = e.RowIndex + 1;

                e.PaintBackground(e.CellBounds, Rows[row - 1].Selected);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                if (CurrentRow != null)
                {
                    if (row == CurrentRow.Index + 1)
                    {
                        e.Graphics.DrawString(row.ToString(), e.CellStyle.Font,
                            System.Drawing.Brushes.Red, e.CellBounds, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(row.ToString(), e.CellStyle.Font,
                            System.Drawing.Brushes.Black, e.CellBounds, sf);
                    }
                }
                else
                {
                    e.Graphics.DrawString(row.ToString(), e.CellStyle.Font,
                            System.Drawing.Brushes.Black, e.CellBounds, sf);
                }
                // The error icon is drawn only when the row carries error text, which
                // OnCellValidating sets and OnCellValidated clears.
                if (Rows[e.RowIndex].ErrorText != "")
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.ErrorIcon);
                }
                sf.Dispose();
                // Marking the event handled stops the default row-header painting, which would
                // otherwise draw over the number.
                e.Handled = true;
            }
            base.OnCellPainting(e);
        }
        #endregion

        #region Edit

        /// <summary>
        /// When true, OnCellValidating converts committed non-empty text with ConverCellValue and
        /// treats a failed conversion as an input error; when false no conversion check is made on
        /// commit.
        /// </summary>
        private bool _exCheckDataYn;
        /// <summary>
        /// 是否检查输入数据
        /// </summary>
        public bool exCheckDataYn
        {
            get { return _exCheckDataYn; }
            set { _exCheckDataYn = value; }
        }

        /// <summary>
        /// ExColPros
        /// </summary>
        public List<exColPropertyClass> ExColPros
        {
            // Read through edit on every access, so after initColPros the new list is the one
            // returned; entries are matched to grid columns by position.
            get { return edit.ExColPros; }
        }

        /// <summary>
        /// Per-grid edit state: the undo stack, the column properties and the error flag used by
        /// OnCellValidating.
        /// </summary>
        public class gridEdit
        {
            
            /// <summary>
            /// Undo
            /// </summary>
            private gridUndo _Undo = new gridUndo();
            /// <summary>
            /// Undo
            /// </summary>
            public gridUndo Undo
            {
                get { return _Undo; }
            }

            private List<exColPropertyClass> _exColPros = new List<exColPropertyClass>();
            /// <summary>
            /// exColPros
            /// </summary>
            public List<exColPropertyClass> ExColPros
            {
                get { return _exColPros; }
            }

            /// <summary>
            /// Replaces the list with a new empty one; a reference taken earlier through ExColPros
            /// keeps pointing at the old list, so callers must fetch ExColPros again before adding
            /// entries.
            /// </summary>
            public void initColPros()
            {
                _exColPros = new List<exColPropertyClass>();
            }
            /// <summary>
            /// ErrYn
            /// </summary>
            private bool _ErrYn;
            /// <summary>
            /// ErrYn
            /// </summary>
            public bool ErrYn
            {
                get { return _ErrYn; }
                set { _ErrYn = value; }
            }

            #region 析构函数
            //析构函数

            ~gridEdit()
            {
                _exColPros = null;
            }
            #endregion
        }
        /// <summary>
        /// One edit state per grid instance, so each grid keeps its own undo stack, column
        /// properties and error flag.
        /// </summary>
        private gridEdit edit = new gridEdit();
        #endregion

        #region 析构函数

        ~exGrid()
        {
            if (FindWindow != null)
            {
                FindWindow.Dispose();
                FindWindow = null;
            }

            gridCombox = null;
            gridTextbox = null;
            edit = null;
        }
        #endregion

        #region Override PaintCell OnCellEnter OnCellValidating OnCellMouseMove

        /// <summary>
        /// Editing controls cached the first time each kind is shown; the key handlers are attached
        /// to these instances only, and later edits reuse the references.
        /// </summary>
        private ComboBox gridCombox;
        /// <summary>
        /// Set when a combo editor opens its list on entry and reset by OnCellEnter, so the list
        /// opens automatically once per cell visit.
        /// </summary>
        private bool ComboxDropDownYn;
        private DataGridViewTextBoxEditingControl gridTextbox;

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // ExColPros is indexed by the current column without a bounds check, so it must hold
            // an entry for that column before any of its cells is edited.
            int col = CurrentCell.ColumnIndex;
            GridColumnInputType inputType = ExColPros[col].ColumnInputType;
            if (inputType == GridColumnInputType.comboCol)
            {
                // Handlers are attached to the combo editor only the first time one is seen, so
                // they are not stacked on later edits.
                if (gridCombox == null)
                {
                    gridCombox = e.Control as ComboBox;
                    if (gridCombox != null)
                    {
                        gridCombox.Enter += new EventHandler(gridCombox_Enter);
                        gridCombox.KeyPress += new KeyPressEventHandler(gridCombox_KeyPress);
                    }
                }
            }

            switch (inputType)
            {
                case GridColumnInputType.comboCol:

                    break;
                case GridColumnInputType.DateColumn:
                    break;
                case GridColumnInputType.BoolCol:
                    break;
                default:
                    // Every input type other than combo, date and bool gets a text editor with the
                    // column's maximum length and the key filter; the filter is removed before it
                    // is added so it is never attached twice.
                    if (gridTextbox == null)
                    {
                        gridTextbox = e.Control as DataGridViewTextBoxEditingControl;
                        if (gridTextbox != null)
                        {
                            gridTextbox.MaxLength = ExColPros[col].ColMaxLength;
                            gridTextbox.KeyPress -= new KeyPressEventHandler(TxtCells_KeyPress);
                            gridTextbox.KeyPress += new KeyPressEventHandler(TxtCells_KeyPress);
                        }
                    }
                    else
                    {
                        // Later edits reuse the cached text box and only refresh MaxLength for the
                        // column now being edited, for example 10 for a column with default
                        // properties.
                        gridTextbox.MaxLength = ExColPros[col].ColMaxLength;
                    }
                    break;
            }
            base.OnEditingControlShowing(e);
        }

        /// <summary>
        /// Opens the combo's list the first time it gets focus in a cell visit; ComboxDropDownYn
        /// stops a second focus in the same cell from opening it again.
        /// </summary>
        private void gridCombox_Enter(object sender, EventArgs e)
        {
            if (!ComboxDropDownYn)
            {
                ComboxDropDownYn = true;
                gridCombox.DroppedDown = true;
            }
        }

        /// <summary>
        /// Any other key opens the list, and digits 1 to 9 pick an item by position: '3', code 51,
        /// gives 51 - 49 = 2, the third item, when the list has at least three items. '0' and
        /// letters only open the list.
        /// </summary>
        private void gridCombox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //如果按键是ctrl,esc,ENTER，直接跳出
            if (e.KeyChar != 17 && e.KeyChar != 27 & e.KeyChar != 13)
            {
                //激活DropDown列表
                gridCombox.DroppedDown = true;
                //如果是小键盘输入数字（大的键盘，无小键盘数字）遍历下拉项，选中对应值。
                if (e.KeyChar >= 49 && e.KeyChar <= 57)
                {
                    int selectItem = e.KeyChar - 49;
                    if (gridCombox.Items.Count > selectItem)
                    {
                        gridCombox.SelectedIndex = selectItem;
                    }
                }
            }
        }
        /// <summary>
        /// 数据格处理验证增加（替代原来的EditControl事件）
        /// </summary>
        private void TxtCells_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filters keys in the text editor by the current column's input type; setting Handled
            // swallows a key. Digits and backspace, char 8, always pass, and columns of other
            // input types get no filtering here.
            GridColumnInputType inputType = ExColPros[CurrentCell.ColumnIndex].ColumnInputType;

            if (inputType == GridColumnInputType.intCol)
            {
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
                {
                    return;
                }
                else if (e.KeyChar == '-')
                {
                    // A minus sign is accepted only as the first character and only once: typing
                    // '-' with the caret at 0 on "12" gives "-12", but on "-12", or anywhere after
                    // the start, it is dropped.
                    DataGridViewTextBoxEditingControl dt = sender as DataGridViewTextBoxEditingControl;
                    if (dt.Text.Contains("-") || dt.SelectionStart != 0)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    // Any other character in an integer column, including '.', letters and spaces,
                    // is swallowed.
                    e.Handled = true;
                    return;
                }
            }
            else if (inputType == GridColumnInputType.Single
                || inputType == GridColumnInputType.Double
                || inputType == GridColumnInputType.Decimal)
            {
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
                {
                    return;
                }
                else
                {
                    DataGridViewTextBoxEditingControl dt = sender as DataGridViewTextBoxEditingControl;
                    // A decimal point passes only when the text has none yet, is not empty and the
                    // caret is not at the start, so "12" can become "12.5" but ".5" cannot be
                    // begun; the minus rule is the same as for integers and every other key is
                    // swallowed.
                    if (e.KeyChar == '.' && dt.Text.Contains(".") == false && dt.Text.Length > 0 && dt.SelectionStart != 0)
                        e.Handled = false;
                    else if (e.KeyChar == '-')
                    {
                        if (dt.Text.Contains("-") || dt.SelectionStart != 0)
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                    else
                        e.Handled = true;
                    return;
                }
            }


        }




        /// <summary>
        /// Ctrl shortcuts: F opens the find dialog, D fills selected cells from the row above, V
        /// pastes when PasteYn allows, and Z undoes the last batch; E is caught but does nothing.
        /// base.OnKeyDown runs after every branch, so the grid's own key handling still follows.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.E:
                        break;
                    case Keys.F:
                        exFind();
                        break;
                    case Keys.D:
                        CopyPreviousCell();
                        break;
                    case Keys.V:
                        if (PasteYn)
                        {
                            exGridPaste();
                            // Mono's grid has already begun editing the cell on this key and
                            // handed the edit box the whole clipboard, so that edit is dropped.
                            CancelEdit();
                        }
                        break;
                    case Keys.Z:
                        exUndo();
                        break;
                }
            }
            else
            {
                // Shift+End extends the selection down to the last row; plain End moves to the
                // last row in the current column, and plain Delete clears the selected cells
                // through exDeleteCellsValue.
                if (e.Shift)
                {
                    if (e.KeyCode == Keys.End)
                    {
                        e.Handled = true;
                        SelectCellsToEnd();
                    }
                }
                else
                {
                    if (e.KeyCode == Keys.Delete)
                    {
                        exDeleteCellsValue();
                    }
                    else if (e.KeyCode == Keys.End)
                    {
                        if (CurrentCell != null && RowCount > 0)
                        {
                            CurrentCell = this[CurrentCell.ColumnIndex, RowCount - 1];
                            e.Handled = true;
                        }
                    }
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Finds the run of selected, visible columns around the current cell in its row, then
        /// selects that band of columns in every row from the current one to the last. Nothing
        /// happens without a current cell.
        /// </summary>
        private void SelectCellsToEnd()
        {
            if (CurrentCell != null)
            {
                int col = CurrentCell.ColumnIndex;
                int row = CurrentCell.RowIndex;
                int maxCol = col;
                int i;
                // Walks right from the current column while visible cells are selected; hidden
                // columns are stepped over without ending the run, and the loop to the left does
                // the same.
                for (i = col + 1; i < ColumnCount; i++)
                {
                    if (this[i, row].Visible)
                    {
                        if (!this[i, row].Selected)
                        {
                            break;
                        }
                        else
                        {
                            maxCol = i;
                        }
                    }
                }
                int minCol = col;
                for (i = col - 1; i >= 0; i--)
                {
                    if (this[i, row].Visible)
                    {
                        if (!this[i, row].Selected)
                        {
                            break;
                        }
                        else
                        {
                            minCol = i;
                        }
                    }
                }
                Console.WriteLine("max:{0},min:{1}", maxCol, minCol);
                CurrentCell = null;

                // Example: current cell in column 2 of row 5, with columns 1 to 3 selected in that
                // row, selects columns 1 to 3 of every row from 5 to the last, skipping hidden
                // cells.
                for (i = row; i < RowCount; i++)
                {
                    for (int c = minCol; c <= maxCol; c++)
                    {
                        if (this[c, i].Visible)
                        {
                            this[c, i].Selected = true;
                        }
                    }
                }
            }
        }
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // Only non-empty text is checked, and only when checking is on; empty text needs no
            // check because ConverCellValue turns it into DBNull.
            if (_exCheckDataYn && e.FormattedValue.ToString() != "")
            {
                string errorMsg = "";
                object outValue = null;
                if (!ConverCellValue(e.ColumnIndex, e.FormattedValue.ToString(), ref outValue))
                {
                    errorMsg = "输入的数值不正确!";
                }

                if (errorMsg != "")
                {
                    // When ErrYn is already set, the row shows the message and the edit stays
                    // open; otherwise the edit is cancelled, which puts the previous value back,
                    // and the row's error text is cleared. OnCellValidated resets ErrYn after any
                    // successful validation.
                    if (edit.ErrYn)
                    {
                        Rows[e.RowIndex].ErrorText = errorMsg;
                        e.Cancel = true;
                        edit.ErrYn = true;
                    }
                    else
                    {
                        edit.ErrYn = false;
                        Rows[e.RowIndex].ErrorText = "";
                        CancelEdit();//就是原值
                    }
                }
                else
                {
                    Rows[e.RowIndex].ErrorText = "";//取消行错误
                }
            }

            // Skipped when validation was cancelled, so a rejected entry adds nothing to the undo
            // stack.
            if (!e.Cancel)
            {
                DataGridViewCell aCell = this[e.ColumnIndex, e.RowIndex];
                // At this point aCell.Value still holds the pre-commit value. It is pushed only if
                // the text being committed differs from the cell's shown value, so moving through
                // cells without editing adds no undo entries.
                if (e.ColumnIndex > -1 && e.RowIndex > -1 && Convert.ToString(aCell.FormattedValue) != Convert.ToString(e.FormattedValue))
                {
                    //把原值存放 undoList
                    exAddUndo(e.ColumnIndex, e.RowIndex, aCell.Value);
                }
            }
            base.OnCellValidating(e);
        }

        /// <summary>
        /// Runs after a cell passes validation and clears both the error flag and the row's error
        /// text, so the row-number painting stops drawing the error icon.
        /// </summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            edit.ErrYn = false; 
            Rows[e.RowIndex].ErrorText = "";
            base.OnCellValidated(e);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            // Mono's combo cell pushes the shown text, not the ValueMember key, so the text is
            // turned back into its key.
            object key = null;
            // Applies only when the column has properties, is a combo column, and the text equals
            // a label in DisplayValues; the key comes back as an int. Text with no matching label
            // is pushed unchanged.
            if (e.Value is string && e.ColumnIndex < ExColPros.Count && ExColPros[e.ColumnIndex].ColumnInputType == GridColumnInputType.comboCol
                && ConverCellValue(e.ColumnIndex, (string)e.Value, ref key))
                e.Value = key;
            base.OnCellValuePushed(e);
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Combo columns get exComboCell, which edits and commits a cell that holds a key on
            // Mono; the properties the template already has are kept.
            DataGridViewComboBoxColumn c = e.Column as DataGridViewComboBoxColumn;
            if (c != null)
                c.CellTemplate = new exComboCell { DataSource = c.DataSource, DisplayMember = c.DisplayMember, ValueMember = c.ValueMember, DisplayStyle = c.DisplayStyle };
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// Cell type given to every combo column added to the grid; it reloads its list from the
        /// column template when editing starts and returns the picked label unparsed, leaving the
        /// label-to-key step to OnCellValuePushed.
        /// </summary>
        private class exComboCell : DataGridViewComboBoxCell
        {
            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                // Mono gives a column's list only to the cells made after it is set, and starts the
                // edit at the list's first, empty entry, which leaving the cell would store.
                DataGridViewComboBoxCell t = (DataGridViewComboBoxCell)OwningColumn.CellTemplate;
                DataSource = t.DataSource;
                DisplayMember = t.DisplayMember;
                ValueMember = t.ValueMember;
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                DataGridView.EditingControl.Text = (string)initialFormattedValue;
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                // Mono parses the picked label with the converter of the key the cell holds
                // (Int16Converter), which throws. The label is kept, and OnCellValuePushed turns
                // it into its key.
                return formattedValue;
            }
        }

        /// <summary>
        /// Resets the drop-down flag on each new cell, so gridCombox_Enter opens the list once per
        /// cell entered.
        /// </summary>
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            ComboxDropDownYn = false;
            base.OnCellEnter(e);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // Mono's combo cell formats its key as is (1, not 办公室), so the grid and the export
            // take the label from DisplayValues; .NET looks the label up itself.
            string label;
            // The lookup needs combo properties with DisplayValues and a short or int value; the
            // value is converted to a short key, so key 1 with DisplayValues holding 1 formats as
            // that entry's label. Values with no entry keep their default formatting.
            if (e.ColumnIndex >= 0 && e.ColumnIndex < ExColPros.Count && ExColPros[e.ColumnIndex].ColumnInputType == GridColumnInputType.comboCol
                && ExColPros[e.ColumnIndex].DisplayValues != null && (e.Value is short || e.Value is int)
                && ExColPros[e.ColumnIndex].DisplayValues.TryGetValue(Convert.ToInt16(e.Value), out label))
                e.Value = label;
            base.OnCellFormatting(e);
        }

        /// <summary>
        /// Undo entries address cells by row index, and after a row is deleted those indexes point
        /// at other rows, so the stack is emptied; OnRowsRemoved does the same for rows removed in
        /// code.
        /// </summary>
        protected override void OnUserDeletedRow(DataGridViewRowEventArgs e)
        {
            clearUndoList();
            base.OnUserDeletedRow(e);

        }

        #endregion

        #region exDelete
        /// <summary>
        /// Fills each selected cell with the value of the cell directly above it and returns how
        /// many cells were written.
        /// </summary>
        public int CopyPreviousCell()
        {
            int writtenCount = 0;
            if (SelectedCells.Count > 0)
            {
                // The old values of the whole selection form one undo batch, so a single Ctrl+Z
                // restores every filled cell.
                exAddUndo(SelectedCells);

                List<Point> whichCells = new List<Point>();
                foreach (DataGridViewCell dgvCell in SelectedCells)
                    whichCells.Add(new Point(dgvCell.RowIndex, dgvCell.ColumnIndex));
                // Sorted by row, then column, so upper rows are written first and a block of
                // selected rows repeats the value above the block down every row. Example: rows 3
                // to 5 of column 0 selected, row 2 holding x, gives x in rows 3, 4 and 5.
                whichCells.Sort(new Comparison<Point>(this.CompareRowCol));
                foreach (Point cellPos in whichCells)
                {
                    int row = cellPos.X;

                    // Row 0 has no row above it and is skipped.
                    if (row > 0)
                    {
                        int preRow = row - 1;
                        int col = cellPos.Y;
                        // Combo cells are written even when read-only, other read-only cells are
                        // skipped. A write that throws, such as a value the column cannot hold,
                        // skips only that cell, which is then not counted.
                        if (ExColPros[col].ColumnInputType == GridColumnInputType.comboCol || !this[col, row].ReadOnly)
                        {
                            try
                            {
                                this[col, row].Value = this[col, preRow].Value;
                                writtenCount++;
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            return writtenCount;
        }

        /// <summary>
        /// 数字加1，
        /// 兼容table类型的物理数据为int与decimal类型，
        /// 数据粘贴(_PasteArray)后的字段为string类型的物理数据
        /// </summary>
        private void CellsIncreaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CellsIncrease(1);
        }

        /// <summary>
        /// Each selected numeric cell gets the value of the cell above plus AddNum; with the same
        /// top-down order as CopyPreviousCell a selected column block becomes a series. Example:
        /// row 2 holds 5, rows 3 to 5 selected, AddNum 1 gives 6, 7 and 8. Non-numeric columns and
        /// read-only cells are skipped, and the selection is saved as one undo batch first.
        /// </summary>
        public void CellsIncrease(int AddNum)
        {
            if (SelectedCells.Count > 0)
            {
                exAddUndo(SelectedCells);

                List<Point> whichCells = new List<Point>();
                foreach (DataGridViewCell dgvCell in SelectedCells)
                    whichCells.Add(new Point(dgvCell.RowIndex, dgvCell.ColumnIndex));
                whichCells.Sort(new Comparison<Point>(this.CompareRowCol));
                for (int l = 0; l < whichCells.Count; l++)
                {
                    int row = whichCells[l].X;

                    if (row > 0)
                    {
                        int preRow = row - 1;
                        int col = whichCells[l].Y;
                        GridColumnInputType ctype = ExColPros[col].ColumnInputType;
                        if (ctype == GridColumnInputType.intCol
                             || ctype == GridColumnInputType.Decimal
                            || ctype == GridColumnInputType.Double
                            || ctype == GridColumnInputType.Single)
                        {
                            if (!this[col, row].ReadOnly)
                            {
                                try
                                {
                                    // Integer columns read the cell above through GetIntValue and
                                    // other numeric types through GetDecimalValue, so empty or
                                    // non-numeric text above counts as 0; "3.7" above an integer
                                    // cell also reads as 0 and gives 1.
                                    if (ctype == GridColumnInputType.intCol)
                                    {
                                        this[col, row].Value = GetIntValue(this[col, preRow].Value) + AddNum;
                                    }
                                    else
                                    {
                                        this[col, row].Value = GetDecimalValue(this[col, preRow].Value) + AddNum;
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Orders positions by X, which holds the row in these lists, and then by Y, the column,
        /// giving reading order top to bottom and left to right.
        /// </summary>
        private int CompareRowCol(Point cellA, Point cellB)
        {
            int result = CompareXy(cellA.X, cellB.X);
            if (result == 0)
            {
                result = CompareXy(cellA.Y, cellB.Y);
            }
            return result;
        }

        private int CompareXy(int x, int y)
        {
            if (x > y)
            {
                return 1;
            }
            else if (x == y)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// exDelete return deled cells count
        /// </summary>
        public int exDeleteCellsValue()
        {
            // Returns 0 and changes nothing when the grid is read-only. Otherwise the selection's
            // old values are saved as one undo batch, then each combo or editable cell is offered
            // to exGridDelete and set to DBNull unless cancelled or read-only.
            int deletedCellCount = 0;
            if (!ReadOnly)
            {
                exAddUndo(SelectedCells);
                foreach (DataGridViewCell aCell in SelectedCells)
                {
                    try
                    {
                        // A read-only combo cell still raises exGridDelete but keeps its value.
                        // The returned count includes each cell handled without an exception,
                        // cleared or not; a cell whose handling throws, such as a null value while
                        // a handler is attached, is left out.
                        if (ExColPros[aCell.ColumnIndex].ColumnInputType == GridColumnInputType.comboCol
                            || !aCell.ReadOnly)
                        {
                            bool CancelYn = false;
                            if (exGridDelete != null)
                            {
                                exGridDelete(this, aCell.ColumnIndex, aCell.RowIndex, aCell.Value.ToString(), ref CancelYn);
                            }
                            if (!CancelYn && !aCell.ReadOnly)
                            {
                                aCell.Value = DBNull.Value;
                            }
                        }
                        deletedCellCount++;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return deletedCellCount;
        }

        #endregion

        #region exUndo相关方法
        /// <summary>
        /// The three overloads push one batch each onto the grid's undo stack: a single cell's old
        /// value, the current selection's values, or the values of a list of cells, read at the
        /// moment of the call.
        /// </summary>
        public void exAddUndo(int col, int row, object originalValue)
        {
            edit.Undo.AddUndo(col, row, originalValue);
        }

        public void exAddUndo(DataGridViewSelectedCellCollection cells)
        {
            edit.Undo.AddUndo(cells);
        }

        public void exAddUndo(List<DataGridViewCell> cells)
        {
            edit.Undo.AddUndo(cells);
        }

        /// <summary>
        /// Restores the most recent batch and removes it; does nothing when the stack is empty.
        /// </summary>
        public void exUndo()
        {
            edit.Undo.Undo(this);
        }

        public void clearUndoList()
        {
            edit.Undo.Clear();
        }
        #endregion

        #region Grid Property

        #region PasteYn
        /// <summary>
        /// When false, both Ctrl+V and the paste menu item are ignored; exGridPaste itself does not
        /// read this flag.
        /// </summary>
        bool _PasteYn = true;
        public bool PasteYn
        {
            get { return _PasteYn; }
            set { _PasteYn = value; }
        }
        #endregion

        #region 属性 PasteCheckYn
        bool _PasteCheckYn = true;
        /// <summary>
        /// 粘帖时是否需要判断限制条件
        /// </summary>
        public bool PasteCheckYn
        {
            get { return _PasteCheckYn; }
            set { _PasteCheckYn = value; }
        }
        #endregion

        #region Copy Paste

        /// <summary>
        /// Joins every column's header text with tabs, hidden columns included, and puts the line
        /// on the clipboard; headers A, B and C give A, tab, B, tab, C with no trailing tab.
        /// </summary>
        private void CopyHeaderRowStripMenuItem_Click(object sender, EventArgs e)
        {
            string headerLine = "";
            for (int i = 0; i < ColumnCount; i++)
            {
                headerLine += Columns[i].HeaderText;
                if (i < ColumnCount - 1)
                {
                    headerLine = headerLine + '\t';
                }
                Clipboard.SetText(headerLine);
            }
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exGridCopy();
        }

        /// <summary>
        /// Copies the selection as the grid lays it out for the clipboard, keeping only the Unicode
        /// text; nothing is copied when the grid returns no content or the text is empty. Cells are
        /// tab-separated and rows CRLF-separated, the layout exGridPaste reads back.
        /// </summary>
        public void exGridCopy()
        {
            DataObject dataObj = GetClipboardContent();
            if (dataObj == null) return;
            if (dataObj.ContainsText())
            {
                string txt = dataObj.GetData(DataFormats.UnicodeText, true).ToString();
                if (!String.IsNullOrEmpty(txt))
                    Clipboard.SetText(txt);
            }
        }
        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (PasteYn)
            {
                exGridPaste();
            }
        }
        /// <summary>
        /// Pastes tab-separated clipboard text into the grid starting at the current cell, one line
        /// per row and one field per column.
        /// </summary>
        public bool exGridPaste()
        {
            if (ReadOnly || CurrentCell == null)
            {
                return false;
            }
            string strTxt = Clipboard.GetText();
            if (String.IsNullOrEmpty(strTxt))
            {
                return false;
            }

            int curRow = CurrentCell.RowIndex;
            int curCol = CurrentCell.ColumnIndex;

            // Copied text usually ends with CRLF, which leaves an empty last piece after the
            // split; that piece is neither counted nor pasted. Example: a, tab, b, CRLF, c, tab,
            // d, CRLF splits into three pieces, of which two are pasted.
            bool endWithSep = strTxt.EndsWith("\r\n");
            string[] rows = strTxt.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int pasteLength = endWithSep ? rows.Length - 1 : rows.Length;
            //判断是否数据过多超出行数
            if (PasteDataAddRowDelegate != null && pasteLength >= this.RowCount - curRow)
            {
                // Fires when the pasted lines reach or pass the last row: starting at row 8 of 10,
                // three lines give 3 >= 10 - 8. The handler gets the line count and the start row
                // and may add rows.
                PasteDataAddRowDelegate(pasteLength, curRow);
            }

            // RowCount is read again while collecting, so rows added by the handler receive data;
            // without new rows the extra lines are dropped, and in the example above only rows 8
            // and 9 are filled.
            List<DataGridViewCell> cells = new List<DataGridViewCell>();
            List<string> rowValue = new List<string>();

            // Fields are mapped onto cells right and down from the current cell; lines past the
            // last row and fields past the last column are dropped. Hidden and read-only cells are
            // still collected here and skipped later by WriteCellValue.
            for (int rowCount = 0; rowCount < rows.Length; rowCount++)
            {
                if ((curRow + rowCount) < RowCount)
                {
                    if (!endWithSep || rowCount != rows.Length - 1)
                    {
                        string[] colStrs = rows[rowCount].Split(new char[] { '\t' });
                        int cellCount = colStrs.Length;
                        DataGridViewRow dr = Rows[curRow + rowCount];
                        for (int colCount = 0; colCount < cellCount; colCount++)
                        {
                            if ((curCol + colCount) < ColumnCount)
                            {
                                cells.Add(dr.Cells[curCol + colCount]);
                                rowValue.Add(colStrs[colCount]);
                            }
                        }
                    }
                }
            }
            // All target cells are saved as one undo batch before any is written, so one Ctrl+Z
            // undoes the whole paste.
            if (cells.Count > 0)
            {
                edit.Undo.AddUndo(cells);
            }
            for (int i = 0; i < cells.Count; i++)
            {
                WriteCellValue(cells[i], rowValue[i]);
            }

            // True even when no cell ended up written; false only for a read-only grid, no current
            // cell or an empty clipboard.
            return true;
        }

        /// <summary>
        /// 进行资料填写定义
        /// </summary>
        private void WriteCellValue(DataGridViewCell cell, string value)
        {
            int curCol = cell.ColumnIndex;
            int curRow = cell.RowIndex;
            // Hidden columns and read-only cells are skipped without raising exGridPasting, so
            // handlers see only cells that can take the text.
            if (Columns[curCol].Visible && !(cell.ReadOnly))
            {
                bool cancel = false;
                if (exGridPasting != null)
                {
                    exGridPasting(this, curCol, curRow, value, ref cancel);
                }
                // A cell whose text fails conversion is left unchanged, without an error. The else
                // branch writes the raw text when PasteCheckYn is off; a cancelled cell is left
                // unchanged.
                if (!cancel && PasteCheckYn)
                {
                    object outValue = null;
                    if (ConverCellValue(curCol, value, ref outValue))
                    {
                        cell.Value = outValue;
                    }
                }
                else if (!cancel)
                {
                    cell.Value = value;
                }


            }
        }
        #endregion

        #region Find
        private string _exFindDefColName = "";
        /// <summary>
        /// ExFindDefColName
        /// </summary>
        [Category("Data"), Description("默认查找的列名")]
        public string ExFindDefColName
        {
            get { return _exFindDefColName; }
            set { _exFindDefColName = value; }
        }

        private Dictionary<string, string> _exFindColValues;
        /// <summary>
        /// ExFindColValues
        /// </summary>
        public Dictionary<string, string> ExFindColValues
        {
            get { return _exFindColValues; }
            set { _exFindColValues = value; }
        }


        /// <summary>
        /// Opens the modal find dialog, building the list of searchable columns on the first call
        /// when none was given.
        /// </summary>
        public void exFind()
        {
            if (FindWindow == null)
            {
                if (ExFindColValues == null)
                {
                    // Built from the grid's columns when the caller has not set ExFindColValues:
                    // column name to header text, skipping unnamed columns and keeping the first
                    // of any duplicate name.
                    _exFindColValues = new Dictionary<string, string>();
                    foreach (DataGridViewColumn col in Columns)
                    {
                        if (!_exFindColValues.ContainsKey(col.Name) && col.Name != "")
                        {
                            _exFindColValues.Add(col.Name, col.HeaderText);
                        }
                    }
                }
                if (_exFindColValues.Count > 0)
                {
                    // The dialog is created once and reused, so its search history and options
                    // persist between openings; a dictionary or default column set after it exists
                    // is not passed to it.
                    FindWindow = new GridFindForm(this, ExFindColValues, ExFindDefColName);
                    FindWindow.Owner = TopLevelControl as Form;
                }
            }
            // With no searchable columns no dialog is created and nothing is shown.
            if (_exFindColValues.Count > 0)
            {
                FindWindow.ShowDialog();
            }
        }
        #endregion
        #endregion

        #region Initialize

        #region exGridHeader

        /// <summary>
        /// Holds the multi-row header: one list per header row with one exHeaderCell per column,
        /// plus one height per row. exHeaderRows must be set after the grid's columns exist,
        /// because the cells are built from the columns present at that moment.
        /// </summary>
        public class exGridHeader
        {
            /// <summary>
            /// Height in pixels given to every header row when exHeaderRows is set.
            /// </summary>
            private const int exDefaulHeaderHeight = 20;

            private exGrid _grid;
            /// <summary>
            /// 连接的表格
            /// </summary>
            public exGrid Grid
            {
                get { return _grid; }
                set { _grid = value; }
            }

            #region exHeaderRows
            /// <summary>
            /// Starts at 1, meaning the grid paints its own single-row headers and the cell and
            /// height lists stay null.
            /// </summary>
            private int theHeaderRows = 1;
            #endregion

            /// <summary>
            /// Indexed by header row, then column. Null until exHeaderRows is set above 1, and
            /// rebuilt each time it is set above 1, which drops earlier texts and merges.
            /// </summary>
            private List<List<exHeaderCell>> theHeaderCells;

            public List<List<exHeaderCell>> HeaderCells
            {
                get
                {
                    return theHeaderCells;
                }
            }
            private List<int> theHeaderHeights;

            /// <summary>
            /// 获取对应行的表头高
            /// </summary>
            /// <param name="row"></param>
            /// <returns></returns>
            public int exGetHeaderRowHeight(int row)
            {
                return theHeaderHeights[row];
            }

            /// <summary>
            /// 设置对应行的表头高
            /// </summary>
            /// <param name="row"></param>
            /// <param name="value"></param>
            public void exSetHeaderRowHeight(int row, int value)
            {
                // Changes one row's height and then sums the first exHeaderRows heights into the
                // grid's header height; heights 20, 30 and 20 give a 70-pixel header area.
                theHeaderHeights[row] = value;
                int height = 0;
                for (int i = 0; i < theHeaderRows; i++)
                {
                    height += theHeaderHeights[i];
                }

                Grid.ColumnHeadersHeight = height;
            }
            /// <summary>
            /// exSetHeaderRows
            /// </summary>
            public int exHeaderRows
            {
                get { return theHeaderRows; }
                set
                {
                    // Values outside 1 to 9 are ignored. Setting 1 only changes the count, leaving
                    // the lists and header height as they were, while painting and export switch
                    // back to the grid's own headers.
                    if (value > 0 && value < 10)
                    {
                        theHeaderRows = value;
                        if (value > 1)
                        {
                            Grid.SuspendLayout();
                            theHeaderHeights = new List<int>();
                            for (int i = 0; i < value; i++)
                            {
                                theHeaderHeights.Add(exDefaulHeaderHeight);
                            }
                            exAddHeaderList();
                            // Three rows give a 60-pixel header area. Resizing is disabled so the
                            // user cannot drag the header to a height the stored row heights do
                            // not add up to.
                            Grid.ColumnHeadersHeight = exDefaulHeaderHeight * theHeaderRows;
                            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                            Grid.ResumeLayout();
                        }
                    }
                }
            }

            /// <summary>
            /// Reads and writes the text of one header cell; both need HeaderCells, which exists
            /// only once exHeaderRows has been set above 1.
            /// </summary>
            public string exGetHeaderText(int row, int col)
            {
                return theHeaderCells[row][col].text;
            }

            public void exSetHeaderText(int row, int col, string value)
            {
                theHeaderCells[row][col].text = value;
            }
            /// <summary>
            /// 设置多行标题
            /// </summary>
            /// <param name="row"></param>
            /// <param name="col"></param>
            /// <param name="MergeAcross"></param>
            /// <param name="MergeDown"></param>
            public void exSetHeaderCellMerge(int row, int col, int MergeAcross, int MergeDown)
            {
                // Makes the cell at row, col the main cell of a block MergeAcross columns wider
                // and MergeDown rows taller. Example: (0, 1, 2, 1) makes cell 0,1 the main cell
                // and turns the other five cells of rows 0 to 1 and columns 1 to 3 into children
                // with empty text. Indexes are not checked, so the block must lie within the
                // header.
                exHeaderCell theCell = theHeaderCells[row][col];
                theCell.Merge = MergeType.MergeYes_Main;
                theCell.MergeAcross = MergeAcross;
                theCell.MergeDown = MergeDown;
                for (int i = 0; i <= MergeDown; i++)
                {
                    for (int m = 0; m <= MergeAcross; m++)
                    {
                        if (i != 0 || m != 0)
                        {
                            exHeaderCell mcell = theHeaderCells[row + i][col + m];
                            mcell.Merge = MergeType.MergeYes_child;
                            mcell.text = "";
                            mcell.MergeBaseCellRow = row;
                            mcell.MergeBaseCellCol = col;
                        }
                    }
                }
            }

            /// <summary>
            /// Every cell starts unmerged with its column's HeaderText in every row, so until texts
            /// are changed each header row repeats the column title.
            /// </summary>
            private void exAddHeaderList()
            {
                int colCount = Grid.ColumnCount;
                int rowCount = theHeaderHeights.Count;
                theHeaderCells = new List<List<exHeaderCell>>();
                for (int i = 0; i < rowCount; i++)
                {
                    List<exHeaderCell> theRowCells = new List<exHeaderCell>();
                    for (int c = 0; c < colCount; c++)
                    {
                        exHeaderCell cell = new exHeaderCell();
                        cell.Merge = MergeType.MergeNo;
                        cell.text = Grid.Columns[c].HeaderText;
                        theRowCells.Add(cell);
                    }

                    theHeaderCells.Add(theRowCells);
                }
            }


            Color bkColor = Color.Yellow;
            /// <summary>
            /// Paints the whole header stack of one column within a single painting call, working
            /// down the header rows.
            /// </summary>
            public void exDrawCell(DataGridViewCellPaintingEventArgs e)
            {
                int col = e.ColumnIndex;
                // Columns not on screen are skipped; merged blocks that reach into them are drawn
                // from a visible column instead.
                if (Grid.Columns[col].Displayed)
                {
                    int cellY = 0;
                    for (int row = 0; row < theHeaderRows; row++)
                    {
                        exHeaderCell cell = theHeaderCells[row][col];
                        int cellX = e.CellBounds.X;
                        int cellYAdd = e.CellBounds.Y + cellY;
                        int cellWidth = e.CellBounds.Width;
                        Brush txtColor = System.Drawing.Brushes.Black;
                        Rectangle cellRect;
                        exHeaderCell mCell;
                        switch (cell.Merge)
                        {
                            case MergeType.MergeNo:
                                int cellHeight = theHeaderHeights[row];
                                cellRect = new Rectangle(cellX, cellYAdd, cellWidth, cellHeight);
                                exDraw(e, cellRect, cell.text, row, txtColor);
                                break;
                            case MergeType.MergeYes_Main:
                                cellRect = exGetMergeMainCellRect(cell, cellX, cellYAdd, col, row);
                                exDraw(e, cellRect, cell.text, row, txtColor);
                                break;
                            case MergeType.MergeYes_child:
                                // A child draws the whole merged block only when it is the
                                // leftmost visible part of it: the base column is off screen, the
                                // child is column 0, or the column to its left is not displayed.
                                // Otherwise the block is drawn by painting to its left.
                                if (!(Grid.Columns[cell.MergeBaseCellCol].Displayed && col > 0 && Grid.Columns[col - 1].Displayed))
                                {
                                    mCell = theHeaderCells[cell.MergeBaseCellRow][cell.MergeBaseCellCol];
                                    cellRect = exGetMergeChildCellRect(mCell, cell, cellX, cellYAdd, col, row);
                                    exDraw(e, cellRect, mCell.text, cell.MergeBaseCellRow, txtColor);
                                }
                                break;
                        }
                        // cellY accumulates the heights already painted, so header row r starts
                        // below rows 0 to r-1; heights 20 and 30 put row 2 at 50 pixels down.
                        cellY += theHeaderHeights[row];
                    }
                }
            }

            /// <summary>
            /// Fills the rectangle with the cell style's back colour, draws light-gray top and left
            /// edges and grid-colour right and bottom edges, then centres the text; the brushes,
            /// pen and string format are released at the end of each call.
            /// </summary>
            private void exDraw(DataGridViewCellPaintingEventArgs e, Rectangle cellRect, string text, int headerRow, Brush txtColor)
            {
                bkColor = ((bkColor == Color.Yellow) ? Color.White : Color.Yellow);
                using (Brush gridBrush = new SolidBrush(Grid.GridColor))
                {
                    using (Brush backColorBrush = new SolidBrush(e.CellStyle.BackColor))
                    {
                        using (Pen gridLinePen = new Pen(gridBrush))
                        {
                            e.Graphics.FillRectangle(backColorBrush, cellRect);
                            e.Graphics.DrawLine(Pens.LightGray, cellRect.X, cellRect.Y, cellRect.Right, cellRect.Y); //上边

                            e.Graphics.DrawLine(Pens.LightGray, cellRect.X, cellRect.Y + 1, cellRect.X, cellRect.Bottom);  //左边
                            e.Graphics.DrawLine(gridLinePen, cellRect.Right - 1, cellRect.Y + 1, cellRect.Right - 1,
                                                cellRect.Bottom); //右边

                            e.Graphics.DrawLine(gridLinePen, cellRect.X, cellRect.Bottom - 1, cellRect.Right,
                                                cellRect.Bottom - 1); //下边
                            if (text != null)
                            {
                                StringFormat format = new StringFormat();
                                format.Alignment = StringAlignment.Center;
                                format.LineAlignment = StringAlignment.Center;
                                e.Graphics.DrawString(text, e.CellStyle.Font, txtColor, cellRect, format);
                                format.Dispose();
                            }

                        }
                    }
                }
            }

            /// <summary>
            /// Shifts the child's origin back to the main cell's corner, then sizes the whole
            /// block. Example: a child in column 3 of a block based at column 1, with columns 1 and
            /// 2 at 100 and 80 pixels, moves left by 180; rows above it are subtracted in the same
            /// way using header heights.
            /// </summary>
            private Rectangle exGetMergeChildCellRect(exHeaderCell mCell, exHeaderCell cell, int x, int y, int col, int row)
            {
                for (int i = cell.MergeBaseCellCol; i < col; i++)
                {
                    x -= Grid.Columns[i].Width;
                }
                for (int i = cell.MergeBaseCellRow; i < row; i++)
                {
                    y -= theHeaderHeights[i];
                }
                return exGetMergeMainCellRect(mCell, x, y, cell.MergeBaseCellCol, cell.MergeBaseCellRow);
            }
            /// <summary>
            /// Width adds the widths of columns col to col+MergeAcross and height the heights of
            /// header rows row to row+MergeDown; MergeAcross 2 over widths 60, 70 and 80 with
            /// MergeDown 1 over two 20-pixel rows gives 210 by 40.
            /// </summary>
            private Rectangle exGetMergeMainCellRect(exHeaderCell cell, int x, int y, int col, int row)
            {
                int width = 0;

                for (int i = 0; i <= cell.MergeAcross; i++)
                {
                    width += Grid.Columns[i + col].Width;
                }
                int height = theHeaderHeights[row];
                for (int i = 1; i <= cell.MergeDown; i++)
                {
                    height += theHeaderHeights[row + i];
                }
                return new Rectangle(x, y, width, height);
            }

            /// <summary>
            /// Map from column name to header text, built on its first read and kept afterwards, so
            /// header changes made later are not reflected.
            /// </summary>
            private Dictionary<string, string> _ColNameTexts;
            /// <summary>
            /// ColNameTexts
            /// </summary>
            public Dictionary<string, string> ColNameTexts
            {
                get
                {
                    if (_ColNameTexts == null)
                    {
                        Get_ColNameTexts();
                    }
                    return _ColNameTexts;
                }
            }
            /// <summary>
            /// With several header rows each column takes its lowest non-empty header text: a
            /// column whose rows hold Cost and Tax maps to Tax, and one whose lower row is empty
            /// keeps the upper text. Child cells of merges hold empty text, so a merged title
            /// counts only for its base column. Columns with no text are left out.
            /// </summary>
            private void Get_ColNameTexts()
            {
                if (_ColNameTexts == null)
                {
                    _ColNameTexts = new Dictionary<string, string>();
                    for (int m = 0; m < Grid.ColumnCount; m++)
                    {
                        string headerText = "";
                        if (exHeaderRows > 1)
                        {
                            for (int row = 0; row < exHeaderRows; row++)
                            {
                                string currHeaderText = exGetHeaderText(row, m);
                                if (currHeaderText != "")
                                    headerText = currHeaderText;
                            }
                        }
                        else
                        {
                            headerText = Grid.Columns[m].HeaderText;
                        }
                        if (headerText != "")
                        {
                            _ColNameTexts.Add(Grid.Columns[m].Name, headerText);
                        }
                    }
                }
            }


            #region 析构函数
            //析构函数

            ~exGridHeader()
            {
                theHeaderCells = null;
                theHeaderHeights = null;
                _ColNameTexts = null;
                Grid = null;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// MergeNo is a plain cell, MergeYes_Main the top-left cell of a block that carries the
        /// text and span, and MergeYes_child any other cell in the block.
        /// </summary>
        public enum MergeType { MergeNo, MergeYes_Main, MergeYes_child };

        /// <summary>
        /// MergeAcross and MergeDown count the extra columns and rows a main cell covers, so 0 and
        /// 0 mean a single cell; children record their main cell's row and column in the MergeBase
        /// fields.
        /// </summary>
        public class exHeaderCell
        {
            public string text;
            public MergeType Merge;
            public int MergeAcross;
            public int MergeDown;
            public int MergeBaseCellRow;
            public int MergeBaseCellCol;
        }

        /// <summary>
        /// Per-column input rules read by editing, validation, paste, fill, formatting and export,
        /// matched to grid columns by position in ExColPros. A new entry describes a text column of
        /// at most 10 characters.
        /// </summary>
        public class exColPropertyClass
        {
            public exColPropertyClass()
            {
                ColMaxLength = 10;
                ColumnInputType = GridColumnInputType.TextColumm;
            }

            #region ColMaxLength
            private int _ColMaxLength;

            /// <summary>
            /// ColMaxLength
            /// </summary>
            public int ColMaxLength
            {
                get { return _ColMaxLength; }
                // Negative lengths are stored as 0; with 0, ConverCellValue rejects any non-empty
                // text in a text column, while export still sizes that field at 10.
                set { _ColMaxLength = value < 0 ? 0 : value; }
            }
            #endregion
            public GridColumnInputType ColumnInputType;

            #region comboCol 下拉列表
            /// <summary>
            /// Maps short keys to labels for a combo column: OnCellFormatting shows labels,
            /// ConverCellValue turns a label back into its key, and export writes the formatted
            /// label.
            /// </summary>
            private Dictionary<short, string> _DisplayValues = null;
            /// <summary>
            /// ComboDics
            /// </summary>
            public Dictionary<short, string> DisplayValues
            {
                get { return _DisplayValues; }
                set { _DisplayValues = value; }
            }
            #endregion
        }


        public class CodesValues
        {
            public CodesValues(int theCode, string theValue)
            {
                _code = theCode;
                _value = theValue;
            }
            #region Code
            private int _code;

            /// <summary>
            /// C表格集用于单元格下拉列表的组合框的项的代码
            /// </summary>
            public int Code
            {
                get { return _code; }
                set { _code = value; }
            }
            #endregion

            #region Value
            private string _value;

            /// <summary>
            /// C表格集用于单元格下拉列表的组合框的项的值
            /// </summary>
            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
            #endregion
        }
        #endregion
        #region Find Window
        /// <summary>
        /// Created by the first exFind call and kept for later searches.
        /// </summary>
        private GridFindForm FindWindow;

        #region GridFindForm class
        /// <summary>
        /// Modal search dialog bound to one grid: the user picks a column and types text, and a
        /// search moves the grid's current cell to the next match, wrapping to the top.
        /// </summary>
        class GridFindForm : System.Windows.Forms.Form
        {
            BindingSource bs = new BindingSource();

            public GridFindForm(exGrid theGrid, Dictionary<string, string> FindColValues, string DefColName)
            {
                InitializeComponent();
                grid1 = theGrid;
                _exFindColValues = FindColValues;
                FillColName(DefColName);
            }
            private System.Windows.Forms.GroupBox groupBox1;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.CheckBox checkBox_Exact;
            private System.Windows.Forms.Label label2;
            private System.Windows.Forms.Button FindButton;
            private System.Windows.Forms.Button EscButton;
            private System.Windows.Forms.ComboBox comboBox_SelectCol;
            private System.Windows.Forms.ComboBox comboBox_Find;

            private exGrid grid1 = null;
            private Dictionary<string, string> _exFindColValues = null;

            #region FillCol
            /// <summary>
            /// Binds the column list to the dictionary through a BindingSource, showing header
            /// texts and returning column names as values. The default column is found by its
            /// position among the keys, in the same order as the bound items; an unknown name gives
            /// -1, which leaves nothing selected.
            /// </summary>
            private void FillColName(string DefCol)
            {
                bs.DataSource = _exFindColValues;
                comboBox_SelectCol.Items.Clear();
                comboBox_SelectCol.DataSource = bs;
                comboBox_SelectCol.DisplayMember = "Value";
                comboBox_SelectCol.ValueMember = "Key";

                if (DefCol != "")
                {
                    BindingSource bs1 = new BindingSource();
                    bs1.DataSource = _exFindColValues.Keys;
                    comboBox_SelectCol.SelectedIndex = bs1.IndexOf(DefCol);
                }
            }
            #endregion
            #region StartFind
            /// <summary>
            /// When it runs on Load, it overrides the default column whenever the grid has a
            /// current cell.
            /// </summary>
            private void StartSet()
            {
                if (grid1.CurrentCell != null)
                {
                    // The entry for the current column is selected when it is in the list, else the
                    // first entry.
                    int i = new List<string>(_exFindColValues.Keys).IndexOf(grid1.CurrentCell.OwningColumn.Name);
                    comboBox_SelectCol.SelectedIndex = i < 0 ? 0 : i;
                }
            }
            /// <summary>
            /// Searches the selected column from the row after the current cell for the typed text;
            /// with no current cell the address row is -1, so the search starts at row 0. The text
            /// is added to history whether or not a match is found.
            /// </summary>
            private void StartFind()
            {
                if (comboBox_SelectCol.Items.Count == 0) return;
                if (comboBox_SelectCol.SelectedIndex == -1)
                {
                    comboBox_SelectCol.SelectedIndex = 0;
                }
                int rowInt = grid1.CurrentCellAddress.Y + 1;
                string col = comboBox_SelectCol.SelectedValue.ToString();
                string findStr = comboBox_Find.Text;
                Find(rowInt, grid1.RowCount, col, findStr);
                SaveFindHistory();

            }

            /// <summary>
            /// Keeps up to ten distinct recent searches, newest first: with ten entries, the one at
            /// index 9 is removed before the new text is inserted at 0. Empty or already listed
            /// text is not added.
            /// </summary>
            private void SaveFindHistory()
            {
                string curFind_Info = comboBox_Find.Text;
                if (curFind_Info != "" && !comboBox_Find.Items.Contains(curFind_Info))
                {
                    if (comboBox_Find.Items.Count > 9)
                    {
                        comboBox_Find.Items.RemoveAt(9);
                    }
                    comboBox_Find.Items.Insert(0, curFind_Info);
                }
            }
            #endregion
            #region Find
            /// <summary>
            /// Scans rows rowIndex to maxRowIndex-1 and, if nothing matches, scans rows 0 to
            /// rowIndex-1 through a second call, so the search wraps around. Example: current row 7
            /// of 20 searches rows 8 to 19, then 0 to 7; only the call that starts at row 0 reports
            /// not found, so the message appears once. Empty search text does nothing.
            /// </summary>
            private void Find(int rowIndex, int maxRowIndex, string ColName, string findStr)
            {
                if (findStr != "")
                {
                    bool yn_found = false;
                    System.Windows.Forms.DataGridViewCell aCell = null;

                    bool exactSearch = checkBox_Exact.Checked;
                    for (int i = rowIndex; i < maxRowIndex; i++)
                    {
                        aCell = grid1[ColName, i];
                        // Compares the shown text, so combo columns match on labels and numbers on
                        // their formatted form; exact mode needs the whole text to be equal,
                        // otherwise the cell only has to contain the search string.
                        string strCell = aCell.FormattedValue.ToString();
                        if (exactSearch)
                        {
                            if (strCell == findStr)
                            {
                                grid1.CurrentCell = aCell;
                                yn_found = true;
                                break;
                            }
                        }
                        else
                        {
                            if (strCell.IndexOf(findStr) > -1)
                            {
                                grid1.CurrentCell = aCell;
                                yn_found = true;
                                break;
                            }
                        }
                    }
                    if (!yn_found)
                    {
                        if (rowIndex > 0)
                        {
                            Find(0, rowIndex, ColName, findStr);
                            rowIndex = 0;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("未找到!", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                    }
                }
            }
            #endregion
            #region FindForm InitializeComponent
            /// <summary>
            /// Lays out the dialog; Esc closes it through CancelButton, and Enter in the search box
            /// is caught by comboBox_Find_KeyDown.
            /// </summary>
            private void InitializeComponent()
            {
                this.groupBox1 = new System.Windows.Forms.GroupBox();
                this.comboBox_SelectCol = new System.Windows.Forms.ComboBox();
                this.comboBox_Find = new System.Windows.Forms.ComboBox();
                this.checkBox_Exact = new System.Windows.Forms.CheckBox();
                this.label2 = new System.Windows.Forms.Label();
                this.label1 = new System.Windows.Forms.Label();
                this.FindButton = new System.Windows.Forms.Button();
                this.EscButton = new System.Windows.Forms.Button();
                this.groupBox1.SuspendLayout();
                this.CancelButton = this.EscButton;
                this.SuspendLayout();
                //
                // groupBox1
                // 
                this.groupBox1.Controls.Add(this.comboBox_SelectCol);
                this.groupBox1.Controls.Add(this.comboBox_Find);
                this.groupBox1.Controls.Add(this.checkBox_Exact);
                this.groupBox1.Controls.Add(this.label2);
                this.groupBox1.Controls.Add(this.label1);
                this.groupBox1.Location = new System.Drawing.Point(8, 12);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(293, 104);
                this.groupBox1.TabIndex = 0;
                this.groupBox1.TabStop = false;

                this.checkBox_Exact.AutoSize = true;
                this.checkBox_Exact.Location = new System.Drawing.Point(215, 63);
                this.checkBox_Exact.Name = "checkBox_Exact";
                this.checkBox_Exact.Size = new System.Drawing.Size(72, 16);
                this.checkBox_Exact.TabIndex = 3;
                this.checkBox_Exact.Text = "精确查找";
                this.checkBox_Exact.UseVisualStyleBackColor = true;
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(9, 64);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(53, 12);
                this.label2.TabIndex = 6;
                this.label2.Text = "查找范围";
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(9, 25);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(53, 12);
                this.label1.TabIndex = 7;
                this.label1.Text = "查找内容";
                // 
                // FindButton
                // 
                this.FindButton.Location = new System.Drawing.Point(57, 126);
                this.FindButton.Name = "FindButton";
                this.FindButton.Size = new System.Drawing.Size(67, 20);
                this.FindButton.TabIndex = 4;
                this.FindButton.Text = "查找(&F)";
                this.FindButton.UseVisualStyleBackColor = true;
                this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
                // 
                // EscButton
                this.EscButton.Location = new System.Drawing.Point(196, 126);
                this.EscButton.Name = "EscButton";
                this.EscButton.Size = new System.Drawing.Size(67, 20);
                this.EscButton.TabIndex = 5;
                this.EscButton.Text = "取消(&C)";
                this.EscButton.UseVisualStyleBackColor = true;
                this.EscButton.Click += new System.EventHandler(this.EscButton_Click);
                //
                this.comboBox_Find.FormattingEnabled = true;
                this.comboBox_Find.Location = new System.Drawing.Point(69, 22);
                this.comboBox_Find.Name = "comboBox_Find";
                this.comboBox_Find.Size = new System.Drawing.Size(218, 20);
                this.comboBox_Find.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_Find_KeyDown);
                this.comboBox_Find.TabIndex = 1;
                //
                this.comboBox_SelectCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBox_SelectCol.FormattingEnabled = true;
                this.comboBox_SelectCol.Location = new System.Drawing.Point(69, 59);
                this.comboBox_SelectCol.Name = "comboBox_SelectCol";
                this.comboBox_SelectCol.Size = new System.Drawing.Size(129, 20);
                this.comboBox_SelectCol.TabIndex = 2;
                //
                // FindForm
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(313, 158);
                this.Controls.Add(this.EscButton);
                this.Controls.Add(this.FindButton);
                this.Controls.Add(this.groupBox1);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.ShowInTaskbar = false;
                this.Name = "FindForm";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "查找";
                this.Load += new System.EventHandler(this.FindForm_Load);
                this.Shown += new System.EventHandler(this.FindForm_Shown);
                this.groupBox1.ResumeLayout(false);
                this.groupBox1.PerformLayout();
                this.ResumeLayout(false);
            }
            #endregion
            #region 析构函数
            //析构函数
            ~GridFindForm()
            {
                grid1 = null;
            }
            #endregion

            #region event
            private void FindForm_Load(object sender, EventArgs e)
            {
                StartSet();
            }

            private void FindForm_Shown(object sender, EventArgs e)
            {
                comboBox_Find.Focus();
            }
            private void EscButton_Click(object sender, EventArgs e)
            {
                Close();
            }
            private void FindButton_Click(object sender, EventArgs e)
            {
                StartFind();
            }
            /// <summary>
            /// Enter starts a search, and suppressing the key press keeps it from reaching the
            /// combo box.
            /// </summary>
            private void comboBox_Find_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    StartFind();
                    e.SuppressKeyPress = true;
                }
            }
            #endregion
        }
        #endregion
        #endregion

        #region Form ContextMenuStrip
        /// <summary>
        /// Cell under the last mouse release, read by the freeze and sort menu items to know which
        /// column was right-clicked.
        /// </summary>
        protected int MouseAtCol;
        protected int MouseAtRow;
        /// <summary>
        /// When false, right-clicking a data cell shows no menu.
        /// </summary>
        public bool ShowGridDataMenuYn = true;
        private Point MouseLocation = new Point(0, 0);

        private ContextMenuStrip GridHeaderMenu;
        private ContextMenuStrip GridAllSetMenu;
        private ToolStripMenuItem FrozenColToolStripMenuItem;
        private ToolStripMenuItem AutoResizeColumnsToolStripMenuItem;
        private ToolStripMenuItem AllFormatSetToolStripMenuItem;
        private ToolStripMenuItem AlternatingRowsStyleToolStripMenuItem;
        private ToolStripMenuItem ColSetToolStripMenuItem;
        private ToolStripMenuItem DeleteColStyleToolStripMenuItem;
        private ToolStripMenuItem CopyHeaderRowStripMenuItem;
        private ToolStripMenuItem Sort_AscToolStripMenuItem;
        private ToolStripMenuItem Sort_DescToolStripMenuItem;
        private ContextMenuStrip GridDataMenu;
        private ToolStripMenuItem CopyToolStripMenuItem;
        private ToolStripMenuItem PasteToolStripMenuItem;
        private ToolStripMenuItem ExportDataToolStripMenuItem;
        private ToolStripMenuItem CellsIncreaseToolStripMenuItem;

        /// <summary>
        /// Builds three context menus: the column header menu for freezing, column style, copying
        /// the header row and sorting; the top-left corner menu for grid style, alternating row
        /// style and auto width; and the data menu for copy, paste, export and increment. Each
        /// Click handler is removed before it is added, so it is attached exactly once.
        /// </summary>
        private void InitMenu()
        {
            //此右键菜单专门为表格标题准备
            this.GridHeaderMenu = new System.Windows.Forms.ContextMenuStrip();
            this.GridHeaderMenu.Name = "RightMenu";
            this.GridHeaderMenu.Size = new System.Drawing.Size(153, 70);

            this.FrozenColToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteColStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ColSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyHeaderRowStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Sort_AscToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Sort_DescToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            this.GridHeaderMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                FrozenColToolStripMenuItem,
                ColSetToolStripMenuItem,
                DeleteColStyleToolStripMenuItem,
                CopyHeaderRowStripMenuItem,
                Sort_AscToolStripMenuItem,
                Sort_DescToolStripMenuItem
                });

            //gridHeaderMenu-->FrozenCol
            this.FrozenColToolStripMenuItem.Name = "FrozenColToolStripMenuItem";
            this.FrozenColToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.FrozenColToolStripMenuItem.Text = "冻结选中列";
            this.FrozenColToolStripMenuItem.Click -= new System.EventHandler(this.FrozenColToolStripMenuItem_Click);
            this.FrozenColToolStripMenuItem.Click += new System.EventHandler(this.FrozenColToolStripMenuItem_Click);

            //gridHeaderMenu-->ColStyle
            this.ColSetToolStripMenuItem.Name = "ColSetToolStripMenuItem";
            this.ColSetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ColSetToolStripMenuItem.Text = "(&S)列样式设置";
            this.ColSetToolStripMenuItem.Click -= new System.EventHandler(this.ColSetToolStripMenuItem_Click);
            this.ColSetToolStripMenuItem.Click += new System.EventHandler(this.ColSetToolStripMenuItem_Click);

            //gridHeaderMenu-->DeleteColStyle
            this.DeleteColStyleToolStripMenuItem.Name = "DeleteColStyleToolStripMenuItem";
            this.DeleteColStyleToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.DeleteColStyleToolStripMenuItem.Text = "(&D)删除列样式";
            this.DeleteColStyleToolStripMenuItem.Click -= new System.EventHandler(this.DeleteColStyleToolStripMenuItem_Click);
            this.DeleteColStyleToolStripMenuItem.Click += new System.EventHandler(this.DeleteColStyleToolStripMenuItem_Click);

            //gridHeaderMenu->CopyHeaderRow
            this.CopyHeaderRowStripMenuItem.Name = "CopyHeaderRowStripMenuItem";
            this.CopyHeaderRowStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.CopyHeaderRowStripMenuItem.Text = "复制标题行";
            this.CopyHeaderRowStripMenuItem.Click -= new System.EventHandler(this.CopyHeaderRowStripMenuItem_Click);
            this.CopyHeaderRowStripMenuItem.Click += new System.EventHandler(this.CopyHeaderRowStripMenuItem_Click);

            //gridHeaderMenu->Sort_Asc
            this.Sort_AscToolStripMenuItem.Name = "Sort_AscToolStripMenuItem";
            this.Sort_AscToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.Sort_AscToolStripMenuItem.Text = "升序(&A)";
            this.Sort_AscToolStripMenuItem.CheckOnClick = true;
            this.Sort_AscToolStripMenuItem.Click -= new System.EventHandler(this.Sort_AscToolStripMenuItem_Click);
            this.Sort_AscToolStripMenuItem.Click += new System.EventHandler(this.Sort_AscToolStripMenuItem_Click);

            //gridHeaderMenu->Sort_Desc
            this.Sort_DescToolStripMenuItem.Name = "Sort_DescToolStripMenuItem";
            this.Sort_DescToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.Sort_DescToolStripMenuItem.Text = "降序(&E)";
            this.Sort_DescToolStripMenuItem.CheckOnClick = true;
            this.Sort_DescToolStripMenuItem.Click -= new System.EventHandler(this.Sort_DescToolStripMenuItem_Click);
            this.Sort_DescToolStripMenuItem.Click += new System.EventHandler(this.Sort_DescToolStripMenuItem_Click);

            AllFormatSetToolStripMenuItem = new ToolStripMenuItem();
            AllFormatSetToolStripMenuItem.Name = "AllFormatSetToolStripMenuItem";
            AllFormatSetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            AllFormatSetToolStripMenuItem.Text = "表格总样式";
            this.AllFormatSetToolStripMenuItem.Click -= new System.EventHandler(this.AllFormatSetToolStripMenuItem_Click);
            this.AllFormatSetToolStripMenuItem.Click += new System.EventHandler(this.AllFormatSetToolStripMenuItem_Click);

            this.AlternatingRowsStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AlternatingRowsStyleToolStripMenuItem.Name = "AlternatingRowsStyleToolStripMenuItem";
            this.AlternatingRowsStyleToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AlternatingRowsStyleToolStripMenuItem.Text = "奇数行样式";
            this.AlternatingRowsStyleToolStripMenuItem.Click -= new System.EventHandler(this.AlternatingRowsStyleToolStripMenuItem_Click);
            this.AlternatingRowsStyleToolStripMenuItem.Click += new System.EventHandler(this.AlternatingRowsStyleToolStripMenuItem_Click);

            //AutoResizeColumns
            this.AutoResizeColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AutoResizeColumnsToolStripMenuItem.Name = "AutoResizeColumnsToolStripMenuItem";
            this.AutoResizeColumnsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AutoResizeColumnsToolStripMenuItem.Text = "自动调整所有列宽";
            this.AutoResizeColumnsToolStripMenuItem.Click -= new System.EventHandler(this.AutoResizeColumnsToolStripMenuItem_Click);
            this.AutoResizeColumnsToolStripMenuItem.Click += new System.EventHandler(this.AutoResizeColumnsToolStripMenuItem_Click);

            this.GridAllSetMenu = new ContextMenuStrip();
            this.GridAllSetMenu.Name = "GridAllSetMenu";
            this.GridAllSetMenu.Size = new System.Drawing.Size(153, 70);

            this.GridAllSetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                AllFormatSetToolStripMenuItem,
            AlternatingRowsStyleToolStripMenuItem,
                AutoResizeColumnsToolStripMenuItem
            });

            //DataAllMenu
            this.GridDataMenu = new ContextMenuStrip();
            this.GridDataMenu.Name = "DataMenu";
            this.GridDataMenu.Size = new System.Drawing.Size(153, 70);

            this.ExportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            //gridDataMenu-->ExportData
            this.ExportDataToolStripMenuItem.Name = "ExportDataToolStripMenuItem";
            this.ExportDataToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ExportDataToolStripMenuItem.Text = "&导出数据为Excel文件(&X)";
            this.ExportDataToolStripMenuItem.Click -= new System.EventHandler(this.ExportDataToolStripMenuItem_Click);
            this.ExportDataToolStripMenuItem.Click += new System.EventHandler(this.ExportDataToolStripMenuItem_Click);
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.CopyToolStripMenuItem.Text = "复制文本(&C)";
            this.CopyToolStripMenuItem.Click -= new System.EventHandler(this.CopyToolStripMenuItem_Click);
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);

            this.PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            this.PasteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.PasteToolStripMenuItem.Text = "粘贴文本(&V)";
            this.PasteToolStripMenuItem.Click -= new System.EventHandler(this.PasteToolStripMenuItem_Click);
            this.PasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);

            this.CellsIncreaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CellsIncreaseToolStripMenuItem.Name = "CellsIncrease";
            this.CellsIncreaseToolStripMenuItem.Text = "数字递增";
            this.CellsIncreaseToolStripMenuItem.ToolTipText = "数字递增：1,2,3,4,5...";
            this.CellsIncreaseToolStripMenuItem.Click -= new System.EventHandler(this.CellsIncreaseToolStripMenuItem_Click);
            this.CellsIncreaseToolStripMenuItem.Click += new System.EventHandler(this.CellsIncreaseToolStripMenuItem_Click);
            this.CellsIncreaseToolStripMenuItem.Enabled = true;

            //DataMenu
            this.GridDataMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyToolStripMenuItem,
            this.PasteToolStripMenuItem,
            ExportDataToolStripMenuItem,
            CellsIncreaseToolStripMenuItem
            });
        }
        /// <summary>
        /// DataGridView鼠标点击时的事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Kept so the context menus open where the button was released, in grid coordinates.
            MouseLocation.X = e.X;
            MouseLocation.Y = e.Y;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Records the clicked cell and shows the matching menu for right-clicks: column header,
        /// top-left corner or data cell.
        /// </summary>
        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            MouseAtCol = e.ColumnIndex;
            MouseAtRow = e.RowIndex;
            // Before the header menu opens, the freeze item's text reflects the clicked column's
            // state, the column style items are enabled only when whole columns are selected, and
            // the sort checks follow the stored sort.
            if (e.RowIndex == -1 && e.Button == MouseButtons.Right)
            {
                if (e.ColumnIndex >= 0)
                {
                    FrozenColToolStripMenuItem.Text = Columns[MouseAtCol].Frozen ? "取消冻结此列及之后列" : "冻结此列及之前列";
                    ColSetToolStripMenuItem.Enabled = (SelectedColumns.Count > 0);
                    DeleteColStyleToolStripMenuItem.Enabled = ColSetToolStripMenuItem.Enabled;
                    SetSortMenu(e.ColumnIndex);
                    GridHeaderMenu.Show(this, MouseLocation);
                }
                else if (e.ColumnIndex == -1)
                {
                    GridAllSetMenu.Show(this, MouseLocation);
                }
            }
            else if (e.RowIndex > -1 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Right && ShowGridDataMenuYn)
            {
                // No menu appears while the text editor has focus. With fewer than two cells
                // selected the clicked cell becomes current first, so the menu acts on it; a
                // larger selection is kept.
                if (!(gridTextbox != null && gridTextbox.Focused))
                {
                    if (SelectedCells.Count < 2)
                    {
                        CurrentCell = this[e.ColumnIndex, e.RowIndex];
                    }
                    GridDataMenu.Show(this, MouseLocation);
                }
            }
            base.OnCellMouseUp(e);
        }

        private void AllFormatSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAllCellsStyle();
        }

        private void AlternatingRowsStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAlternatingRowsStyle();
        }

        private void ColSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetColStyle();
        }

        private void DeleteColStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteColStyle();
        }

        /// <summary>
        /// Resets font, alignment and colours of each selected column, so those cells fall back to
        /// the grid's default and alternating styles.
        /// </summary>
        private void DeleteColStyle()
        {
            foreach (DataGridViewColumn col in SelectedColumns)
            {
                col.DefaultCellStyle.Font = null;
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.NotSet;
                col.DefaultCellStyle.ForeColor = Color.Empty;
                col.DefaultCellStyle.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// Copies the grid's default style and row height into a CellStyleClass, lets the user edit
        /// it in the dialog, and writes it back only when OK was pressed.
        /// </summary>
        private void SetAllCellsStyle()
        {
            CellStyleClass style = new CellStyleClass();
            style.前景色 = DefaultCellStyle.ForeColor;
            style.背景色 = DefaultCellStyle.BackColor;
            style.字体 = DefaultCellStyle.Font;
            style.对齐方式 = DefaultCellStyle.Alignment;
            style.默认行高 = RowTemplate.Height;
            CellFormatForm form = new CellFormatForm();
            form.CellStyle = style;
            form.ShowDialog();
            if (form.OkYn)
            {
                DefaultCellStyle.ForeColor = style.前景色;
                DefaultCellStyle.BackColor = style.背景色;
                DefaultCellStyle.Font = style.字体;
                DefaultCellStyle.Alignment = style.对齐方式;
                // A changed row height is applied to the row template for new rows and to every
                // existing row; an unchanged height leaves rows as they are.
                if (style.默认行高 != RowTemplate.Height)
                {
                    RowTemplate.Height = style.默认行高;
                    foreach (DataGridViewRow row in Rows)
                    {
                        row.Height = style.默认行高;
                    }
                }
            }
            form.Dispose();
        }

        /// <summary>
        /// Same edit-and-write-back cycle for the alternating rows' colours and font.
        /// </summary>
        private void SetAlternatingRowsStyle()
        {
            CellStyleColorFont_Calss style = new CellStyleColorFont_Calss();
            style.前景色 = AlternatingRowsDefaultCellStyle.ForeColor;
            style.背景色 = AlternatingRowsDefaultCellStyle.BackColor;
            style.字体 = AlternatingRowsDefaultCellStyle.Font;
            CellFormatForm form = new CellFormatForm();
            form.AlterRowStyle = style;
            form.ShowDialog();
            if (form.OkYn)
            {
                AlternatingRowsDefaultCellStyle.ForeColor = style.前景色;
                AlternatingRowsDefaultCellStyle.BackColor = style.背景色;
                AlternatingRowsDefaultCellStyle.Font = style.字体;
            }
            form.Dispose();
        }

        /// <summary>
        /// Edits the style of all selected columns at once; it runs from a menu item enabled only
        /// when columns are selected, so the style list is never empty.
        /// </summary>
        private void SetColStyle()
        {
            List<CellStyleClass> styles = new List<CellStyleClass>();
            foreach (DataGridViewColumn col in SelectedColumns)
            {
                CellStyleClass colStyle = new CellStyleClass();
                colStyle.字体 = col.DefaultCellStyle.Font;
                colStyle.对齐方式 = col.DefaultCellStyle.Alignment;
                colStyle.前景色 = col.DefaultCellStyle.ForeColor;
                colStyle.背景色 = col.DefaultCellStyle.BackColor;
                styles.Add(colStyle);
            }

            //各列样式不一致的项置为空
            CellStyleClass style = styles[0];
            for (int i = 1; i < styles.Count; i++)
            {
                style.字体 = styles[i].字体 == style.字体 ? style.字体 : null;
                style.对齐方式 = styles[i].对齐方式 == style.对齐方式 ? style.对齐方式 : DataGridViewContentAlignment.NotSet;
                style.前景色 = styles[i].前景色 == style.前景色 ? style.前景色 : Color.Empty;
                style.背景色 = styles[i].背景色 == style.背景色 ? style.背景色 : Color.Empty;
            }

            CellFormatForm form = new CellFormatForm();
            form.CellStyle = style;
            form.ShowDialog();
            // CellStyle is null only when the dialog closed without OK. On OK only properties that
            // hold a value are applied, so a mixed property left empty keeps each column's own
            // setting.
            if (form.CellStyle != null)
            {
                foreach (DataGridViewColumn col in SelectedColumns)
                {
                    if (style.字体 != null)
                    {
                        col.DefaultCellStyle.Font = style.字体;
                    }
                    if (style.前景色 != Color.Empty)
                    {
                        col.DefaultCellStyle.ForeColor = style.前景色;
                    }
                    if (style.背景色 != Color.Empty)
                    {
                        col.DefaultCellStyle.BackColor = style.背景色;
                    }
                    if (style.对齐方式 != DataGridViewContentAlignment.NotSet)
                    {
                        col.DefaultCellStyle.Alignment = style.对齐方式;
                    }
                }
            }
            form.Dispose();
        }

        /// <summary>
        /// Toggles Frozen on the column under the last right-click.
        /// </summary>
        private void FrozenColToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Columns[MouseAtCol].Frozen = !Columns[MouseAtCol].Frozen;
        }

        #endregion

        #region exGridUndo
        /// <summary>
        /// A stack of undo batches, each a list of cell positions with their old values; a push
        /// beyond 1000 batches drops the oldest, and Undo pops the newest.
        /// </summary>
        public class gridUndo
        {
            #region undo private variable
            //变量全部为私有的
            private const int undoMax = 1000;
            /// <summary>
            /// One cell's column index, row index and the value it held when the batch was pushed.
            /// </summary>
            public struct undoStruct
            {
                private int _colIndex;
                private int _rowIndex;
                private object _cellValue;

                #region ColIndex
                public int ColIndex
                {
                    get { return _colIndex; }
                    set { _colIndex = value; }
                }
                #endregion
                #region RowIndex
                public int RowIndex
                {
                    get { return _rowIndex; }
                    set { _rowIndex = value; }
                }
                #endregion
                #region CellValue
                public object CellValue
                {
                    get { return _cellValue; }
                    set { _cellValue = value; }
                }
                #endregion

                public undoStruct(int col, int row, object value)
                {
                    _colIndex = col;
                    _rowIndex = row;
                    _cellValue = value;
                }
            }
            /// <summary>
            /// One undo batch; each constructor copies the positions and current values of the
            /// given cells at the moment of the push.
            /// </summary>
            private class undoClass
            {
                private List<undoStruct> undoLst = new List<undoStruct>();
                /// <summary>
                /// undoLst
                /// </summary>
                public List<undoStruct> UndoList
                {
                    get { return undoLst; }
                }

                private DataGridViewRow row;

                public undoClass(List<DataGridViewCell> cells)
                {
                    foreach (DataGridViewCell aCell in cells)
                    {
                        undoLst.Add(new undoStruct(aCell.ColumnIndex, aCell.RowIndex, aCell.Value));
                    }
                }

                public undoClass(DataGridViewSelectedCellCollection cells)
                {
                    foreach (DataGridViewCell aCell in cells)
                    {
                        undoLst.Add(new undoStruct(aCell.ColumnIndex, aCell.RowIndex, aCell.Value));
                    }
                }

                public undoClass(int col, int row, object originalValue)
                {
                    undoLst.Add(new undoStruct(col, row, originalValue));
                }
            }
            private List<undoClass> undoList = new List<undoClass>();
            #endregion

            #region AddUndo
            public void AddUndo(int col, int row, object originalValue)
            {
                BeforeAdd();
                undoList.Add(new undoClass(col, row, originalValue));
            }

            public void AddUndo(DataGridViewSelectedCellCollection cells)
            {
                BeforeAdd();
                undoList.Add(new undoClass(cells));
            }

            public void AddUndo(List<DataGridViewCell> cells)
            {
                BeforeAdd();
                undoList.Add(new undoClass(cells));
            }

            /// <summary>
            /// With 1000 batches stored the next push first removes the oldest, so the count stays
            /// at 1000.
            /// </summary>
            private void BeforeAdd()
            {
                if (undoList.Count == undoMax)
                {
                    undoList.RemoveAt(0);
                }
            }
            #endregion

            #region clear list
            public void Clear()
            {
                undoList.Clear();
            }
            #endregion

            #region count
            /// <summary>
            /// Undo count
            /// </summary>
            public int count
            {
                get
                {
                    return undoList.Count;
                }
            }
            #endregion

            #region undo
            /// <summary>
            /// 回撤
            /// </summary>
            /// <param name="grid1"></param>
            public void Undo(exGrid grid1)
            {
                // Restores the newest batch and removes it. Combo cells are restored even if
                // read-only, other read-only cells are skipped, and an entry that fails, such as
                // one for a row that is gone, is ignored. Setting Value in code raises no cell
                // validation, so the restore adds no new batch.
                if (count > 0)
                {
                    undoClass lastCells = undoList[count - 1];
                    foreach (undoStruct entry in lastCells.UndoList)
                    {
                        try
                        {
                            DataGridViewCell aCell = grid1[entry.ColIndex, entry.RowIndex];
                            if (grid1.ExColPros[entry.ColIndex].ColumnInputType == GridColumnInputType.comboCol || !aCell.ReadOnly)
                            {
                                aCell.Value = entry.CellValue;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    undoList.RemoveAt(count - 1);
                }
            }
            #endregion
        }
        #endregion

        #region FormatSet stru
        /// <summary>
        /// Edited in place by the PropertyGrid of CellFormatForm; the attributes supply the
        /// categories and descriptions it shows.
        /// </summary>
        public class CellStyleClass
        {
            #region 字体
            /// <summary>
            /// 字体
            /// </summary>
            [Description("单元格字体")]
            [Category("字体.颜色")]
            public System.Drawing.Font 字体 { get; set; }
            #endregion

            #region 前景色
            [Description("单元格前景色")]
            [Category("字体.颜色")]
            public System.Drawing.Color 前景色 { get; set; }
            #endregion

            #region 背景色
            [Category("字体.颜色")]
            [Description("单元格背景色")]
            public System.Drawing.Color 背景色 { get; set; }
            #endregion

            #region 对齐方式
            [Category("布局")]
            [Description("单元格对齐方式")]
            public System.Windows.Forms.DataGridViewContentAlignment 对齐方式 { get; set; }
            #endregion


            private int rowHeight;
            /// <summary>
            /// Accepts only 6 to 299; any other value is ignored and the last accepted one, 0 at
            /// first, stays.
            /// </summary>
            public int 默认行高
            {
                get { return rowHeight; }
                set
                {
                    if (value > 5 && value < 300)
                    {
                        rowHeight = value;
                    }
                }
            }
        }

        public class CellStyleColorFont_Calss
        {
            #region 字体
            /// <summary>
            /// 字体
            /// </summary>
            [Description("单元格字体")]
            public System.Drawing.Font 字体 { get; set; }
            #endregion

            #region 前景色
            [Description("单元格前景色")]
            public System.Drawing.Color 前景色 { get; set; }
            #endregion

            #region 背景色
            [Description("单元格背景色")]
            public System.Drawing.Color 背景色 { get; set; }
            #endregion
        }

        #endregion

        #region ColSet-->FormatSet-->CellFormatForm class
        /// <summary>
        /// Shows CellStyle, or AlterRowStyle when CellStyle is null, in a PropertyGrid that edits
        /// the object directly; after ShowDialog callers read OkYn or a null CellStyle to know
        /// whether OK was pressed.
        /// </summary>
        class CellFormatForm : System.Windows.Forms.Form
        {
            public bool OkYn = false;

            #region CellStyle
            /// <summary>
            /// CellStyle
            /// </summary>
            public CellStyleClass CellStyle { get; set; }
            public CellStyleColorFont_Calss AlterRowStyle { get; set; }
            #endregion

            private System.Windows.Forms.PropertyGrid propertyGrid1;
            private System.Windows.Forms.Button Ok_button;
            private System.Windows.Forms.Button Cancel_button;

            public CellFormatForm()
            {
                InitializeComponent();
            }

            protected override void Dispose(bool disposing)
            {
                // The property grid's font is made for this form alone, so it goes with the form.
                Font font = propertyGrid1.Font;
                base.Dispose(disposing);
                if (disposing)
                    font.Dispose();
            }
            private void InitializeComponent()
            {
                this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
                this.Ok_button = new System.Windows.Forms.Button();
                this.Cancel_button = new System.Windows.Forms.Button();
                this.SuspendLayout();
                // 
                // propertyGrid1
                // 
                this.propertyGrid1.Location = new System.Drawing.Point(-1, 2);
                this.propertyGrid1.Name = "propertyGrid1";
                this.propertyGrid1.Size = new System.Drawing.Size(323, 252);
                this.propertyGrid1.Font = new Font("宋体",12.0f);
                this.propertyGrid1.TabIndex = 7;
                this.Ok_button.Location = new System.Drawing.Point(33, 260);
                this.Ok_button.Name = "Ok_button";
                this.Ok_button.Size = new System.Drawing.Size(75, 23);
                this.Ok_button.TabIndex = 8;
                this.Ok_button.Text = "确定(&O)";
                this.Ok_button.UseVisualStyleBackColor = true;
                this.Ok_button.Click += new System.EventHandler(this.Ok_button_Click);

                this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Cancel_button.Location = new System.Drawing.Point(172, 260);
                this.Cancel_button.Name = "Cancel_button";
                this.Cancel_button.Size = new System.Drawing.Size(75, 23);
                this.Cancel_button.TabIndex = 9;
                this.Cancel_button.Text = "取消(&C)";
                this.Cancel_button.UseVisualStyleBackColor = true;
                this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
                // 
                // CellFormatForm form
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.MaximizeBox = false;
                this.CancelButton = this.Cancel_button;
                this.ClientSize = new System.Drawing.Size(325, 295);
                this.Controls.Add(this.Cancel_button);
                this.Controls.Add(this.Ok_button);
                this.Controls.Add(this.propertyGrid1);
                this.Name = "CellFormatForm";
                this.Text = "样式设置";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Load += new System.EventHandler(this.CellFormatForm_Load);
                this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CellFormatForm_FormClosed);
                this.ResumeLayout(false);
            }

            /// <summary>
            /// CellStyle takes precedence when both are set; with neither set the property grid
            /// stays empty.
            /// </summary>
            private void CellFormatForm_Load(object sender, EventArgs e)
            {
                if (CellStyle != null)
                {
                    propertyGrid1.SelectedObject = CellStyle;
                }
                else if (AlterRowStyle != null)
                {
                    propertyGrid1.SelectedObject = AlterRowStyle;
                }
            }

            /// <summary>
            /// Without OK the CellStyle reference is dropped, which SetColStyle reads as a cancel;
            /// the edited object itself keeps any changes already made in the property grid.
            /// </summary>
            private void CellFormatForm_FormClosed(object sender, FormClosedEventArgs e)
            {
                if (!OkYn)
                {
                    CellStyle = null;
                }
            }

            private void Cancel_button_Click(object sender, EventArgs e)
            {
                this.Close();
            }

            /// <summary>
            /// OkYn is set before closing so FormClosed keeps CellStyle.
            /// </summary>
            private void Ok_button_Click(object sender, EventArgs e)
            {
                OkYn = true;
                this.Close();
            }
        }
        #endregion

        #region list struct class
        /// <summary>
        /// ListCombo
        /// </summary>
        public class ListCombo
        {
            public ListCombo(string theCode, string theValue)
            {
                _code = theCode;
                _value = theValue;
            }
            #region Code
            private string _code;

            /// <summary>
            /// C表格集用于单元格下拉列表的组合框的项的代码
            /// </summary>
            public string Code
            {
                get { return _code; }
                set { _code = value; }
            }
            #endregion

            #region Value
            private string _value;

            /// <summary>
            /// C表格集用于单元格下拉列表的组合框的项的值
            /// </summary>
            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
            #endregion
        }
        #endregion

        #region ExportTOAccess
        /// <summary>
        /// 导出Excel
        /// </summary>
        private string ExportTableName = "[sheet1$]";

        /// <summary>
        /// Template file copied to the chosen path before export; the sheet table is then created
        /// inside that copy.
        /// </summary>
        public string ExcelTempalteName = CyveNia.kqInit.GridViewPath + "exportTempalte.xls";

        private void ExportDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportToExcel();
        }

        /// <summary>
        /// Writes a gb2312-encoded tab-separated text file with an .xls name, covering visible
        /// columns only. Headers go through ReplValue, so every header is cut to 20 characters.
        /// </summary>
        public void ExportToExcelAsText()//导出Excel
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "xls";
            sfd.Filter = "Excel文件|*.xls";
            string name = null;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                name = sfd.FileName;
                try
                {
                    // An existing file is deleted first, and a failure while deleting or writing
                    // is reported in a message box instead of being thrown.
                    if (File.Exists(name))
                    {
                        File.Delete(name);
                    }
                    using (StreamWriter sw = new StreamWriter(name, false, Encoding.GetEncoding("gb2312")))
                    {
                        FillDataToExcel(sw);
                    }
                    MessageBox.Show("导出成功!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("出现错误，错误原因：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Writes a header line, then one line per grid row with each visible column's raw Value
        /// rather than its shown text, so combo columns carry keys. Tabs and CRLF are stripped from
        /// values: 5 and a, tab, b become 5, tab, ab.
        /// </summary>
        private void FillDataToExcel(StreamWriter sw)
        {
            List<string> visibleColNames = new List<string>();

            string strRow = "";
            string headerText;
            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Visible)
                {
                    visibleColNames.Add(col.Name);
                    headerText = col.HeaderText;
                    headerText = ReplValue(null, headerText);
                    if (strRow != "")
                    {
                        strRow = strRow + "\t" + headerText;
                    }
                    else
                    {
                        strRow = headerText;
                    }
                }
            }
            sw.WriteLine(strRow);

            string line;
            string cellText;
            foreach (DataGridViewRow row in this.Rows)
            {
                line = "";
                foreach (string name in visibleColNames)
                {
                    cellText = "";
                    if (row.Cells[name].Value != null)
                    {
                        cellText = row.Cells[name].Value.ToString();
                    }
                    // Only tabs and line breaks would break the row; the value is kept otherwise.
                    cellText = cellText.Replace("\t", "").Replace("\r\n", "");
                    if (line != "")
                    {
                        line = line + "\t" + cellText;
                    }
                    else
                    {
                        line = cellText;
                    }
                }
                sw.WriteLine(line);
            }
        }
        /// <summary>
        /// Cuts to 20 characters first, then removes tabs, CRLF, single quotes, parentheses,
        /// commas, hyphens and any character in InvalidChars, so the result can be shorter than 20;
        /// "Price (net)" becomes "Price net". The loop runs backwards so each removal leaves the
        /// indexes still to be checked in place.
        /// </summary>
        private string ReplValue(char[] InvalidChars, string txt)
        {
            if (txt.Length > 20)
            {
                txt = txt.Substring(0, 20);
            }
            txt = txt.Replace("\t", "");
            txt = txt.Replace("\r\n", "");
            txt = txt.Replace("'", "");
            txt = txt.Replace("(", "");
            txt = txt.Replace(")", "");
            txt = txt.Replace(",", "");
            txt = txt.Replace("-", "");
            for (int i = txt.Length - 1; i >= 0; i--)
            {
                if (InvalidChars != null && InvalidChars.Contains<char>(txt[i])) txt = txt.Remove(i, 1);
            }
            return txt;
        }

        /// <summary>
        /// Exports every row and column into a copy of the template through OLE DB: creates a sheet
        /// table from the headers and inserts one row per grid row. An empty grid only shows a
        /// message.
        /// </summary>
        public void ExportToExcel()//导出Excel
        {
            if (RowCount == 0)
            {
                MessageBox.Show("没有数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "xls";
            sfd.Filter = "Excel文件|*.xls";
            string fileName = null;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    fileName = sfd.FileName;
                    try
                    {
                        // The template is copied over any existing file; if copying fails the
                        // export stops after the message.
                        File.Copy(ExcelTempalteName, fileName, true);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("出现错误，错误原因：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // HDR=YES makes the first sheet row the field names, matching the names given
                    // in CREATE TABLE and INSERT.
                    string connStr = "Provider=Microsoft.jet.oledb.4.0;" +
                        "Extended Properties='Excel 8.0;HDR=YES;IMEX=2';" +
                        "Data Source={0};"
                        ;
                    connStr = string.Format(connStr, fileName);
                    OleDbConnection conExcel = new OleDbConnection(connStr);
                    conExcel.Open();
                    List<string> colHeaderTexts;
                    string CreateExcelSheetSql = GetCreateExcelSheetSql(out colHeaderTexts);
                    // yn records whether CREATE TABLE and the inserts succeeded; the connection is
                    // closed after that step whether or not it failed, and success is reported
                    // only when it did not.
                    bool yn = true;
                    try
                    {
                        //create tablesheet
                        OleDbCommand sqlCommand = new OleDbCommand(CreateExcelSheetSql, conExcel);
                        sqlCommand.ExecuteNonQuery();
                        //INSERT DATA
                        InsertExcelData(colHeaderTexts, conExcel);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("错误:" + ex.Message);
                        yn = false;
                    }
                    conExcel.Close();
                    conExcel.Dispose();
                    if (yn)
                    {
                        MessageBox.Show("导出成功!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("出现错误：" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Single-row headers use the column's HeaderText; multi-row headers use the lowest row
        /// with non-empty text, so a merged title above several columns gives way to each column's
        /// own lower title.
        /// </summary>
        private string GetHeaderText(int colIndex)
        {
            String text = "";
            if (exHeader.exHeaderRows < 2)
            {
                text = Columns[colIndex].HeaderText;
            }
            else
            {
                for (int row = 0; row < exHeader.exHeaderRows; row++)
                {
                    string currHeaderText = exHeader.exGetHeaderText(row, colIndex);
                    if (!string.IsNullOrEmpty(currHeaderText))
                        text = currHeaderText;
                }
            }
            return text;
        }
        /// <summary>
        /// Builds CREATE TABLE with one field per grid column, hidden ones included, and returns
        /// the field names in column order for InsertExcelData. Names are cleaned by ReplValue with
        /// the file-name invalid characters, and an empty result becomes A.
        /// </summary>
        private string GetCreateExcelSheetSql(out List<string> ColHeaderTexts)
        {
            ColHeaderTexts = new List<string>();
            string sql = "Create Table " + ExportTableName + " (";
            char[] InvalidChars = Path.GetInvalidFileNameChars();
            for (int col = 0; col < ColumnCount; col++)
            {
                string pSql = "";
                string txt = GetHeaderText(col);
                txt = ReplValue(InvalidChars, txt);
                if (txt == "")
                    txt = "A";
                string newText = txt;
                // Duplicates get a number: three columns titled Qty become Qty, Qty1 and Qty2;
                // suffixes 1 to 99 are tried.
                for (int t = 1; t < 100; t++)
                {
                    if (!ColHeaderTexts.Contains(newText))
                        break;
                    newText = txt + t.ToString();
                }
                txt = newText;
                ColHeaderTexts.Add(txt);
                // Bracketed, so a name with a space or a reserved word is still a field name.
                txt = "[" + txt + "]";
                // Text columns become text(n), n being ColMaxLength or 10 when it is 0; int
                // becomes integer, the other numeric types and percent double, combo text(50),
                // date datetime, bool bit, and the hhmm and yyyymm columns text(10).
                if (ExColPros[col].ColumnInputType == GridColumnInputType.TextColumm)
                {
                    pSql = txt + " text(";
                    int maxlength = ExColPros[col].ColMaxLength > 0 ? ExColPros[col].ColMaxLength : 10;
                    pSql = pSql + maxlength.ToString() + ")";

                }
                else if (ExColPros[col].ColumnInputType == GridColumnInputType.intCol)
                {
                    pSql = txt + " integer";
                }
                else if (ExColPros[col].ColumnInputType == GridColumnInputType.Double
                    || ExColPros[col].ColumnInputType == GridColumnInputType.Decimal
                    || ExColPros[col].ColumnInputType == GridColumnInputType.Single
                    || ExColPros[col].ColumnInputType == GridColumnInputType.PercentCol
                    )
                {
                    pSql = txt + " double";
                }
                else if (ExColPros[col].ColumnInputType == GridColumnInputType.comboCol)
                {
                    pSql = txt + " text(50)";
                }
                else if (ExColPros[col].ColumnInputType == GridColumnInputType.DateColumn)
                {
                    pSql = txt + " datetime";
                }
                else if (ExColPros[col].ColumnInputType == GridColumnInputType.BoolCol)
                {
                    pSql = txt + " bit";
                }
                else if (ExColPros[col].ColumnInputType == GridColumnInputType.hhmmColumn
                    || ExColPros[col].ColumnInputType == GridColumnInputType.yyyymmColumn)
                {
                    pSql = txt + " text(10)";
                }
                if (pSql != "")
                {
                    sql += pSql;
                    if (col < ColumnCount - 1)
                        sql += ",";
                }
            }
            sql += ")";
            return sql;
        }
        /// <summary>
        /// Inserts each grid row with one INSERT whose field list comes from ColHeaderTexts and
        /// whose values follow column order.
        /// </summary>
        private void InsertExcelData(List<string> ColHeaderTexts, OleDbConnection excelConn)
        {
            String inSql = "Insert Into " + ExportTableName + "(";
            OleDbCommand comm = new OleDbCommand();
            comm.Connection = excelConn;
            foreach (string fieldName in ColHeaderTexts)
            {
                inSql = inSql + "[" + fieldName + "],";
            }
            inSql = inSql.Remove(inSql.Length - 1, 1);
            inSql = inSql + ") Values (";
            // Example: a row with text Ann, integer 5 and an empty date gives Values (?,5,null)
            // with one parameter holding Ann.
            for (int row = 0; row < RowCount; row++)
            {
                string newSql = inSql;
                // One command is reused for every row; its parameters are cleared and its SQL
                // rebuilt per row.
                comm.Parameters.Clear();
                for (int col = 0; col < ColumnCount; col++)
                {
                    string valueSql = "";
                    if (Convert.ToString(this[col, row].Value) == "")
                    {
                        // An empty cell (null, DBNull or "") becomes a SQL null literal and adds no
                        // parameter, which keeps the later placeholders aligned.
                        valueSql = "null";
                        newSql = newSql + valueSql + ",";
                        continue;
                    }
                    // Text-like values, dates and booleans go in as positional ? parameters, added
                    // in the same order as their placeholders, and text-like values use the
                    // formatted text so combo columns export labels. Integers and decimals are
                    // written as literals through GetIntValue and GetDecimalValue.
                    if (ExColPros[col].ColumnInputType == GridColumnInputType.TextColumm
                        || ExColPros[col].ColumnInputType == GridColumnInputType.comboCol
                        || ExColPros[col].ColumnInputType == GridColumnInputType.hhmmColumn
                        || ExColPros[col].ColumnInputType == GridColumnInputType.yyyymmColumn)
                    {
                        valueSql = "?";
                        comm.Parameters.AddWithValue("@p" + col.ToString(), Convert.ToString(this[col, row].FormattedValue));
                    }
                    else if (ExColPros[col].ColumnInputType == GridColumnInputType.intCol)
                    {
                        valueSql = GetIntValue(this[col, row].Value).ToString();
                    }
                    else if (ExColPros[col].ColumnInputType == GridColumnInputType.Double
                        || ExColPros[col].ColumnInputType == GridColumnInputType.Decimal || ExColPros[col].ColumnInputType == GridColumnInputType.Single
                        || ExColPros[col].ColumnInputType == GridColumnInputType.PercentCol)
                    {
                        valueSql = GetDecimalValue(this[col, row].Value).ToString();
                    }
                    else if (ExColPros[col].ColumnInputType == GridColumnInputType.DateColumn)
                    {
                        valueSql = "?";
                        comm.Parameters.Add("@p" + col.ToString(), OleDbType.Date).Value = this[col, row].Value;
                    }
                    else if (ExColPros[col].ColumnInputType == GridColumnInputType.BoolCol)
                    {
                        valueSql = "?";
                        comm.Parameters.Add("@p" + col.ToString(), OleDbType.Boolean).Value = this[col, row].Value;
                    }

                    newSql = newSql + valueSql + ",";
                }
                newSql = newSql.Remove(newSql.Length - 1, 1) + ")";
                comm.CommandText = newSql;
                comm.ExecuteNonQuery();
            }

        }
        #endregion

        #region Sort
        /// <summary>
        /// Shows or hides both sort items in the header menu; the items reach the menu's item list
        /// through InitMenu, which the constructor runs first.
        /// </summary>
        private bool _ExCanSortYn = false;
        /// <summary>
        /// ExCanSortYn
        /// </summary>
        public bool ExCanSortYn
        {
            get { return _ExCanSortYn; }
            set
            {
                _ExCanSortYn = value;
                Sort_AscToolStripMenuItem.Visible = value;
                Sort_DescToolStripMenuItem.Visible = value;
            }
        }

        private int _exSortColIndex = -1;
        /// <summary>
        /// 排序列名
        /// </summary>
        public int ExSortColIndex
        {
            get { return _exSortColIndex; }
        }

        /// <summary>
        /// 0 until a sort is chosen from the menu, then 1 for ascending or 2 for descending.
        /// </summary>
        private int _exSortDirection = 0;//1:up,2:down
        /// <summary>
        /// 排序方向
        /// </summary>
        public int ExSortDirection
        {
            get { return _exSortDirection; }
        }

        /// <summary>
        /// 列排序,给外部调用
        /// </summary>
        public void exSortCol()
        {
            // Raises exGridSort again with the stored column and direction; before any menu sort
            // these are -1 and 0.
            if (GridSortDelegate != null)
            {
                GridSortDelegate(ExSortColIndex, ExSortDirection);
            }
        }
        /// <summary>
        /// The column and direction are stored only when a handler is attached, but the check marks
        /// change either way.
        /// </summary>
        private void Sort_AscToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GridSortDelegate != null)
            {
                _exSortColIndex = MouseAtCol;
                _exSortDirection = 1;
                GridSortDelegate(MouseAtCol, 1);
            }
            Sort_AscToolStripMenuItem.Checked = true;
            Sort_DescToolStripMenuItem.Checked = false;
        }

        private void Sort_DescToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GridSortDelegate != null)
            {
                _exSortColIndex = MouseAtCol;
                _exSortDirection = 2;
                GridSortDelegate(MouseAtCol, 2);
            }
            Sort_AscToolStripMenuItem.Checked = false;
            Sort_DescToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// A sort item is checked only when the right-clicked column is the stored sort column, so
        /// other columns show both items unchecked.
        /// </summary>
        private void SetSortMenu(int colIndex)
        {
            Sort_AscToolStripMenuItem.Checked = false;
            Sort_DescToolStripMenuItem.Checked = false;
            if (colIndex == ExSortColIndex)
            {
                if (ExSortDirection == 1)
                {
                    Sort_AscToolStripMenuItem.Checked = true;
                }
                else if (ExSortDirection == 2)
                {
                    Sort_DescToolStripMenuItem.Checked = true;
                }
            }
        }
        #endregion

        #region OnCellMouseDown
        private bool _exCanSelectColumnYn = true;

        public bool ExCanSelectColumnYn
        {
            get { return _exCanSelectColumnYn; }
            set { _exCanSelectColumnYn = value; }
        }

        /// <summary>
        /// -1 until the first left or middle press stores the grid's selection mode; later presses
        /// on cells restore that stored mode.
        /// </summary>
        private int savedSelectionMode = -1;

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (ExCanSelectColumnYn && e.Button != MouseButtons.Right)
            {
                if (savedSelectionMode == -1)
                {
                    savedSelectionMode = (int)SelectionMode;
                }
                if (e.RowIndex < 0 && e.ColumnIndex > -1)
                {
                    // A header click switches to whole-column selection, and a click on a cell
                    // restores the saved mode. Right clicks leave the mode unchanged so the menus
                    // keep the selection. Column selection is refused while a column sorts
                    // automatically, so such a header click keeps the mode and sorts.
                    if (!Columns.Cast<DataGridViewColumn>().Any(c => c.SortMode == DataGridViewColumnSortMode.Automatic))
                        SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                }
                else
                {
                    this.SelectionMode = (DataGridViewSelectionMode)savedSelectionMode;
                }
            }
            base.OnCellMouseDown(e);
        }
        #endregion

        /// <summary>
        /// Clears the undo stack for any row removal, including removals made in code, because
        /// stored row indexes would point at the wrong rows.
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            clearUndoList();
            base.OnRowsRemoved(e);

        }

        #region ConverCellValue
        /// <summary>
        /// 转换资料类型(同数字只处理类型，小数位由table的定义处理)
        /// </summary>
        /// <param name="col"></param>
        /// <param name="inValue"></param>
        /// <returns></returns>
        private bool ConverCellValue(int col, string inValue, ref object outValue)
        {
            // Converts text to the value type of the column's input type, writing it to outValue
            // and returning whether the text was valid. A failed parse returns false and leaves
            // outValue as it was.
            bool retYn = true;
            if (inValue != String.Empty)
            {
                GridColumnInputType inputType = ExColPros[col].ColumnInputType;
                switch (inputType)
                {
                    case GridColumnInputType.intCol:
                        int intValue = 0;
                        retYn = int.TryParse(inValue, out intValue);
                        if (!retYn) return false;
                        outValue = intValue;
                        break;
                    case GridColumnInputType.Single:
                        float floatValue = 0;
                        retYn = float.TryParse(inValue, out floatValue);
                        if (!retYn) return false;
                        outValue = floatValue;
                        break;
                    case GridColumnInputType.Double:
                        double doubleValue = 0;
                        retYn = double.TryParse(inValue, out doubleValue);
                        if (!retYn) return false;
                        outValue = doubleValue;
                        break;
                    case GridColumnInputType.Decimal:
                        decimal decValue = 0;
                        retYn = decimal.TryParse(inValue, out decValue);
                        if (!retYn) return false;
                        outValue = decValue;
                        break;
                    case GridColumnInputType.TextColumm:
                        // Text longer than ColMaxLength fails rather than being cut, so 11
                        // characters fail against the default 10.
                        retYn = inValue.Length <= ExColPros[col].ColMaxLength;
                        if (!retYn) return false;
                        outValue = inValue;
                        break;
                    case GridColumnInputType.DateColumn:
                        DateTime dtTime;
                        retYn = DateTime.TryParse(inValue, out dtTime);
                        if (!retYn) return false;
                        outValue = dtTime;
                        break;
                    // Text ending in % is divided by 100, so 12.5% gives 0.125; text without % is
                    // taken as the fraction itself, so 0.3 stays 0.3.
                    case GridColumnInputType.PercentCol:
                        decimal percentValue = 0;
                        if (inValue.EndsWith("%"))
                        {
                            inValue = inValue.Replace("%", "");
                            retYn = decimal.TryParse(inValue, out percentValue);

                            percentValue = percentValue / 100;
                        }
                        else
                        {
                            retYn = decimal.TryParse(inValue, out percentValue);
                        }
                        if (!retYn) return false;
                        outValue = percentValue;
                        break;
                    // Looks up the first key whose label equals the text and returns it as an int;
                    // with DisplayValues holding 1 and 2, the label of 2 gives 2. Text that is no
                    // label fails.
                    case GridColumnInputType.comboCol:
                        Dictionary<short, string> displayValues = ExColPros[col].DisplayValues;
                        IEnumerable<short> list =
                          from a in displayValues
                          where a.Value == inValue
                          select a.Key;
                        retYn = false;
                        foreach (short item in list)
                        {
                            int comboValue = item;
                            outValue = comboValue;
                            retYn = true;
                            break;
                        }
                        break;
                    // Text other than true in any letter case gives false, and this case always
                    // succeeds.
                    case GridColumnInputType.BoolCol:
                        outValue = inValue.ToUpper() == "TRUE";
                        break;

                    // Trimmed text must be exactly six characters whose first four and last two
                    // parse as a year and month with day 1; the trimmed text, not a date, is
                    // stored. Seven characters or a month of 13 fail.
                    case GridColumnInputType.yyyymmColumn:
                        inValue = inValue.Trim();
                        if (inValue.Length != 6)
                        {
                            retYn = false;
                            break;
                        }
                        string tmpStr = inValue.Substring(0, 4) + "-" + inValue.Substring(4, 2) + "-1";
                        retYn = DateTime.TryParse(tmpStr, out dtTime);
                        outValue = inValue;

                        break;
                    // Other types, hhmm columns included, keep the text as it is.
                    default:
                        outValue = inValue;
                        break;
                }
            }
            else
            {
                // Empty input is accepted as DBNull, which clears the cell.
                outValue = System.DBNull.Value;
            }
            return retYn;
        }
        #endregion

        #region GetDecimalValue
        /// <summary>
        /// Parses the value's text with the current culture; null or unparsable values give 0, so
        /// "abc" gives 0 and 12.5 gives 12.5.
        /// </summary>
        public decimal GetDecimalValue(object value)
        {
            decimal ret = 0;
            if (value != null)
            {
                decimal.TryParse(value.ToString(), out ret);
            }
            return ret;
        }
        #endregion

        #region GetIntValue
        /// <summary>
        /// Parses the value's text as an integer; null, empty, "3.7" or numbers beyond the int
        /// range give 0.
        /// </summary>
        public static int GetIntValue(object value)
        {
            int ret = 0;
            if (value != null)
            {
                int.TryParse(value.ToString(), out ret);
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Sizes every column to fit its header and cell contents.
        /// </summary>
        private void AutoResizeColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutoResizeColumns();
        }
    }
}
