/*
 * Turns raw punch records into one mainTb row per employee per attendance day, with clock-in/out
 * slots, late, early-leave, overtime and missing-punch marks. init() must run first: it sets the
 * fallback shift, sorts the records by employee then time, loads per-date schedules, clears mainTb
 * and stamps each record with a shift id. ToKqData() then walks the sorted list and groups
 * consecutive records into days. It hands each group to OneDayData. OneDayData places the first
 * punch with SetChidaoLou, later punches with SetHaveBTimesData on two-period shifts, and computes
 * totals from the last punch with SetZaotuiJiaBanInfoA or B before LackKq flags empty slots. Times
 * throughout are minute-of-day values plus one, so 08:30 is 511.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CyveNia
{
    /// <summary>
    /// 考勤记录
    /// </summary>
    class KqRecordClass
    {
        /// <summary>
        /// Fallback shift used by GetBanCi when the record's shift id equals DefaultBanciId; it has
        /// id 0 unless init replaces it from BanCiDict.
        /// </summary>
        private BanCiStruct DefaultBc;
        private bool workerBanciYn;
        /// <summary>
        /// Both flags are cached by init so later lookups can skip empty dictionaries;
        /// bhDateBanciYn can only be set after GetPaiBanData rebuilds bhDateBanciDict.
        /// </summary>
        private bool bhDateBanciYn;

        //考勤临界值（分钟）
        public int MinMinute = 10;
        //考勤临界值比例值
        public double MinBl = 0.1;

        /// <summary>
        /// 原始考勤记录DataTable
        /// </summary>
        public DataTable mainTb { get; set; }
        /// <summary>
        /// 原始考勤记录
        /// </summary>
        public List<KqOriginalDataClass> OriginalDataLst { get; set; }
        /// <summary>
        /// 默认班次id
        /// </summary>
        public int DefaultBanciId { get; set; }
        /// <summary>
        /// 班次数据(key=班次id)
        /// </summary>
        public Dictionary<int, BanCiStruct> BanCiDict { get; set; }
        /// <summary>
        /// 员工对应班次[员工编号,班次id]
        /// </summary>
        public Dictionary<string, int> workerBanciDict { get; set; }//员工编号:班次编号
        /// <summary>
        /// 员工排班班次[工编+日期,班次id]
        /// </summary>
        public Dictionary<string, int> bhDateBanciDict { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // With id 0 this shift skips late checks in OneDayData and all totals in
            // SetZaotuiJiaBanInfoB; hour -1 in StartTimeB makes HaveTimeBYn false.
            DefaultBc = new BanCiStruct();
            DefaultBc.id = 0;
            DefaultBc.StartTimeB = new HourMinuteStruct(-1,-1);
            if(DefaultBanciId>0)
            {
                // The dictionary indexer throws KeyNotFoundException when a positive
                // DefaultBanciId is absent from BanCiDict.
                DefaultBc = BanCiDict[DefaultBanciId];
            }
            workerBanciYn = (workerBanciDict.Count > 0);
            // Grouping in ToKqData and shift stamping in SetOriginalDataId both rely on each
            // employee's records being adjacent and in time order.
            OriginalDataLst.Sort(new Comparison<KqOriginalDataClass>(KqOriginalDataClass.MyCompare));
            // Reads OriginalDataLst[0], so an empty list throws here.
            GetPaiBanData();
            bhDateBanciYn =(bhDateBanciDict.Count>0);
            // ToKqData only appends rows, so rows from an earlier run are dropped first.
            mainTb.Rows.Clear();
            // Needs the sorted list and both flags, hence it runs last.
            SetOriginalDataId();
        }
        /// <summary>
        /// 转化为考勤记录 
        /// </summary>
        public void ToKqData()
        {
            DateTime t1 = DateTime.Now;
            // bc is the shift of the day being collected: it is switched when a new day starts,
            // after the previous day has been processed with its own shift.
            BanCiStruct bc = DefaultBc;//默认班次
            // Whether the current shift has non-working intervals to deduct; recomputed every time
            // bc changes.
            bool NoWorkTimeYn = (bc.NoWorkingTimeLst != null && bc.NoWorkingTimeLst.Count > 0);
            int rq = 0;
            string bh = "";
            // Records of the attendance day being collected; its first element fixes the day's rq
            // and the reference time for the cross-day gap rules.
            List<KqOriginalDataClass> oneDayData_List = new List<KqOriginalDataClass>();
            int count = OriginalDataLst.Count;
            for (int i = 0; i < count; i++)
            {
                KqOriginalDataClass data = OriginalDataLst[i];
                bool IsNextDayData = false;
                // A change of employee always closes the previous day.
                if (data.bh != bh)
                {
                    IsNextDayData = true;
                }
                else if (data.rq != rq && bc.CrossDayYn == false)
                {
                    IsNextDayData = true;
                }
                else if(bc.CrossDayYn == true)
                {
                    if (oneDayData_List.Count > 0)
                    {
                        // Same date as the day's first punch: a gap of more than 3 hours splits.
                        // For a 20:00 start, a stray 02:00 punch followed by 20:00 on that date is
                        // 18 hours apart and starts a new day.
                        if (oneDayData_List[0].rq == data.rq)
                        {
                            TimeSpan t = data.kqDate - oneDayData_List[0].kqDate;
                            IsNextDayData = t.TotalHours > 3;
                        }
                        else
                        {
                            // A later date keeps the punch in the same day unless it is a full 24
                            // hours or more after the first punch.
                            if ((data.kqDate - oneDayData_List[0].kqDate).TotalHours >= 24)
                            {
                                IsNextDayData = true;
                            }
                        }

                    }
                    if (IsNextDayData == false)
                    {
                        DateTime dt1 = oneDayData_List[0].kqDate;
                        dt1 = new DateTime(dt1.Year, dt1.Month, dt1.Day, bc.StartTimeA.Hour, bc.StartTimeA.Minute, 0);
                        TimeSpan ts2 = data.kqDate - dt1;
                        // Measured from the shift start on the date of the day's first punch, the
                        // clock-in. For a 20:00 start, a punch at 15:00 the next day is 19 hours
                        // later and begins a new day.
                        if (ts2.TotalHours > 3 * 6)//距前一天上班时间超过18小时算新的一天
                        {
                            IsNextDayData = true;
                        }
                    }
                }

                // The previous employee and date are updated before the split is acted on, so the
                // next record compares against this one.
                bh = data.bh;
                rq = data.rq;
                if (IsNextDayData)
                {
                    // On the first record the group is still empty and nothing is emitted.
                    if (i > 0)
                        OneDayData(oneDayData_List, bc, NoWorkTimeYn);//处理一天的考勤记录
                    if (data.bcId != bc.id)
                    {
                        // The shift id was stamped by SetOriginalDataId; it is looked up only when
                        // it differs from the current shift.
                        bc = GetBanCi(data.bcId);
                        NoWorkTimeYn = (bc.NoWorkingTimeLst != null && bc.NoWorkingTimeLst.Count > 0);
                    }
                    // The same list object is reused for the next day; OneDayData has already
                    // copied what it needs into the row.
                    oneDayData_List.Clear();//清除
                    oneDayData_List.Add(data);
                }
                else
                {
                    oneDayData_List.Add(data);
                }
            }
            // The last group has no following record to close it, so it is emitted here.
            if (count > 0)
                OneDayData(oneDayData_List, bc, NoWorkTimeYn);
            TimeSpan t2 = DateTime.Now - t1;
            // The whole elapsed time, in milliseconds.
            Console.WriteLine("usetime:{0}", t2.TotalMilliseconds);
        }

        /// <summary>
        /// 处理一天的考勤记录 
        /// </summary>
        /// <param name="DayKqLst"></param>
        /// <param name="bc"></param>
        private void OneDayData(List<KqOriginalDataClass> DayKqLst, BanCiStruct bc, bool NoWorkTimeYn)
        {
            int count = DayKqLst.Count;
            int KqCiShu = 1;
            // Columns this method does not assign keep the table's defaults; LackKq tests the four
            // slot columns against DBNull.
            DataRow nRow = mainTb.NewRow();

            // The first punch is provisionally the period-A clock-in; SetChidaoLou may move it to
            // another slot.
            KqOriginalDataClass data = DayKqLst[0];

            nRow["bh"] = data.bh;
            nRow["xm"] = data.xm;
            nRow["dw"] = data.dw;
            nRow["rq"] = data.rq;
            nRow["week"] = kqInit.WeekDict[KqClass.GetDateTimeFromRq(data.rq).DayOfWeek];
            // Minute value plus one: a punch at 08:30 stores 511.
            nRow["InDateA"] = HourMinuteStruct.GetDateTimeValue(data.kqDate);
            nRow["KqCiShu"] = 1;
            nRow["WeekEndYn"] = bc.WeekEndYn;
            // With no real shift (id 0) the first punch stays as InDateA and no lateness is
            // computed.
            if(bc.id>0)
                SetChidaoLou(nRow, bc, data);//处理迟到
            // Records which slot the first punch ended in (1 InDateA, 2 OutDateA, 3 InDateB, 4
            // OutDateB); SetHaveBTimesData updates it by ref so later punches fill slots in order.
            int zhuangtai = 1;
            if ((nRow["InDateA"] != DBNull.Value))
            {
                zhuangtai = 1;
            }
            else if ((nRow["OutDateA"] != DBNull.Value))
            {
                zhuangtai = 2;
            }
            else if ((nRow["InDateB"] != DBNull.Value))
            {
                zhuangtai = 3;
            }
            else if ((nRow["OutDateB"] != DBNull.Value))
            {
                zhuangtai = 4;
            }
            for (int i = 1; i < count; i++)
            {
                data = DayKqLst[i];
                KqCiShu++;

                // On two-period shifts every later punch, including the last, is placed here
                // before the totals are computed.
                if (bc.id > 0 && bc.HaveTimeBYn)
                {
                    SetHaveBTimesData(nRow, bc, data, count, DayKqLst, ref zhuangtai, i);
                }
                // Only the last punch drives clock-out and totals; in single-period mode
                // SetZaotuiJiaBanInfoA overwrites OutDateA with it, so middle punches leave no
                // trace except in KqCiShu.
                if (i == count - 1)
                {
                    if (!bc.HaveTimeBYn)
                    {
                        SetZaotuiJiaBanInfoA(nRow, bc, data, NoWorkTimeYn);//处理早退加班
                    }
                    else
                    {
                        SetZaotuiJiaBanInfoB(nRow, bc, data, NoWorkTimeYn);//处理早退加班
                    }
                }
                nRow["KqCiShu"] = KqCiShu;
            }
            // A day reaching the shift's LeastMinute gets kqlb 1, 2 or 3; late takes priority over
            // early leave, and shorter days keep kqlb unset.
            if (DataClass.GetIntValue(nRow["TotalMinute"])>=bc.LeastMinute)
            {
                nRow["kqlb"] = 1;
                if (DataClass.GetIntValue(nRow["chiDaoMinute"]) > 0)
                {
                    nRow["kqlb"] = 2;
                }
                else if (DataClass.GetIntValue(nRow["zaoTuiMinute"]) > 0)
                {
                    nRow["kqlb"] = 3;
                }
            }
            // Runs after every slot has been filled, so it sees the final state of the day.
            LackKq(nRow,bc);
            mainTb.Rows.Add(nRow);
        }

        /// <summary>
        /// 处理迟到楼签
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="bc"></param>
        /// <param name="data"></param>
        private void SetChidaoLou(DataRow nRow, BanCiStruct bc, KqOriginalDataClass data)
        {
            int dt = HourMinuteStruct.GetDateTimeValue(data.kqDate);

            if (!bc.CrossDayYn)
            {
                // The distance to EndTimeA is divided by EndTimeA's own minute value. With
                // EndTimeA 17:30 (1051), a punch at 16:30 (991) gives 60/1051 ≈ 0.057 ≤ MinBl, so
                // it becomes the clock-out. A punch at 08:00 (481) gives 0.54 and stays the
                // clock-in. Any punch after EndTimeA gives a negative ratio and also becomes the
                // clock-out.
                int t = bc.EndTimeA.MinuteValue - dt;
                double t2 = (double)t / (double)bc.EndTimeA.MinuteValue;
                if (t2 <= MinBl)
                {
                    nRow["InDateA"] = DBNull.Value;
                    nRow["OutDateA"] = dt;
                    if (!bc.HaveTimeBYn)
                        nRow["KqLou"] = "签到";
                }
                if (bc.HaveTimeBYn) //处理第二次上班楼签
                {
                    // The first test is also true for every punch after StartTimeB, including one
                    // after EndTimeB; the next block then overrides such a punch.
                    if (bc.StartTimeB.MinuteValue - dt <= MinMinute || (dt > bc.StartTimeB.MinuteValue && dt < bc.EndTimeB.MinuteValue))
                    {
                        nRow["InDateA"] = DBNull.Value;
                        nRow["OutDateA"] = DBNull.Value;
                        nRow["InDateB"] = dt;
                    }
                    // Within MinMinute before EndTimeB, or any time after it, the punch is the
                    // second clock-out and every earlier slot is cleared; the order of the two
                    // blocks makes this one win.
                    if (bc.EndTimeB.MinuteValue - dt <= MinMinute)
                    {
                        nRow["InDateA"] = DBNull.Value;
                        nRow["OutDateA"] = DBNull.Value;
                        nRow["InDateB"] = DBNull.Value;
                        nRow["OutDateB"] = dt; ;
                    }
                }
            }
            else
            {
                // Overnight shift: a first punch within MinMinute either side of EndTimeA is the
                // clock-out. With an 08:00 end (481), a punch at 07:55 (476) qualifies.
                if (Math.Abs(bc.EndTimeA.MinuteValue - dt) <= MinMinute)
                {
                    nRow["InDateA"] = DBNull.Value;
                    nRow["OutDateA"] = dt;
                    nRow["KqLou"] = "签到";
                }

            }

            if (nRow["InDateA"] != DBNull.Value)
            {
                // The whole delay is stored, not just the part beyond the grace. Start 08:00 (481)
                // and punch 08:12 (493) give 12, written when ChiDaoOverTimeA is below 12.
                int t = dt - bc.StartTimeA.MinuteValue;
                if (t > bc.ChiDaoOverTimeA)
                {
                    nRow["chiDaoMinute"] = t;
                }
            }
            if (bc.HaveTimeBYn && nRow["InDateB"] != DBNull.Value)
            {
                // Period-B lateness is added onto whatever chiDaoMinute already holds.
                int t = dt - bc.StartTimeB.MinuteValue;
                if (t > bc.ChiDaoOverTimeB)
                {
                    nRow["chiDaoMinute"] = DataClass.GetIntValue(nRow["chiDaoMinute"]) + t;
                }
            }

        }

        /// <summary>
        ///  处理早退加班(班次无第二次考勤时)
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="bc"></param>
        /// <param name="data"></param>
        private void SetZaotuiJiaBanInfoA(DataRow nRow, BanCiStruct bc, KqOriginalDataClass data, bool NoWorkTimeYn)
        {
            int dt = HourMinuteStruct.GetDateTimeValue(data.kqDate);

            // The last punch is always the clock-out, replacing any OutDateA set by SetChidaoLou.
            nRow["OutDateA"] = dt;
            // If the first punch was moved to OutDateA there is no clock-in, and neither totals
            // nor TotalMinute are written.
            if (nRow["InDateA"] != DBNull.Value)
            {
                int t = dt - (int)nRow["InDateA"];
                // On an overnight shift the clock-out after midnight has the smaller minute value.
                if (t < 0)
                    t += 1440;
                // A span of MinMinute or less treats both punches as one, and the clock-out is
                // marked missing instead.
                if (t > MinMinute)
                {
                    if (bc.id > 0)
                    {
                        // Early leave is measured from the last punch to EndTimeA and stored whole
                        // once it exceeds the grace.
                        int t2 = bc.EndTimeA.MinuteValue - dt;
                        if (t2 > bc.ZaoTuiOverTimeA)
                        {
                            nRow["zaoTuiMinute"] = t2;
                        }

                        if (NoWorkTimeYn)
                        {
                            int NoWorkTime = 0;
                            NoWorkTime += KqClass.GetNoWorkMinute(bc.NoWorkingTimeLst, DataClass.GetIntValue(nRow["InDateA"]), dt);
                            // Non-working minutes between in and out are deducted only when this
                            // leaves a positive remainder; the break below follows the same rule.
                            if (t > NoWorkTime)
                                t -= NoWorkTime;
                        }
                        if (t > bc.BreakMinutesA)
                            t -= bc.BreakMinutesA;
                        
                        // WorkingHours is compared directly with minutes. In 08:00 (481) and out
                        // 19:00 (1141) give 660; minus a 60-minute break, 600; minus 480 gives 120
                        // overtime, written when JiaBanOverTime is below 120.
                        int t3 = t - bc.WorkingHours;
                        if (t3 > bc.JiaBanOverTime)
                        {
                            nRow["JiaBanMinute"] = t3;
                        }
                    }
                }
                else
                {
                    nRow["KqLou"] = nRow["KqLou"].ToString() == "" ? "签退" : nRow["KqLou"] + ",签退";
                }
                // The net minutes when a shift applies, the raw span for id 0, or the raw short
                // span when the punches were treated as one.
                nRow["TotalMinute"] = t;
            }
        }

        /// <summary>
        /// 处理员工缺勤
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="bc"></param>
        private void LackKq(DataRow nRow, BanCiStruct bc)
        {
            if (!bc.HaveTimeBYn)
            {
                // A single-period day is only checked for a missing clock-out; a day whose only
                // punch stayed as InDateA is flagged here.
                if (nRow["OutDateA"] == DBNull.Value)
                {
                    nRow["KqLou"] = nRow["KqLou"].ToString() == "" ? "签退" : nRow["KqLou"] + ",签退";
                }
            }
            else
            {
                // Each empty slot appends its marker in slot order. With only InDateA and OutDateB
                // set, KqLou becomes "签退1,签到2".
                if (nRow["InDateA"] == DBNull.Value)
                {
                    nRow["KqLou"] = nRow["KqLou"].ToString() == "" ? "签到1" : nRow["KqLou"] + ",签到1";
                }
                if (nRow["OutDateA"] == DBNull.Value)
                {
                    nRow["KqLou"] = nRow["KqLou"].ToString() == "" ? "签退1" : nRow["KqLou"] + ",签退1";
                }
                if (nRow["InDateB"] == DBNull.Value)
                {
                    nRow["KqLou"] = nRow["KqLou"].ToString() == "" ? "签到2" : nRow["KqLou"] + ",签到2";
                }
                if (nRow["OutDateB"] == DBNull.Value)
                {
                    nRow["KqLou"] = nRow["KqLou"].ToString() == "" ? "签退2" : nRow["KqLou"] + ",签退2";
                }
            }
        }

        /// <summary>
        ///  处理早退加班(班次有第二次考勤时)
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="bc"></param>
        /// <param name="data"></param>
        private void SetZaotuiJiaBanInfoB(DataRow nRow, BanCiStruct bc, KqOriginalDataClass data, bool NoWorkTimeYn)
        {
            int TotalWorkTime = 0;
            // Without a real shift no totals are written, so TotalMinute is left unset.
            if (bc.id == 0) return;
            // A period counts only when both of its punches are present and more than MinMinute
            // apart.
            if (nRow["InDateA"] != DBNull.Value && nRow["OutDateA"] != DBNull.Value)
            {
                int indt1 = DataClass.GetIntValue(nRow["InDateA"]);
                int outdt1 = DataClass.GetIntValue(nRow["OutDateA"]);
                int t = outdt1 - indt1;
                if (t > MinMinute)
                {
                    int t2 = bc.EndTimeA.MinuteValue - outdt1;
                    if (t2 > bc.ZaoTuiOverTimeA)
                    {
                        nRow["zaoTuiMinute"] = t2;
                    }
                    int ActualWorkingTimes = t;
                    if (NoWorkTimeYn)
                    {
                        int NoWorkTime = 0;
                        NoWorkTime += KqClass.GetNoWorkMinute(bc.NoWorkingTimeLst, indt1, outdt1);
                        if (ActualWorkingTimes > NoWorkTime)
                            ActualWorkingTimes -= NoWorkTime;
                    }
                    if (ActualWorkingTimes > bc.BreakMinutesA)
                        ActualWorkingTimes -= bc.BreakMinutesA;
                    TotalWorkTime += ActualWorkingTimes;
                }
            }
            if (nRow["InDateB"] != DBNull.Value && nRow["OutDateB"] != DBNull.Value)
            {
                int indt1 = DataClass.GetIntValue(nRow["InDateB"]);
                int outdt1 = DataClass.GetIntValue(nRow["OutDateB"]);
                int t = outdt1 - indt1;
                if (t > MinMinute)
                {
                    // Period-B early leave is added to any period-A early leave already stored.
                    int t2 = bc.EndTimeB.MinuteValue - outdt1;
                    if (t2 > bc.ZaoTuiOverTimeB)
                    {
                        int t3 = DataClass.GetIntValue(nRow["zaoTuiMinute"]);
                        nRow["zaoTuiMinute"] = t2 + t3;
                    }
                    int ActualWorkingTimes = t;
                    if (NoWorkTimeYn)
                    {
                        int NoWorkTime = 0;
                        NoWorkTime += KqClass.GetNoWorkMinute(bc.NoWorkingTimeLst, indt1, outdt1);
                        if (ActualWorkingTimes > NoWorkTime)
                            ActualWorkingTimes -= NoWorkTime;
                    }
                    if (ActualWorkingTimes > bc.BreakMinutesA)
                        ActualWorkingTimes -= bc.BreakMinutesA;
                    TotalWorkTime += ActualWorkingTimes;
                }
            }
                   
            // Overtime compares the combined net minutes of both periods with WorkingHours.
            int t4 = TotalWorkTime - bc.WorkingHours;
            if (t4 > bc.JiaBanOverTime)
            {
                nRow["JiaBanMinute"] = t4;
            }
            // Written even when neither period qualified, so a day with no complete period gets 0
            // and fails the LeastMinute check.
            nRow["TotalMinute"] = TotalWorkTime;
        }


        /// <summary>
        /// 写入有第二次上班考勤数据
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="bc"></param>
        /// <param name="data"></param>
        /// <param name="count"></param>
        /// <param name="DayKqLst"></param>
        /// <param name="zt"></param>
        /// <param name="i"></param>
        private void SetHaveBTimesData(DataRow nRow, BanCiStruct bc, KqOriginalDataClass data, int count,List<KqOriginalDataClass> DayKqLst,ref int zt,int i)
        {
            int dt = HourMinuteStruct.GetDateTimeValue(data.kqDate);
            // A punch inside period A, more than MinMinute after its start, is the A clock-out.
            // With 08:00–12:00 (481–721), a punch at 11:50 (711) qualifies. A later such punch
            // overwrites an earlier one.
            if (dt <= bc.EndTimeA.MinuteValue && dt - bc.StartTimeA.MinuteValue > MinMinute)
            {
                //1.最后一次不算,2.工作时间段内距开始时间十分钟后算上班,3.做为下班签到
                nRow["OutDateA"] = dt;
                zt = 2;
                return;
            }
            // Within MinMinute after EndTimeA: an ordinary clock-out, unless a clock-out is
            // already recorded well before the end. OutDateA is unset also when the first punch
            // became the second clock-in (zt 3).
            if(dt>bc.EndTimeA.MinuteValue && (dt-bc.EndTimeA.MinuteValue<=MinMinute))
            {
                if (zt == 1 || nRow["OutDateA"] == DBNull.Value)
                {
                    nRow["OutDateA"] = dt;
                    zt = 2;
                    return;
                }
                else
                {
                    // OutDateA is set here, so the cast finds an int.
                    int t1 = (int)nRow["OutDateA"];
                    // An existing clock-out more than MinMinute before EndTimeA is early. If the
                    // next punch falls more than MinMinute after StartTimeB, this punch becomes
                    // the B clock-in and the early clock-out is kept; otherwise it replaces the
                    // clock-out. When the existing clock-out is close to the end, this punch
                    // changes nothing.
                    if (bc.EndTimeA.MinuteValue - t1 > MinMinute)
                    {
                        bool outDateAYn = true;
                        if (i < count - 1)
                        {
                            int t2 = HourMinuteStruct.GetDateTimeValue(DayKqLst[i + 1].kqDate);
                            if (t2 - MinMinute > bc.StartTimeB.MinuteValue)
                            {
                                outDateAYn = false;
                            }
                        }
                        if(outDateAYn)
                        {
                            nRow["OutDateA"] = dt;
                            zt = 2;
                            return;
                        }
                        nRow["InDateB"] = dt;
                        zt = 3;
                        return;
                    }
                }
            }
            else if(dt>bc.EndTimeA.MinuteValue && dt-bc.EndTimeA.MinuteValue>MinMinute && dt<bc.StartTimeB.MinuteValue - MinMinute)
            {
                // In the gap between the periods, before any clock-out, the punch becomes the B
                // clock-in only if the next punch is well into period B and this one is nearer
                // StartTimeB. With end 12:00 (721) and start 13:30 (811), a punch at 13:00 (781)
                // is 60 after and 30 before, so a next punch at 14:00 (841) makes it InDateB. Gap
                // punches after zt 3 are ignored.
                if (zt == 1)
                {
                    bool outDateAYn = true;
                    if (i < count - 1)
                    {
                        int t2 = HourMinuteStruct.GetDateTimeValue(DayKqLst[i + 1].kqDate);
                        if ((t2 - MinMinute > bc.StartTimeB.MinuteValue)&&(dt-bc.EndTimeA.MinuteValue> bc.StartTimeB.MinuteValue - dt))
                        {
                            outDateAYn = false;
                        }
                    }
                    if (outDateAYn)
                    {
                        nRow["OutDateA"] = dt;
                        zt = 2;
                        return;
                    }
                    nRow["InDateB"] = dt;
                    zt = 3;
                    return;
                }
                else if(zt==2)
                {
                    nRow["InDateB"] = dt;
                    zt = 3;
                    return;
                }
            }
            else
            {
                // Reached by punches in the first MinMinute of period A or from MinMinute before
                // StartTimeB onward. The B clock-in window ends at the midpoint of period B; with
                // 13:30–17:30 (811–1051) that is 931, i.e. 15:30.
                if (zt < 3 && dt >=bc.StartTimeB.MinuteValue-MinMinute && dt < bc.StartTimeB.MinuteValue+ (bc.EndTimeB.MinuteValue - bc.StartTimeB.MinuteValue) / 2)
                {
                    nRow["InDateB"] = dt;
                    zt = 3;
                    return;
                }
                else if (i == count - 1)
                {
                    if (zt >= 3)
                    {
                        nRow["OutDateB"] = dt;
                        zt = 4;
                        return;
                    }
                    else if (dt >= bc.StartTimeB.MinuteValue - MinMinute)
                    {
                        nRow["OutDateB"] = dt;
                        zt = 4;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化原始考勤记录班次id
        /// </summary>
        private void SetOriginalDataId()
        {
            string bh = "";
            // Starts at the default, and the empty bh forces a lookup on the first record when any
            // shift dictionaries exist.
            int bcId = DefaultBanciId;
            int rq = 0;
            for (int i = 0; i < OriginalDataLst.Count; i++)
            {
                KqOriginalDataClass data = OriginalDataLst[i];
                // A shift is looked up only when the employee changes, or the date changes when
                // per-date schedules exist; other records keep the shift of the record before
                // them. Without employee shifts or schedules every record keeps DefaultBanciId.
                if(workerBanciYn || bhDateBanciYn)
                {
                    if(data.bh!=bh)
                    {
                        bcId = GetBanCiId(data.bh,data.rq);
                    }
                    else if(bhDateBanciYn)
                    {
                        if(data.rq!=rq)
                        {
                            bcId = GetBanCiId(data.bh,data.rq);
                        }
                    }
                }
                // Every record is stamped; ToKqData switches shifts when this id differs from the
                // current shift's id.
                data.bcId = bcId;
                bh = data.bh;
                rq = data.rq;
            }
        }
        /// <summary>
        /// 获取班次id
        /// </summary>
        /// <param name="bh"></param>
        /// <param name="rq"></param>
        /// <returns></returns>
        private int GetBanCiId(string bh,int rq)
        {
            int bcId = DefaultBanciId;
            int t1 = 0;
            // The employee's fixed shift overrides the default.
            if(workerBanciYn&&workerBanciDict.TryGetValue(bh,out t1))
            {
                bcId = t1;
            }
            if(bhDateBanciYn)
            {
                // A per-date schedule entry overrides the employee's fixed shift.
                string bhDateKey = KqClass.GetKqbhDateKey(bh, rq);
                if(bhDateBanciDict.TryGetValue(bhDateKey,out t1))
                {
                    bcId = t1;
                }
            }
            // An id of 0 from either dictionary falls back to the default. An employee on shift 3
            // scheduled as 0 for a date gets DefaultBanciId.
            bcId = (bcId == 0 ? DefaultBanciId : bcId);
            return bcId;
        }

        /// <summary>
        /// 通过id获取班次
        /// </summary>
        /// <param name="bcId"></param>
        /// <returns></returns>
        private BanCiStruct GetBanCi(int bcId)
        {
            BanCiStruct t = new BanCiStruct();
            t.id = 0;
            if(DefaultBanciId==bcId)
            {
                // Matches also when both are 0, returning the id-0 fallback built in init.
                t = DefaultBc;
            }
            else
            {
                // On a miss, TryGetValue sets t to default(BanCiStruct): id 0 and a null
                // NoWorkingTimeLst.
                BanCiDict.TryGetValue(bcId, out t);
            }
            return t;
        }

        /// <summary>
        /// 获取排班数据
        /// </summary>
        private void GetPaiBanData()
        {
            // Months are counted as Year*12+Month-1, the min and max over all records, so records
            // that span a year end load the schedule of each year they cover.
            int MaxMonth = 0;
            // Seeds the minimum from the first record; MaxMonth can start at 0 because every real
            // month index is larger.
            int MinMonth = OriginalDataLst[0].kqDate.Year * 12 + OriginalDataLst[0].kqDate.Month - 1;
            for(int i=0;i<OriginalDataLst.Count;i++)
            {
                int t = OriginalDataLst[i].kqDate.Year * 12 + OriginalDataLst[i].kqDate.Month - 1;
                MaxMonth = t > MaxMonth ? t : MaxMonth;
                MinMonth = t < MinMonth ? t : MinMonth;
            }

            // A new dictionary replaces anything assigned to the property before init; a key
            // returned for several years keeps the last value.
            bhDateBanciDict = new Dictionary<string, int>();
            // Each year gets its own month range, passed end month first, then start month.
            // Records from November of year Y to February of Y+1 produce calls (Y, 12, 11) and
            // (Y+1, 2, 1).
            for (int Year = MinMonth / 12; Year <= MaxMonth / 12; Year++)
                foreach (KeyValuePair<string, int> kv in KqClass.GetPaiBanBanCi(Year, Math.Min(MaxMonth - Year * 12, 11) + 1, Math.Max(MinMonth - Year * 12, 0) + 1))
                    bhDateBanciDict[kv.Key] = kv.Value;
        }
    }
}
