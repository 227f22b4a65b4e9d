/*
 * Cell holds one cell's text, formula, layout rectangle and merge data, plus a StyleId and a
 * MyCellStyle that bundles font, alignment, border and background settings.
 */
using System.Drawing;
using xlsPrint.myStruct;
using xlsPrint.myEnum;

namespace xlsPrint.myClass
{
    public class Cell
    {
        public CellDataType DataType;//单元格文字类型
        public MyCellStyle Style;
        public string Text="", StyleId="",Comment="",Formula="";
        public System.Drawing.RectangleF cellRect;
        public MergeClass Merge = new MergeClass();
        /// <summary>
        /// The copy is shallow, so the clone and the original share one Style object and a change
        /// to its settings shows in both.
        /// </summary>
        public Cell Clone() { return (Cell)this.MemberwiseClone(); }            
    }
    public class MyCellStyle
    {

        public string Id, ParentId, NumberFormat;
        public CellFontStruct CellFont;
        public CellAlignment Alignment;
        public BordersStruct Borders;
        public Color BackColor = Color.Empty;
        public int DrawStyle;
        /// <summary> A shallow copy: the struct members are copied, the StringFormat is shared. </summary>
        public MyCellStyle Clone() { return (MyCellStyle)this.MemberwiseClone(); }
    }

}
