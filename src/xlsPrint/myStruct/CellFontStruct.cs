using System.Drawing;

namespace xlsPrint.myStruct
{
    public struct CellFontStruct
    {
        /// <summary>
        /// A struct default leaves yn false, FontSize 0 and FontName null, so check yn before
        /// building a Font.
        /// </summary>
        public bool yn;
        /// <summary>
        /// 单元格字体
        /// </summary>        
        public string FontName;
        /// <summary>
        /// 单元格字号
        /// </summary>
        public int FontSize;
        /// <summary>
        /// 单元格字体颜色
        /// </summary>
        public Color ForeColor;
        /// <summary>
        /// 是否粗体
        /// </summary>
        public FontStyle Style;
    }
}
