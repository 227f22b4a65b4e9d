using xlsPrint.myEnum;

namespace xlsPrint.myStruct
{
    public struct MyReportSetType
    {
        /// <summary>
        /// 报表类型
        /// </summary>
        public MyReportLb ReportLb;
        /// <summary>
        /// 数据起始行
        /// </summary>
        public int DataRow;
        /// <summary>
        /// 是否扩大填充
        /// </summary>
        public bool FillDataAddRowDownYn;

        /// <summary>
        /// 最末行
        /// </summary>
        public int MaxRow;
        /// <summary>
        /// 最小行
        /// </summary>
        public int MinRow;

        /// <summary>
        /// 模板最右行表头，单行
        /// </summary>
        public int UseTableMaxRow;
        /// <summary>
        /// 最右列，数据列
        /// </summary>
        public int UseTableMaxCol;

        /// <summary>
        /// 本页累计
        /// </summary>
        public int PageSumRow;
        /// <summary>
        /// 报表总行数
        /// </summary>
        public int AllSumRow;
        /// <summary>
        /// 表头文字
        /// </summary>
        public string FormCaption;
    }
}
