/*
 * Shows one year as a grid of 12 month rows by 31 day columns, and reports the lunar date,
 * festival names, solar term and day-type counts for the selected cells. Choosing a year calls
 * FillGrid, which writes weekday text into each real date and seeds WorkLbDict. It then overlays
 * holiday ranges from MainXml and builds HdNamesDict from the cached festival list. ShowDayInfo
 * and CountInfo read both dictionaries, so they must run only after a fill; InitYn keeps the
 * selection handler quiet while a fill moves the current cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using static CyveNia.xmlData;


namespace CyveNia
{
    public partial class frmCalendar : Form
    {
        /// <summary>
        /// Month and day as zero-based row and column indexes, so a key points straight at a grid
        /// cell; 3 May is (4, 2). As a struct it compares by field values, so equal pairs find the
        /// same dictionary entry.
        /// </summary>
        private struct MonDayStruct
        {
            public int mon;
            public int day;
            public MonDayStruct(int _mon, int _day)
            {
                mon = _mon;
                day = _day;
            }
        }

        /// <summary>
        /// Day of the month used for festivals whose name contains 清明; FillGrid replaces the
        /// starting 4 with exCaldendar.GetQingMingDay for the shown year.
        /// </summary>
        private int QingMingDay = 4;
        /// <summary>
        /// True while FillGrid rebuilds the grid; setting CurrentCell there raises
        /// SelectionChanged, whose handler must wait until both dictionaries are complete.
        /// </summary>
        private bool InitYn = true;
        /// <summary>
        /// Shown year, 0 until the combo box supplies one; FillGrid builds DateTime values from it,
        /// so it must be valid first.
        /// </summary>
        private int currentYear = 0;
        /// <summary>
        /// Day type per date: 0 workday, 1 rest day, 2 statutory holiday. Only dates that exist in
        /// the shown year have a key, which SetHdNamesData and CountInfo rely on.
        /// </summary>
        private Dictionary<MonDayStruct, int> WorkLbDict;
        /// <summary>
        /// Festival names per date, joined with spaces when several fall on one day.
        /// </summary>
        private Dictionary<MonDayStruct, string> HdNamesDict;

        private List<xmlData.HolidayTemplateData> TemplateLst;
        /// <summary>
        /// Read once at start and again only after the festival dialog closes; FillGrid works from
        /// this cached copy.
        /// </summary>
        private List<xmlData.HdNamesData> HdNamesDataLst;

        int LeapMonth;

        public frmCalendar()
        {
            InitializeComponent();
        }

        private void frmCalendar_Load(object sender, EventArgs e)
        {
            init();
        }
        private void init()
        {
            this.Icon = Properties.Resources._3333;   //主界面年历

            //自动化表-Xml
            TemplateLst = MainXml.GetHolidayTemplateData();
            HdNamesDataLst = MainXml.GetHdNamesData();

            initGrid();
            // Offers 1950 to 2050; the grid is filled only when a selection raises
            // SelectedIndexChanged.
            FunctionsClass.FillYearCombo(1950, 2050, this.YearToolStripComboBox.ComboBox);
        }

        //初始化表格
        private void initGrid()
        {
            FunctionsClass.DoubleBuffered(this.calendarGrid, true);
            this.calendarGrid.SuspendLayout();
            this.calendarGrid.DefaultCellStyle.SelectionBackColor = Color.FromArgb(169, 178, 202);
            this.calendarGrid.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(169, 178, 202);

            this.calendarGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.calendarGrid.EnableHeadersVisualStyles = false;
            this.calendarGrid.RowHeadersWidth = 40;

            // Builds col1 to col31 with the day number as header, shading columns 5, 10, 15, 20,
            // 25 and 30; cells past a month's last day stay without a value.
            for (int i = 1; i <= 31; i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = "col" + i.ToString();
                col.HeaderText = i.ToString();
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.HeaderCell.Style.Font = new System.Drawing.Font("宋体", 10F, FontStyle.Bold);
                col.Width = 46;
                if (i % 5 == 0)
                {
                    col.DefaultCellStyle.BackColor = Color.Gainsboro;
                }
                this.calendarGrid.Columns.Add(col);
            }
            this.calendarGrid.RowCount = 12;
            this.calendarGrid.ResumeLayout();
        }

        //填充表格
        private void FillGrid()
        {
            InitYn = true;

            // Recreating the rows drops the previous year's values and per-cell styles, so a date
            // missing from the new year, such as 29 February, is left empty.
            this.calendarGrid.Rows.Clear();
            this.calendarGrid.RowCount = 12;

            int mon = 0;
            int day = 0;

            // The cell with today's month and day is highlighted and made current whatever year is
            // shown, since the year is not compared.
            mon = DateTime.Today.Month;
            day = DateTime.Today.Day;

            WorkLbDict = new Dictionary<MonDayStruct, int>();

            for (int i = 1; i <= 12; i++)
            {
                DataGridViewRow dgvr = this.calendarGrid.Rows[i - 1];
                // Only real dates get a value and a WorkLbDict entry; for 2023 February stops at
                // day 28, leaving its last three columns empty.
                int maxday = DateTime.DaysInMonth(currentYear, i);
                for (int j = 1; j <= maxday; j++)
                {
                    DateTime dt = new DateTime(currentYear, i, j);
                    DayOfWeek dow = dt.DayOfWeek;
                    string s = kqInit.WeekDict[dow];
                    dgvr.Cells[j - 1].Value = s;
                    dgvr.Cells[j - 1].ToolTipText = i.ToString() + "月" + j.ToString() + "号";

                    // Weekends start as rest days in blue and weekdays as workdays; SetHolidayCell
                    // may change both.
                    if (dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday)
                    {
                        dgvr.Cells[j - 1].Style.ForeColor = Color.Blue;
                        WorkLbDict.Add(new MonDayStruct(i - 1, j - 1), 1);
                    }
                    else
                        WorkLbDict.Add(new MonDayStruct(i - 1, j - 1), 0);

                    if (mon == i && day == j)
                    {
                        dgvr.Cells[j - 1].Style.BackColor = Color.Yellow;
                        this.calendarGrid.CurrentCell = dgvr.Cells[j - 1];
                    }
                }
            }

            // Must be set before SetHdNamesData, which reads it.
            QingMingDay = exCaldendar.GetQingMingDay(currentYear);       //清明节
            LeapMonth = exCaldendar.ChineseCalendar.GetLeapMonth(currentYear);       //闰月

            SetHolidayCell();
            SetHdNamesData();

            // Selection events count again only from here; the two calls below show the current
            // cell's details and counts once.
            InitYn = false;

            ShowDayInfo();
            CountInfo();
        }

        //设置节假日
        public void SetHolidayCell()
        {
            // When the year has no holiday records, an empty list is handed to
            // MainXml.AutoWriteHolidayData and nothing is marked.
            var AllHoliday = MainXml.GetHolidayData(currentYear);
            if (AllHoliday == null ||AllHoliday.Count == 0)
            {
                AllHoliday = new List<HolidayData>();
                MainXml.AutoWriteHolidayData(AllHoliday, currentYear);
            }           
            // Per record, the rest range becomes red type 1, then the statutory range becomes type
            // 2, keeping any red, and last the make-up days become type 0. Later steps win, so a
            // date in both ranges counts as statutory.
            foreach (HolidayData data in AllHoliday)
            {
                //休假
                for (DateTime dt = data.HolidayStartDate; dt <= data.HolidayEndDate; dt = dt.AddDays(1))
                {
                    // Indexers take [column, row], so the day comes first; 1 October is [0, 9].
                    this.calendarGrid[dt.Day - 1, dt.Month - 1].Style.ForeColor = Color.Red;
                    this.calendarGrid[dt.Day - 1, dt.Month - 1].ToolTipText = data.Name + " -休假";
                    WorkLbDict[new MonDayStruct(dt.Month - 1, dt.Day - 1)] = 1;
                }
                //法定假
                for (DateTime dt = data.LegalStartDate; dt <= data.LegalEndDate; dt = dt.AddDays(1))
                {
                    this.calendarGrid[dt.Day - 1, dt.Month - 1].ToolTipText = data.Name + " -法定节假日";
                    WorkLbDict[new MonDayStruct(dt.Month - 1, dt.Day - 1)] = 2;
                }

                SetTiaoXiuDate(data.TiaoXiuDate1, data.Name);
                SetTiaoXiuDate(data.TiaoXiuDate2, data.Name);
                SetTiaoXiuDate(data.TiaoXiuDate3, data.Name);
            }
        }

        //调休
        private void SetTiaoXiuDate(DateTime dt, string name)
        {
            // A date not after FunctionsClass.MinDate marks an unused slot, so a record carries
            // zero to three make-up days.
            if (dt > FunctionsClass.MinDate)
            {
                DataGridViewCell dgvc = this.calendarGrid[dt.Day - 1, dt.Month - 1];
                // Bold in the default colour marks a working day, replacing any blue or red set
                // earlier.
                dgvc.Style.Font = new Font(calendarGrid.DefaultCellStyle.Font.Name, calendarGrid.DefaultCellStyle.Font.Size, FontStyle.Bold);
                dgvc.Style.ForeColor = calendarGrid.DefaultCellStyle.ForeColor;
                dgvc.ToolTipText = name + " -调休";
                WorkLbDict[new MonDayStruct(dt.Month - 1, dt.Day - 1)] = 0;
            }
        }

        //节日
        private void SetHdNamesData()
        {
            HdNamesDict = new Dictionary<MonDayStruct, string>();
            MonDayStruct solar = new MonDayStruct(-1, -1);

            foreach (HdNamesData hndata in HdNamesDataLst)
            {
                solar = new MonDayStruct(-1, -1);
                // Solar festivals map straight from month and day; the WorkLbDict check drops
                // dates the year lacks, such as 29 February outside leap years.
                if (!hndata.NongLiYn)
                {
                    solar = new MonDayStruct(hndata.Mon - 1, hndata.Day - 1);
                    // The stored day is replaced by QingMingDay while the month stays; with 5 and
                    // month 4 the key is (3, 4).
                    if (hndata.Name.Contains("清明"))
                        solar.day = QingMingDay - 1;
                    if (WorkLbDict.ContainsKey(solar))
                    {
                        if (!HdNamesDict.ContainsKey(solar))
                        { 
                            HdNamesDict.Add(solar, hndata.Name); 
                        }
                        else
                        {
                            HdNamesDict[solar] = HdNamesDict[solar] + " " + hndata.Name; 
                        }
                    }
                }
                else
                {
                    // A MinDate result means the conversion found no such lunar date.
                    DateTime dt = exCaldendar.NongLiToSolar(currentYear, hndata.Mon, hndata.Day);
                    if (dt != FunctionsClass.MinDate)
                    {
                        // A date from the shown lunar year can land in the next solar year, so the
                        // previous lunar year is tried to place the festival inside the shown
                        // year; an entry named 除夕 falls back to day 29 of that year's twelfth
                        // month when day 30 does not exist.
                        if (dt.Year > currentYear)
                        {
                            dt = exCaldendar.NongLiToSolar(currentYear - 1, hndata.Mon, hndata.Day);

                            if (dt == FunctionsClass.MinDate && hndata.Name.Contains("除夕"))
                            {
                                dt = exCaldendar.NongLiToSolar(currentYear - 1, 12, 29);
                            }
                        }
                        if (dt != FunctionsClass.MinDate)
                            solar = new MonDayStruct(dt.Month - 1, dt.Day - 1);
                    }
                    else
                    {
                        //除夕
                        if (hndata.Name.Contains("除夕"))
                        {
                            dt = exCaldendar.NongLiToSolar(currentYear - 1, hndata.Mon, hndata.Day);
                            if (dt == FunctionsClass.MinDate)
                            {
                                dt = exCaldendar.NongLiToSolar(currentYear - 1, 12, 29);
                            }
                        }
                        if (dt != FunctionsClass.MinDate)
                            solar = new MonDayStruct(dt.Month - 1, dt.Day - 1);
                    }
                    if (WorkLbDict.ContainsKey(solar))
                    {
                        if (!HdNamesDict.ContainsKey(solar))
                            HdNamesDict.Add(solar, hndata.Name);
                        else
                            HdNamesDict[solar] = HdNamesDict[solar] + " " + hndata.Name;
                    }
                }
            }
        }

        //信息栏 备注
        private void ShowNote()
        {

        }

        //显示日期信息
        private void ShowDayInfo()
        {
            ShowNote();

            // Indexed by the 1-based lunar month and day less one; month 12, day 8 gives 腊月初八, and
            // a leap month gets the 闰 prefix.
            string[] nMonCN = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "腊" };
            string[] nDayCN = { "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十",
                                "十一", "十二","十三","十四","十五","十六","十七","十八","十九","二十",
                                "二十一","二十二","二十三","二十四","二十五","二十六","二十七","二十八","二十九","三十","三十一"};

            // Cells past a month's end have no value, so selecting one clears the text instead of
            // building an invalid date.
            if (this.calendarGrid.CurrentCell != null && this.calendarGrid.CurrentCell.Value != null)
            {
                int mon = this.calendarGrid.CurrentCell.RowIndex;
                int day = this.calendarGrid.CurrentCell.ColumnIndex;
                DateTime selDt = new DateTime(currentYear, mon + 1, day + 1);

                int yearNum = 0;
                int monNum = 0;
                int dayNum = 0;
                bool isLeapMon = false;
                // Out arguments run month, day, year, then the leap flag.
                exCaldendar.GetChineseDateTime(selDt, out monNum, out dayNum, out yearNum, out isLeapMon);
                string s = nMonCN[monNum - 1] + "月";
                if (isLeapMon)
                    s = "闰" + s;
                s = s + nDayCN[dayNum - 1];

                MonDayStruct key = new MonDayStruct(mon, day);
                string holidayName = "";
                if (HdNamesDict.TryGetValue(key, out holidayName))
                {
                    s = s + " " + holidayName;
                }
                String dateStr = exCaldendar.ChineseTwentyFourDay(selDt);
                if (!string.IsNullOrEmpty(dateStr))
                {
                    s = s + " " + dateStr;
                }
                this.toolStripStatusLabel_Info.Text = s;
            }
            else
            {
                this.toolStripStatusLabel_Info.Text = "";
            }
        }

        //获取节假日 
        private string GetHolidayName(DateTime dt, int Month, int Day)
        {
            string rStr = "";

            return rStr;
        }

        //统计选定的日期
        private void CountInfo()
        {
            int restDays = 0;
            int workDays = 0;
            int legalHolidayDays = 0;
            // Only cells with a value are counted; selecting all of February 2023 counts 28 days.
            foreach (DataGridViewCell cell in this.calendarGrid.SelectedCells)
            {
                if (cell.Value != null)
                {
                    // Type 0 counts as workday, 1 as rest day, any other value as statutory
                    // holiday.
                    int i = WorkLbDict[new MonDayStruct(cell.RowIndex, cell.ColumnIndex)];
                    if (i == 0)
                    {
                        workDays++;
                    }
                    else if (i == 1)
                    {
                        restDays++;
                    }
                    else
                    {
                        legalHolidayDays++;
                    }
                }
            }
            string s = "共选择:{0} 天, 其中：工作日: {1}, 公休天数: {2}, 法定假日天数: {3}";
            s = string.Format(s, workDays + restDays + legalHolidayDays, workDays, restDays, legalHolidayDays);
            this.toolStripStatusLabel_Count.Text = s;
        }
        //绘制左侧月表头
        private void calendarGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only row headers are drawn here: the month number, or 月份 in the top-left corner, red
            // for the current cell's row. Setting Handled stops the grid's own header painting.
            if (e.ColumnIndex == -1)
            {
                int m = e.RowIndex + 1;
                if (e.RowIndex > -1)
                {
                    e.PaintBackground(e.CellBounds, this.calendarGrid.Rows[m - 1].Selected);
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                }
                else
                {
                    e.PaintBackground(e.CellBounds, false);
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                }

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                string s = m.ToString();
                if (e.RowIndex == -1)
                {
                    s = "月份";
                }
                if (this.calendarGrid.CurrentRow != null)
                {
                    if (m == this.calendarGrid.CurrentRow.Index + 1)
                    {
                        e.Graphics.DrawString(s, e.CellStyle.Font, Brushes.Red, e.CellBounds, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(s, e.CellStyle.Font, Brushes.Black, e.CellBounds, sf);
                    }
                }
                else
                {
                    e.Graphics.DrawString(s, e.CellStyle.Font, Brushes.Black, e.CellBounds, sf);
                }
                sf.Dispose();
                e.Handled = true;
            }
        }
        private void YearToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box lists year numbers, so its text converts directly before the whole
            // grid is rebuilt.
            currentYear = Convert.ToInt32(this.YearToolStripComboBox.Text);
            FillGrid();
        }

        private void calendarGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Skipped during FillGrid, which calls both itself once done.
            if (!InitYn)
            {
                ShowDayInfo();
                CountInfo();
            }
        }
        /// <summary>设置节假日</summary>
        private void HolidaySet_toolStripButton_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so the refill runs after it closes and SetHolidayCell reads the
            // holiday data afresh.
            frmHoliday f = new frmHoliday();
            f.ShowDialog();
            f.Dispose();
            FillGrid();
        }

        /// <summary>常用节日</summary>
        private void HdNamesSet_toolStripButton_Click(object sender, EventArgs e)
        {
            frmHdNames f = new frmHdNames();
            f.ShowDialog();
            f.Dispose();
            // The festival list is cached, so without this reload the dialog's changes would not
            // appear.
            HdNamesDataLst = MainXml.GetHdNamesData();
            FillGrid();
        }

        /// <summary>键按下事件 = 方向右键</summary>
        private void calendarGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Right on day 31 moves to day 1 of the next month, and the key is handled so
            // the grid does not move on from there. Shift and Control are excluded so that
            // extending the selection keeps its default behaviour, and the last month does not wrap.
            if (e.KeyCode == Keys.Right && !e.Shift && !e.Control && this.calendarGrid.CurrentCell != null && this.calendarGrid.CurrentCell.ColumnIndex == this.calendarGrid.Columns.Count - 1 && this.calendarGrid.CurrentCell.RowIndex < this.calendarGrid.Rows.Count - 1)
            {
                // For Mono: its grid moves right even on a handled key, so the move to day 1 is
                // made after the key (from day 31 the grid's own move goes nowhere).
                DataGridViewCell next = this.calendarGrid[0, this.calendarGrid.CurrentCell.RowIndex + 1];
                this.BeginInvoke((MethodInvoker)delegate { this.calendarGrid.CurrentCell = next; });
                e.Handled = true;
            }
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
