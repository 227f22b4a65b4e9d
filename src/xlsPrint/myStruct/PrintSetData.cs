using xlsPrint.myEnum;
using xlsPrint.myStruct;

namespace xlsPrint.myStruct
{
    /// <summary>
    /// 打印设置
    /// </summary>
    public struct PrintSetData
    {
        /// <summary>
        /// 页眉设置
        /// </summary>
        public PageSideType Header;

        /// <summary>
        /// 页脚设置
        /// </summary>
        public PageSideType Footer;

        /// <summary>
        /// 分页标记设置
        /// </summary>
        public PageNumType page;

        /// <summary>
        /// 报表制作
        /// </summary>
        public MyReportSetType ReportSet;
        /// <summary>
        /// 水平居中
        /// </summary>
        public bool Horizontal;
        /// <summary>
        /// 垂直居中
        /// </summary>
        public bool Vertical;
        /// <summary>
        /// 分页方式
        /// </summary>
        public SplitType PageSplit;

        //工作表打印大小－自动调整
        /// <summary>
        /// 打印比例 %
        /// </summary>
        public float PrintSizeBl;

        /// <summary>
        /// 是否显示零
        /// </summary>
        public bool DisplayZero;

        /// <summary>
        /// 实际起始页码
        /// </summary>
        public int StartPageNumber;
    }
}
