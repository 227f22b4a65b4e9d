/*
 * Holds string constants naming the columns of a shift table, each value identical to its constant
 * name, so code can refer to fields without repeating literals. The columns come in two parallel
 * segments, A and B, each with start, end, break, late and early-leave fields.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CyveNia
{
    public class DefBanCi_Tb
    {
        /// <summary>
        /// Being const, these values are copied into calling code when it compiles, so renaming a
        /// column requires rebuilding every assembly that uses them.
        /// </summary>
        public const string banCiName = "banCiName"; // 班次名称
        public const string StartTimeA = "StartTimeA"; // 第一段上班时间
        public const string EndTimeA = "EndTimeA";  // 第一段下班时间
        public const string BreakMinutesA = "BreakMinutesA"; // 第一段休息时间
        public const string StartTimeB = "StartTimeB"; // 第二段上班时间
        public const string EndTimeB = "EndTimeB";  // 第二段下班时间
        public const string BreakMinutesB = "BreakMinutesB"; // 第二段休息时间
        public const string WorkingHours = "WorkingHours"; // 工作时长（分钟）
        public const string ZaoTuiOverTimeA = "ZaoTuiOverTimeA"; // 第一段早退时间，以分钟计，数量的意思，比如6表示早6分钟就是早退
        public const string ChiDaoOverTimeA = "ChiDaoOverTimeA"; // 第一段迟到时间，以分钟计，数量的意思，比如6表示迟到6分钟就是迟到
        public const string ZaoTuiOverTimeB = "ZaoTuiOverTimeB"; // 第二段早退时间，以分钟计，数量的意思，比如6表示早6分钟就是早退
        public const string ChiDaoOverTimeB = "ChiDaoOverTimeB"; // 第二段迟到时间，以分钟计，数量的意思，比如6表示迟到6分钟就是迟到
        public const string NoWorkingTime = "NoWorkingTime"; // 弹性工时，真为弹性，无时间上限
        public const string FixedYn = "FixedYn"; // 不是弹性工时的情况下，有无固定时间
    }
}
