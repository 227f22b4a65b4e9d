/*
 * Panel set to do all its own painting within WM_PAINT through an optimized double buffer.
 */
using System.Windows.Forms;

namespace GlControl
{
    public class myPanel : Panel
    {
        public myPanel()
        {
            //  必须禁止背景擦除 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            //  设置为双缓冲 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

        }
    }
}
