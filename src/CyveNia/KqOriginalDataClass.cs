using System;

namespace CyveNia
{
    /// <summary>
    /// 原始考勤记录类
    /// </summary>
    class KqOriginalDataClass
    {
        /// <summary>
        /// 工编
        /// </summary>
        public string bh;
        /// <summary>
        /// 姓名
        /// </summary>
        public string xm;
        /// <summary>
        /// 部门名
        /// </summary>
        public string dw;
        /// <summary>
        /// 考勤时间
        /// </summary>
        public DateTime kqDate;
        /// <summary>
        /// 当前班次的Id
        /// </summary>
        public int bcId;
        /// <summary>
        /// Date key as an int; KqClass.GetDateTimeFromRq converts it back to a date.
        /// </summary>
        public int rq;

        #region 比较器
        /// <summary>
        /// 比较两条考勤记录
        /// </summary>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        /// <returns></returns>
        public static int MyCompare(KqOriginalDataClass data1,KqOriginalDataClass data2)
        {
            // Ordinal order of the number is not required, only that equal numbers sort together,
            // then by time.
            int t1 = data1.bh.CompareTo(data2.bh);
            if(t1==0)
            {
                t1 = data1.kqDate.CompareTo(data2.kqDate);
            }
            return t1;
        }
        #endregion
    }
}
