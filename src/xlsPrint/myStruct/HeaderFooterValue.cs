using System.Drawing;

namespace xlsPrint.myStruct
{
    /// <summary>
    /// 页眉页脚显示数据结构
    /// </summary>
    public struct HeaderFooterValue
    {        
        /// <summary>
        /// 字体
        /// </summary>
        public Font StrFont;
        /// <summary>
        /// 内容
        /// </summary>
        public string value;
        /// <summary>
        /// 风格  yn? normal:bold
        /// </summary>
        public FontStyle style;
    }
}
