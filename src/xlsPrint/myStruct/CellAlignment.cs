using System.Drawing;

namespace xlsPrint.myStruct
{
    /// <summary>
    /// 单元格对齐方式
    /// </summary>
    public struct CellAlignment
    {
        /// <summary>
        /// 对齐方式
        /// </summary>
        public bool yn;

        /// <summary>
        /// 对齐方式
        /// </summary>
        public StringFormat StrFormat;

        /// <summary>
        /// 是否折行
        /// </summary>
        public bool NoWrap;
        /// <summary>
        /// 是否缩小适应单元格
        /// </summary>
        public bool ShrinkToFit;
    }
}
