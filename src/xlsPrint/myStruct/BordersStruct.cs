/*
 * Border settings for a cell's four sides and two diagonals, where each Border carries its own yn
 * flag, dash style, width and color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace xlsPrint.myStruct
{
    public struct BordersStruct
    {
        public bool yn;
        public Border Top, Bottom, Left, Right, DiagonalLeft, DiagonalRight;
    }
    public struct Border
    {
        public bool yn;
        public DashStyle Style;
        public int Width;
        public Color BorderColor;
    }
    
}
