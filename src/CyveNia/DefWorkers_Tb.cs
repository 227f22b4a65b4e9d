/*
 * Holds string constants naming the columns of a worker table, each value identical to its
 * constant name.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CyveNia
{
    public class DefWorkers_Tb
    {
        public const string xm = "xm";          // 姓名
        public const string dwId = "dwId";     // 单位
        public const string kqBh = "kqBh";    // 考勤编号
        public const string banCi = "banCi";    // 班次
        public const string sfzhm = "sfzhm";    // 身份证号码
    }
}
