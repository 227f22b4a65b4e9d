using System;
using System.Collections.Generic;

namespace CyveNia
{
    #region 结构体类
    /// <summary>
    /// 小时和分钟结构体
    /// </summary>
    struct HourMinuteStruct
    {
        public HourMinuteStruct(int _hour, int _minute)
        {
            this.Hour = _hour;
            this.Minute = _minute;
        }
        public HourMinuteStruct(int Minutes)
        {
            this.Hour = Minutes / 60;
            this.Minute = Minutes % 60;
        }

        /// <summary>
        /// 小时
        /// </summary>
        public int Hour;
        /// <summary>
        /// 分钟
        /// </summary>
        public int Minute;

        /// <summary>
        /// 小时与分钟的字符串表示(HH:mm,小时与分钟格式为两位数字，不足位补零)
        /// </summary>
        public string HHmm
        {
            get
            {
                string s = Hour.ToString("00") + ":" + Minute.ToString("00");
                return s;
            }
        }

        /// <summary>
        /// 值(分钟)
        /// </summary>
        public int MinuteValue
        {
            get
            {
                // Offset by one so that 00:00 is 1, not 0. For example, 08:30 is 511.
                // GetDateTimeValue uses the same scale.
                return Hour * 60 + Minute + 1;
            }
            set
            {
                // Removes the +1 offset before splitting, so set and get round-trip.
                value = value - 1;
                Hour = value / 60;
                Minute = value % 60;
            }
        }

        /// <summary>
        /// 计算两个点的间隔分钟数
        /// </summary>
        /// <param name="hmA"></param>
        /// <param name="hmB"></param>
        /// <param name="NextDayYn">是否开始时间超过24小时</param>
        /// <returns></returns>
        public static int CalcHmMinuter(HourMinuteStruct hmA, HourMinuteStruct hmB, bool NextDayYn = false)
        {
            int t1 = hmB.MinuteValue - hmA.MinuteValue;
            if (NextDayYn)
            {
                // Adds 24 hours when the second point is on the next day. For 22:00 to 06:00 this
                // gives 8*60 = 480.
                t1 = (hmB.Hour + 24 - hmA.Hour) * 60 + (hmB.Minute - hmA.Minute);
            }
            return t1;
        }

        /// <summary>
        /// 获取改datetime的值(单位:分钟)(小时的乘以60加分钟)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int GetDateTimeValue(DateTime dt)
        {
            // Drops seconds and the date. Must match MinuteValue's +1 offset for comparisons with
            // shift times.
            return dt.Hour * 60 + dt.Minute + 1;
        }
    }

    /// <summary>
    /// 班次结构
    /// </summary>
    struct BanCiStruct
    {
        /// <summary>
        /// 0 means no shift; KqRecordClass then skips the lateness, early-leave and overtime rules.
        /// </summary>
        public int id;

        /// <summary>
        /// 班次名称
        /// </summary>
        public string banCiName;

        /// <summary>
        /// 上班签到时间(开始时间)
        /// </summary>
        public HourMinuteStruct StartTimeA;
        /// <summary>
        /// 早退时间
        /// </summary>
        public HourMinuteStruct EndTimeA;
        /// <summary>
        /// 午休时间(分钟)
        /// </summary>
        public int BreakMinutesA;

        /// <summary>
        /// 第二次考勤开始时间(没有第二次时小时分钟为-1)
        /// </summary>
        public HourMinuteStruct StartTimeB;
        /// <summary>
        /// 第二次早退时间
        /// </summary>
        public HourMinuteStruct EndTimeB;
        /// <summary>
        /// 第二次考勤晚饭时间
        /// </summary>
        public int BreakMinutesB;

        /// <summary>
        /// 实际工作时间
        /// </summary>
        public int WorkingHours;

        /// <summary>
        /// 忽略早退时限
        /// </summary>
        public int ZaoTuiOverTimeA;
        /// <summary>
        /// 忽略迟到时限
        /// </summary>
        public int ChiDaoOverTimeA;
        /// <summary>
        /// 忽略第二次早退时限
        /// </summary>
        public int ZaoTuiOverTimeB;
        /// <summary>
        /// 忽略第二次迟到时限
        /// </summary>
        public int ChiDaoOverTimeB;
        /// <summary>
        /// 忽略加班时限
        /// </summary>
        public int JiaBanOverTime;

        /// <summary>
        /// 算旷工的最小分钟
        /// </summary>
        public int LeastMinute;
        /// <summary>
        /// 是否双休
        /// </summary>
        public bool WeekEndYn;

        /// <summary>
        /// 不算工作时间段
        /// </summary>
        public List<TimeToTimeStruct> NoWorkingTimeLst;

        /// <summary>
        /// 是否有第二段工作时间
        /// </summary>
        public bool HaveTimeBYn { get { return StartTimeB.Hour != -1; } }

        /// <summary>
        /// 是否夸天班次
        /// </summary>
        public bool CrossDayYn { get { return StartTimeA.MinuteValue > EndTimeA.MinuteValue; } }
    }

    /// <summary>
    /// 开始和结束时间段
    /// </summary>
    struct TimeToTimeStruct
    {
        public TimeToTimeStruct(HourMinuteStruct _startTime, HourMinuteStruct _endTime)
        {
            this.StartTime = _startTime;
            this.EndTime = _endTime;
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public HourMinuteStruct StartTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public HourMinuteStruct EndTime;
    }
    #endregion

}
