/*
 * ComboBox that takes the Tab key for itself and raises exPressTab instead of letting Tab move
 * focus.
 */
using System;
using System.Windows.Forms;

namespace GlControl
{
    public class exCombox : ComboBox
    {
        public  event Action exPressTab;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                if (exPressTab!=null)
                {
                    exPressTab();
                }
               // Returning true marks Tab as handled even with no subscriber, so the base handling
               // is skipped.
               return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);

        }

    }
}
