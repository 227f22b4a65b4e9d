using xlsPrint.myEnum;

namespace xlsPrint.myStruct
{
    /// <summary>
    /// 分页打印设置
    /// </summary>
    public struct SplitType
    {
        /// <summary>
        /// 分页方式
        /// </summary>
        public PageSplitType PageSplit;
        /// <summary>
        /// 水平分页间距
        /// </summary>
        public int hSplitSpacing;
        /// <summary>
        /// 垂直分页间距
        /// </summary>
        public int vSplitSpacing;

    }
    
}
