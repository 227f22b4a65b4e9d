/*
 * One line segment from (x1, y1) to (x2, y2), with its color, width, dash style and an Init flag.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace xlsPrint.myStruct
{
    public struct LineStruct
    {
        public float x1, x2, y1, y2;
        public Color LineColor;
        public int width;
        public DashStyle style;
        public bool Init;
    }
    
}
