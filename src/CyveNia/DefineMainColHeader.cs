/*
 * Holds the default column titles that the import code looks for in each sheet; they are writable
 * static fields, so settings can replace them.
 */
namespace CyveNia
{
    /// <summary> 考勤机导出数据的默认列标题，GridCols.xml 的 MainColHeader 可覆盖 </summary>
    static class DefineMainColHeader
    {
        public static string Col_bh = "工号";
        public static string Col_xm = "姓名";
        public static string Col_dw = "部门";
        public static string Col_dateTime = "日期时间";
        public static string Col_date = "日期";
        public static string Col_time = "时间";
    }
}
