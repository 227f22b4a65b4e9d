/*
 * Edits the rows of the kqBanCi table in a grid that runs in virtual mode. init loads every row
 * into tbl and hands the layout file to ShowGridClass, which builds the columns. It also builds
 * FieldColLst, which maps each grid column index to a field name. CellValueNeeded reads cells from
 * the default view dv. CellValuePushed writes edits back and recomputes WorkingHours as a minute
 * count, which CellFormatting shows as coloured hours. Saving runs CheckData, which validates and
 * normalises the rows before tbl is written back. WorkingDataYn blocks pushes while a save runs,
 * and DataChangeYn drives the save prompt when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CyveNia
{
    public partial class BanCiSetFrm : Form
    {
        /// <summary>
        /// Holds only a file name until init prefixes it with kqInit.GridViewPath.
        /// </summary>
        private string GridViewFile = "考勤班次设置.xml";
        public BanCiSetFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Public; set to true after any save whose checks pass, and never reset in this class.
        /// </summary>
        public bool SaveDataYn;

        #region 查询设置

        private DataTable tbl;
        private DataView dv;
        #endregion


        private void BanCiSetFrm_Load(object sender, EventArgs e)
        {
            init();
        }

        /// <summary>
        /// Indexed by grid column index; an empty entry marks a column with no field, and both cell
        /// handlers skip such columns.
        /// </summary>
        List<string> FieldColLst;
        /// <summary>
        /// Highest id currently in kqBanCi; passed by ref to DataClass.AddNew when a row is added.
        /// </summary>
        int MaxId;
        private void init()
        {
            this.Icon = Properties.Resources._3333;
            ShowGridClass showGrid = new ShowGridClass();
            GridViewFile = kqInit.GridViewPath + GridViewFile;

            tbl = DbHelp.FillTable("Select * From kqBanCi");
            // All grid reads and writes go through dv by row index, so grid row n is dv[n].
            dv = tbl.DefaultView;
            MaxId = DataClass.GetMaxId("id", "kqBanCi");

            // Keys are lowercased field names; the four time fields get the hhmm input type.
            Dictionary<string, GlControl.GridColumnInputType> TypeLst = new Dictionary<string, GlControl.GridColumnInputType>();

            TypeLst.Add("StartTimeA".ToLower(), GlControl.GridColumnInputType.hhmmColumn);
            TypeLst.Add("EndTimeA".ToLower(), GlControl.GridColumnInputType.hhmmColumn);
            TypeLst.Add("StartTimeB".ToLower(), GlControl.GridColumnInputType.hhmmColumn);
            TypeLst.Add("EndTimeB".ToLower(), GlControl.GridColumnInputType.hhmmColumn);

            exGrid1.AutoGenerateColumns = false;

            showGrid.FillGridFromReport(GridViewFile, ref exGrid1, tbl, TypeLst, true);

            FieldColLst = DataClass.GetFieldColDict(tbl, exGrid1);

            // WorkingHours is never typed in; CellValuePushed recomputes it after every edit.
            exGrid1.Columns["WorkingHours"].ReadOnly = true;

            // In virtual mode the grid shows exactly RowCount rows, so this must track dv.Count;
            // SaveData resets it after each save attempt.
            exGrid1.RowCount = dv.Count;
        }

        /// <summary>
        /// Raised only for the duration of SaveData so that CellValuePushed ignores cell commits
        /// during validation and refresh.
        /// </summary>
        private bool WorkingDataYn = false;
        /// <summary>
        /// Set by every pushed edit and cleared only by a save whose checks pass.
        /// </summary>
        private bool DataChangeYn;
        #region Grid



        //取数
        private void exGrid1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            if (FieldColLst[e.ColumnIndex] == "")
                return;
            e.Value = dv[e.RowIndex][FieldColLst[e.ColumnIndex]];
        }

        //保存数据
        private void exGrid1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || WorkingDataYn)
                return;
            if (FieldColLst[e.ColumnIndex] == "")
                return;

            // Replaces full-width commas with ASCII ones and drops one trailing comma, e.g.
            // "06:00-08:30，" becomes "06:00-08:30"; a second trailing comma would stay.
            if (FieldColLst[e.ColumnIndex].ToLower() == "NoWorkingTime".ToLower())
            {
                if (e.Value != null && e.Value != DBNull.Value)
                {
                    string strx = e.Value.ToString().Replace("，", ",");
                    if (strx.EndsWith(","))
                    {
                        strx = strx.Substring(0, strx.Length - 1);
                        e.Value = strx;
                    }
                }
            }

            dv[e.RowIndex][FieldColLst[e.ColumnIndex]] = e.Value;
            // Any column edit recomputes the row's minutes, and the invalidation redraws that
            // cell.
            dv[e.RowIndex]["WorkingHours"] = CalcWorkingHours(dv[e.RowIndex]);
            exGrid1.InvalidateCell(exGrid1.Rows[e.RowIndex].Cells["WorkingHours"]);
            DataChangeYn = true;
        }

        //计算工时
        private int CalcWorkingHours(DataRowView drv)
        {
            // Returns minutes, not hours. Segment B is added only when segment A gives a positive
            // count. For example, A 08:00-12:00 with no break gives 240 and B 13:00-17:00 with a
            // 30-minute break gives 210, for a total of 450.
            string NoWorkingTimeStr = drv["NoWorkingTime"].ToString();
            int wh = 0;
            int n = GetMinute(drv, "StartTimeA", "EndTimeA", "BreakMinutesA");
            System.Console.WriteLine("N:{0}", n);
            if (n > 0)
            {
                wh += n;
                 n = GetMinute(drv, "StartTimeB", "EndTimeB", "BreakMinutesB");
                wh += n;
            }

            //去除不计入考勤的工时
            if (wh > 0 && NoWorkingTimeStr != "" && KqClass.CheckNoWorkintTime(NoWorkingTimeStr))
            {
                int CutM = 0;       //减去考勤无效时间
                if (drv["StartTimeA"] != DBNull.Value && drv["EndTimeA"] != DBNull.Value)
                {
                    var NoWorkingTimeLst = KqClass.GetNoWorkingTimeLst(NoWorkingTimeStr);
                    var StartDateTime = (DateTime)drv["StartTimeA"];
                    var EndDateTime = (DateTime)drv["EndTimeA"];
                    CutM += KqClass.GetNoWorkMinute(NoWorkingTimeLst, HourMinuteStruct.GetDateTimeValue(StartDateTime), HourMinuteStruct.GetDateTimeValue(EndDateTime));
                    if (drv["StartTimeB"] != DBNull.Value && drv["EndTimeB"] != DBNull.Value)
                    {
                        StartDateTime = (DateTime)drv["StartTimeB"];
                        EndDateTime = (DateTime)drv["EndTimeB"];
                        CutM += KqClass.GetNoWorkMinute(NoWorkingTimeLst, HourMinuteStruct.GetDateTimeValue(StartDateTime), HourMinuteStruct.GetDateTimeValue(EndDateTime));
                    }
                }

                // The excluded minutes are deducted only when they are fewer than the total;
                // otherwise the total stays unchanged rather than dropping to zero or below.
                if (CutM < wh)
                    wh -= CutM; 
            }
            return wh;
        }

        //计算工时
        private int GetMinute(DataRowView drv, string StartField, string EndField, string BreakField)
        {
            // Returns 0 when either end is DBNull. Otherwise it returns the span minus the break,
            // which can be zero or negative when the break is too large.
            int n = 0;
            if (drv[StartField] != DBNull.Value && drv[EndField] != DBNull.Value)
            {
                DateTime DT1 = (DateTime)drv[StartField];
                DateTime DT2 = (DateTime)drv[EndField];
                int breakMinutes = DataClass.GetIntValue(drv[BreakField]);
                if (HourMinuteStruct.GetDateTimeValue(DT2) >= HourMinuteStruct.GetDateTimeValue(DT1))
                {
                    n = HourMinuteStruct.GetDateTimeValue(DT2) - HourMinuteStruct.GetDateTimeValue(DT1) - breakMinutes;
                }
                else
                {
                    // When the end is earlier than the start, the end is treated as falling on the
                    // next day. For example, 22:00 to 06:00 with a 30-minute break gives (6+24)*60
                    // - 22*60 - 30 = 450.
                    n = ((DT2.Hour + 24) * 60 + DT2.Minute) - (DT1.Hour * 60 + DT1.Minute) - breakMinutes;
                }
            }
            return n;
        }

        private double GetHours(DataRowView drv)
        {
            int minutes = DataClass.GetIntValue(drv["WorkingHours"]);
            // Converts minutes to hours rounded to two places away from zero, e.g. 450 gives 7.5
            // and 100 gives 1.67.
            double d = Math.Round(minutes / 60.00, 2, MidpointRounding.AwayFromZero);

            return d;
        }

        private bool CheckData()
        {
            Dictionary<string, string> RepeatNullFieldNameLst = new Dictionary<string, string>();
            RepeatNullFieldNameLst.Add("banCiName", "班次名称");

            // The per-row checks run only when no banCiName is blank or duplicated; otherwise that
            // result is returned as is.
            bool yn = DataClass.CheckRepeatNull(dv,new string[]{"banCiName"}, RepeatNullFieldNameLst);

            if (yn)
            {
                List<string> ErrLst = new List<string>();
                string qzMC ;
                string NoWorkingTime;
                foreach (DataRowView drv in dv)
                {
                    qzMC = "班次名称:" + drv["banCiName"].ToString() + "   ";
                    NoWorkingTime = drv["NoWorkingTime"].ToString();
                    if (!KqClass.CheckNoWorkintTime(NoWorkingTime))
                    {
                        ErrLst.Add(qzMC + "不计入考勤时间范围设置不正确,正确格式: 06:00-08:30 或 06:00-08:30,12:00-13:59");
                    }

                    if (DataClass.GetIntValue(drv["ZaoTuiOverTimeA"]) < 0 || DataClass.GetIntValue(drv["ChiDaoOverTimeA"]) < 0 || DataClass.GetIntValue(drv["ZaoTuiOverTimeB"]) < 0
                        || DataClass.GetIntValue(drv["ChiDaoOverTimeB"]) < 0)
                    {
                        ErrLst.Add(qzMC + "迟到和早退弹性时间不能小于0");
                    }

                    // Tests the WorkingHours value stored at edit time, before the segment
                    // clearing below can change the row.
                    if (drv["WorkingHours"] == DBNull.Value || DataClass.GetIntValue(drv["WorkingHours"]) <= 0)
                    {
                        ErrLst.Add(qzMC + " 工时小于或等于零，计算不正确!");
                    }

                    // A segment with only one end set is cleared entirely, along with its break;
                    // these writes stay in tbl even if validation fails.
                    if (drv["StartTimeA"] == DBNull.Value || drv["EndTimeA"] == DBNull.Value)
                    {
                        drv["StartTimeA"] = DBNull.Value;
                        drv["EndTimeA"] = DBNull.Value;
                        drv["BreakMinutesA"] = DBNull.Value;
                    }

                    if (drv["StartTimeB"] == DBNull.Value || drv["EndTimeB"] == DBNull.Value)
                    {
                        drv["StartTimeB"] = DBNull.Value;
                        drv["EndTimeB"] = DBNull.Value;
                        drv["BreakMinutesB"] = DBNull.Value;
                    }

                    //第一时间段为空
                    if (drv["StartTimeA"] == DBNull.Value)
                    {
                        drv["StartTimeB"] = DBNull.Value;
                        drv["EndTimeB"] = DBNull.Value;
                        drv["BreakMinutesB"] = DBNull.Value;
                    }
                    if (drv["StartTimeA"] != DBNull.Value)
                    {
                       int n=  GetMinute(drv, "StartTimeA", "EndTimeA", "BreakMinutesA");
                       if (n <= 0)
                       {
                           ErrLst.Add(qzMC + " 第一时间段设置不正确!");
                       }

                       if (drv["StartTimeB"] != DBNull.Value)
                       {
                           int n2 = GetMinute(drv, "StartTimeB", "EndTimeB", "BreakMinutesB");
                           if (n2 <= 0)
                           {
                               ErrLst.Add(qzMC + "第二时间段设置不正确!");
                           }

                           DateTime d1= (DateTime)drv["StartTimeB"];
                           DateTime d2 = (DateTime)drv["EndTimeA"];

                           // Segment B must not start before segment A ends, compared through
                           // HourMinuteStruct.GetDateTimeValue.
                           if (HourMinuteStruct.GetDateTimeValue(d1) < HourMinuteStruct.GetDateTimeValue(d2))
                           {
                               ErrLst.Add(qzMC + "第二时间段开始时间小于第一时间段结束时间!");
                           }

                       }
                    }
                }

                // All errors from every row are gathered first and shown together; the result of
                // ShowErrForm decides whether saving goes ahead.
                yn = FunctionsClass.ShowErrForm(ErrLst);
            }

            return yn;
        }

        //保存
        private void SaveData()
        {
            // Leaving the current cell ends any edit in progress before WorkingDataYn is raised,
            // so that edit still reaches dv.
            exGrid1.CurrentCell = null;
            WorkingDataYn = true;
            if (CheckData())
            {
                DataClass.SaveData(tbl, "kqBanCi", "id", null);
                DataChangeYn = false;
                SaveDataYn = true;
            }
            // Runs whether or not the checks passed, so the grid reflects any rows that CheckData
            // normalised.
            exGrid1.RowCount = dv.Count;
            exGrid1.Refresh();
            WorkingDataYn = false;
        }


         
        #endregion

        private void exGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // Shows the stored minutes as hours: more than 8 is red, 5 to 8 is green, anything
            // lower is gray. For example, 450 minutes shows as 7.5 in green.
            if (exGrid1.Columns[e.ColumnIndex].Name.ToLower() == "WorkingHours".ToLower())
            {
                double wh = GetHours(dv[e.RowIndex]);
                e.Value = wh.ToString();
                if (wh > 8)
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
                else if (wh <= 8 && wh >= 5)
                {
                    e.CellStyle.ForeColor = Color.Green;
                }
                else
                    e.CellStyle.ForeColor = Color.Gray;

                // Marks the value as final so the grid does not convert the string any further.
                e.FormattingApplied = true;
            }

        }

        private void AddNewToolStripButton_Click(object sender, EventArgs e)
        {
            // The new row's id comes from MaxId, which AddNew may advance through the ref.
            DataClass.AddNew(tbl, ref MaxId, exGrid1, 1);
        }

        private void DelToolStripButton_Click(object sender, EventArgs e)
        {
            DataClass.DeleteRows(tbl, exGrid1, null);
        }

        private void BanCiSetFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the table once the form has closed, after FormClosing has had its chance to
            // save.
            tbl.Dispose();
        }

        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveData();

        }

        private void exGrid1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Bad cell values are logged to the console and the grid event is cancelled, so the
            // user sees no error dialog.
            System.Console.WriteLine(e.Exception.Message);
            e.Cancel = true;
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BanCiSetFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Leaving with unsaved changes asks whether to save; if the checks fail, the form
            // stays open with the changes.
            if (DataChangeYn)
            {
                // Answering No closes the form without saving and discards the edits.
                if (MessageBox.Show("是否保存？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    SaveData();
                    e.Cancel = DataChangeYn;
                }
            }
        }
    }
}
