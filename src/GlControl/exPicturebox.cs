/*
 * PictureBox that does its own double-buffered painting and passes key-down and key-up events to
 * its exKeyDown and exKeyUp delegates before the base handling runs.
 */
using System.Windows.Forms;
namespace GlControl
{
    public class exPicturebox : PictureBox
    {
        public exPicturebox()
        {
            //  必须禁止背景擦除 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            //  设置为双缓冲 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }       

        public delegate void KeyDeleGate(KeyEventArgs e);
        public event KeyDeleGate exKeyUp;
        public event KeyDeleGate exKeyDown;

        /// <summary>
        /// Subscribers run first, then base.OnKeyDown raises the usual KeyDown event with the same
        /// arguments.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (exKeyDown != null)
            {
                exKeyDown(e);
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {

            if (exKeyUp != null)
            {
                exKeyUp(e);
            }

            base.OnKeyUp(e);
        }
    }

}
