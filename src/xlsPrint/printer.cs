/*
 * Static print state shared by callers: one PrintDocument, with copies of its page bounds and
 * margins; pd must be assigned before either method is called.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace xlsPrint
{
    class Printer
    {
        public static PrintDocument pd;
        public static Rectangle Bounds;
        public static Margins Margins;

        public static myStruct.PrintSetData PrintSet;
        public static int GridPadding = 2;

        public static void SetPaper(PaperKind pk)
        {
            // Every size of the matching kind is assigned, so the last match wins; if none match,
            // the paper is unchanged.
            foreach (PaperSize p in pd.PrinterSettings.PaperSizes)
            {
                if (p.Kind == pk)
                {
                    pd.DefaultPageSettings.PaperSize = p;
                }
            }
        }
        public static void CopyPdData()
        {
            Printer.Bounds = Printer.pd.DefaultPageSettings.Bounds;
            // Margins is cloned so that later changes to Printer.Margins leave pd's defaults
            // alone.
            Printer .Margins= (System.Drawing.Printing.Margins)Printer.pd.DefaultPageSettings.Margins.Clone();
        }
    }
}
