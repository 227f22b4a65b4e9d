/*
 * Regex patterns with match helpers, conversions between Gregorian dates and the Chinese lunisolar
 * calendar through .NET's ChineseLunisolarCalendar, a Qingming day estimate, a solar-term name
 * lookup, and small holder types that pair a code with a value or wrap a color. The calendar
 * methods are static and share one calendar instance. GetChineseDateTime folds the calendar's
 * 1-to-13 month numbering into 1-to-12 with a separate leap flag, and NongLiToSolar unfolds it, so
 * both sides of the conversion use the same numbering.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

namespace CyveNia
{
    class FuncRegClass
    {
        /// <summary>
        /// No anchors, so it also matches inside longer text: in "08:30:15" it finds "08:30". The
        /// one- or two-digit hour accepts "8:30" as well.
        /// </summary>
        public const string patternKqTime = @"\d{1,2}:\d\d";
        public const string patternKqTime_Second = @"\d{1,2}:\d\d:\d\d";

        /// <summary>
        /// Both hours need two digits, as in "08:30-17:30"; the backslash before each colon only
        /// escapes a literal colon.
        /// </summary>
        public const string patternTimeToTime = @"\d\d\:\d\d-\d\d\:\d\d";
        //以 时分开头
        public const string patternStartWithTime = @"^\d\d\:\d\d";
        /// <summary>
        /// Format A has fixed widths, yyyy-MM-dd; format B allows one- or two-digit month and day,
        /// yyyy/M/d. Neither is anchored.
        /// </summary>
        public const string Start_End_DateA = @"\d{4}-\d{2}-\d{2}";
        public const string Start_End_DateB = @"\d{4}/\d{1,2}/\d{1,2}";

        /// <summary>
        /// 取得符合规则的数据
        /// </summary>
        /// <param name="input"></param>
        /// <param name="thePattern"></param>
        /// <returns></returns>
        public static List<string> GetTxts(string input, string thePattern)
        {
            // The list holds every non-overlapping match in left-to-right order. Input with no
            // match gives an empty list, and Regex.Matches throws ArgumentNullException on a null
            // input.
            List<string> retLst = new List<string>();
            MatchCollection matchs = Regex.Matches(input, thePattern);
            foreach (Match m in matchs)
            {
                retLst.Add(m.Value);
            }
            return retLst;
        }

        public static bool IsMatch(string txt, string pattern)
        {
            return Regex.IsMatch(txt, pattern);
        }

    }

    class exCaldendar
    {
        /// <summary>
        /// Shared by all three lunar conversion methods below.
        /// </summary>
        public static ChineseLunisolarCalendar ChineseCalendar = new ChineseLunisolarCalendar();
        /// <summary>
        /// 将公历时间转换为农历时间
        /// </summary>
        /// <param name="datetime">公历时间</param>
        /// <param name="Month">农历月份</param>
        /// <param name="Day">农历天数</param>
        /// <param name="year">农历年份</param>
        /// <param name="isleap">是否为农历润月</param>
        public static void GetChineseDateTime(DateTime datetime, out int Month, out int Day, out int year, out bool isleap)
        {
            // In a year with a leap month the calendar numbers months 1 to 13, and GetLeapMonth
            // gives the leap month's position, or 0 when there is none. The steps below fold this
            // back to 1 to 12. Example with leap 7: calendar month 7 becomes month 6 with isleap
            // true, and calendar month 8 becomes 7.
            year = ChineseCalendar.GetYear(datetime);
            Month = ChineseCalendar.GetMonth(datetime);
            Day = ChineseCalendar.GetDayOfMonth(datetime);
            int leap = ChineseCalendar.GetLeapMonth(year);
            isleap = false;
            if (leap > 0)
            { 
                if (leap == Month)  //换转后的农历年有闰月，且当前的农历月是此闰月。
                {
                    isleap = true;
                    Month = Month - 1;
                }
                else 
                {
                    if (Month > leap)
                    {
                        Month--;
                    }
                }
            }
        }

         /// <summary>
        /// 将农历时间转换为公历时间
        /// </summary>
        /// <param name="year">农历年份</param>
        /// <param name="month">农历月份</param>
        /// <param name="day">农历日</param>
        /// <returns>公历</returns>
        static public DateTime NongLiToSolar(int year, int month, int day)
        {
            DateTime ret = FunctionsClass.MinDate ;
            try
            {
                // This is the reverse of the mapping above. In a leap year, months from the leap
                // position on shift up by one, so a leap month itself can never be requested.
                // Out-of-range input is swallowed and gives MinDate.
                int leap = ChineseCalendar.GetLeapMonth(year);
                // Example with leap 5: requested month 5 becomes calendar month 6, the regular
                // month that follows the leap one, while month 4 stays 4.
                if (month >= leap && leap > 0)
                {
                    month++;
                }
                ret = ChineseCalendar.ToDateTime(year, month, day, 0, 0, 0, 0);
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// 根据公历年份，计算出该年份的清明节日期
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        static public int GetQingMingDay(int year)
        {
            double[] qinarr = new double[] { 5.15, 5.37, 5.59, 4.82, 5.02, 5.26, 5.48, 4.7, 4.92, 5.135, 5.36, 4.6, 4.81, 5.04, 5.26 };
            // Only a day of the month is returned, so the caller supplies the month. The table has
            // 15 entries indexed by century minus 17, so only years 1700 to 3199 are covered and
            // other years throw IndexOutOfRangeException. Example for 2024: year2 is 24 and the
            // index is 3, giving 24*0.2422 + 4.82 - 6 (24/4 is integer division) = 4.63, which
            // truncates to 4.
            int year2 = year % 100;
            //得到整数年
            int day = (int)(year2 * 0.2422 + qinarr[(year / 100 - 17)] - year2 / 4);
            return day;
        }

        /// <summary>
        /// 计算传入的公历的日期为农历的24节气之一。如果传入的日期不是某个节气，则返回 ""
        /// </summary>
        /// <param name="date1">公历</param>
        /// <returns>24节气的中文</returns>
        static public string ChineseTwentyFourDay(DateTime date1)
        {
            string[] cLib = new string[]{"小寒","大寒","立春","雨水","惊蛰","春分","清明","谷雨","立夏","小满","芒种","夏至",
					"小暑","大暑","立秋","处暑","白露","秋分","寒露","霜降","立冬","小雪","大雪","冬至"};
            int[] sTermInfo = new int[] { 0,21208,42467,63836,85337,107014,128867,150921,173149,195551,218072,240693,263343,285989,
					308563,331033,353350,375494,397447,419210,440795,462224,483532,504758};
            DateTime baseDateAndTime = new DateTime(1900,1,6,2,5,0); //以北京时间1900年1月6日02:05 HH:mm为1900年第1个节气小寒时刻
            DateTime newdate = new DateTime();
            double num;
            int dYear; // 该公历年
            //公历年变量
            //计算该年的节气
            string ret = "";
            dYear = date1.Year;
            for (int i = 1; i <= 24; i++)
            {
                // The minute offset grows linearly with the years since the base moment; entry i-1
                // of sTermInfo pairs with name i-1 of cLib. Only DayOfYear is compared, the first
                // term that lands on that day wins, and no match leaves ret empty.
                num =  525948.76 * (dYear-1900) + sTermInfo[i-1] ;
                newdate = baseDateAndTime.AddMinutes(num);
                if (newdate.DayOfYear == date1.DayOfYear)
                {
                    ret = cLib[i - 1];
                    break;
                }
            }
            return ret;
        }
    }

    public class myColorClass
    {
        /// <summary>
        /// These System.ComponentModel attributes supply the label and help text for components
        /// that read property metadata.
        /// </summary>
        [DisplayName("颜色")]
        [Description("颜色")]
        public System.Drawing.Color color { get; set; }
        public myColorClass(System.Drawing.Color _color)
        {
            color = _color;
        }
    }

    /// <summary>
    /// Being a struct, it is copied on assignment, so setting Code or Value on a copy taken from a
    /// collection leaves the stored element unchanged.
    /// </summary>
    struct StringStringStruct
    {
        private string _code;
        private string _value;
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public StringStringStruct(string theCode, string theValue)
        {
            _code = theCode;
            _value = theValue;
        }
    }
    
    /// <summary>
    /// Reference-type counterpart keyed by an int, so an instance is shared rather than copied when
    /// passed around.
    /// </summary>
    class IntStringClass
    {
        private int _code;
        private string _value;
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public IntStringClass(int theCode, string theValue)
        {
            _code = theCode;
            _value = theValue;
        }
    }
    
    
}
