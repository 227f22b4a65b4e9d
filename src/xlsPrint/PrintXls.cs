/*
 * Turns a template sheet into printed pages: field placeholders are found once when the object is
 * built, and for each copy the template is cloned, filled from a DataView or DataGridView, then
 * painted cell by cell with GDI+. The report type in Printer.PrintSet.ReportSet picks the fill
 * mode: one record per copy, one master record with every child-table row, or many records split
 * across copies. SetPages must run before printing, because it sets CopyCount, PageRowCount and
 * the split counts that StartPrint and FillData read. Print hooks the printer's PrintPage event,
 * and each physical page can hold several copies tiled by StartPrint. FormControlInit and
 * DrawFormControl reuse the drawing path for an unfilled on-screen view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text.RegularExpressions;

using xlsPrint.myClass;
using xlsPrint.myConst;
using xlsPrint.myEnum;
using xlsPrint.myStruct;
namespace xlsPrint
{
    /// <summary>
    /// FieldNames, ReplaceTextDict, SumFieldValues, DataLb and the data source must be assigned
    /// before drawing, since the fill methods read them without null checks.
    /// </summary>
    public class PrintXls
    {
        //##############################################################################
        public PrintXls(SheetClass theSheet)
        {
            // The original sheet is only read after this point. Every drawn copy works on a clone,
            // so fills and row insertions never reach the template.
            originalSheet = theSheet;

            // Both scans read the report settings in Printer.PrintSet at construction time, so the
            // report type and data row must be set before the object is created. Changing them
            // later does not rescan the template.
            GetCellFields();          
            SetCellTextFields();
        }


        /// <summary>
        /// The finalizer only sets the data sources, dictionaries and both sheets to null. It
        /// disposes nothing.
        /// </summary>
        ~PrintXls()
        {
            Dview = null;
            Grid = null;
            ChildTbls = null;
            FieldNames = null;
            ReplaceTextDict = null;
            SumFieldValues = null;
            originalSheet = null;
            currentSheet = null;
            ChildFieldNames = null;
        }

        /// <summary>
        /// 打印前事件
        /// </summary>
		public event BeforePrintPageEvent BeforePrintPage;
		/// <summary>
		/// Receives this instance and the 1-based copy number about to be filled. In split mode
		/// that is a copy index, not the physical sheet number.
		/// </summary>
		public delegate void BeforePrintPageEvent(object sender, int page);

        /// <summary>
        /// When set, Dview wins over Grid in RecordCount and SetPages. The fill methods instead
        /// choose the source by DataLb.
        /// </summary>
        public DataView Dview
        {
            get;
            set; 
        }

        public DataGridView Grid
        {
            get;
            set;
        }

        /// <summary>
        /// Table makes the fill methods read Dview. Any other value makes them read Grid.
        /// </summary>
        public MyDataSourceLb DataLb;

        /// <summary>
        /// Only the first table is read, and only in SingleMulti mode, where it supplies the rows
        /// inserted at the data row.
        /// </summary>
        public List<DataTable> ChildTbls
        {
            get;
            set; 
        }

        /// <summary>
        /// Maps each lowercased column name of the first child table to its real name.
        /// GetChildFields builds it only while it is null.
        /// </summary>
        public Dictionary<string, string> ChildFieldNames;

        private SheetClass originalSheet;

        private SheetClass currentSheet;

        /// <summary>
        /// Keys are lowercased placeholder names without brackets. Values are column names looked
        /// up in Dview rows or Grid cells.
        /// </summary>
        public Dictionary<string, string> FieldNames
        {
            get;
            set; 
        }

        /// <summary>
        /// Each key is searched for in the recorded other-text cells and replaced by its value.
        /// FillData writes the page and page-count entries into it, so it must exist before
        /// drawing.
        /// </summary>
        public Dictionary<string, string> ReplaceTextDict
        {
            get;
            set;
        }

        /// <summary>
        /// Each key is wrapped in square brackets and replaced in the sum row, and only on the last
        /// copy.
        /// </summary>
        public Dictionary<string, string> SumFieldValues
        {
            get;
            set;
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount
        {
            // Dview takes priority. With neither source set the count is 0.
            get
            {
                if (Dview != null)
                {
                    return Dview.Count;
                }
                else if (Grid != null)
                {
                    return Grid.RowCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrentPage = 1;

        /// <summary>
        /// 页数
        /// </summary>
        public int PageCount = 1;

        /// <summary>
        /// FillData shows this value as the total page count and compares against it to find the
        /// last copy, so numbering follows copies, not physical sheets.
        /// </summary>
        private int CopyCount = 1; //份数，即分割成多份前的页数

        /// <summary>
        /// Data rows per copy in OneTableMultiRecord mode, set by CalcPages. It stays 1 until
        /// SetPages has run in that mode.
        /// </summary>
        public int PageRowCount
        {
            get
            {
                return  _PageRowCount;
            }
        }private int _PageRowCount = 1;

        /// <summary>
        /// The per-copy working clone. It is null until StartDraw or FormControlInit has run.
        /// </summary>
        public SheetClass sheet
        {
            get { return currentSheet; }
        }

        public SheetClass oSheet
        {
            get { return originalSheet; }
        }

        /// <summary>
        /// 设置页数
        /// </summary>
        public void SetPages()
        {
            // One copy per record in both single modes. With any other report type PageCount keeps
            // its previous value, 1 at first.
            if (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleRecord
                || Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleMulti)
            {
                if (Dview != null)
                {
                    PageCount = Dview.Count; 
                }
                else if (Grid != null)
                {
                    PageCount = Grid.RowCount; 
                }
            }
            else if (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.OneTableMultiRecord)
            {
                // Records are spread over as many copies as CalcPages needs at PageRowCount rows
                // each.
                if (Dview != null)
                {
                    PageCount = CalcPages(Dview.Count);
                }
                else if (Grid != null)
                {
                    PageCount = CalcPages(Grid.RowCount);
                }
            }

            // With zero records PageCount stays 0 and no split is computed. Otherwise the result
            // is forced to at least 1. CopyCount keeps the number of copies before the division.
            CopyCount = PageCount;
            if (PageCount > 0)
            {
                PageSplit();
                // Copies per physical sheet. For example, SplitH 2 and SplitV 0 give 3 slots, so 7
                // copies need ceil(7/3) = 3 sheets.
                int Count=(SplitHPageCount + 1) * (SplitVPageCount + 1);
                PageCount = (int)Math.Ceiling((double)PageCount / Count);
                PageCount = PageCount > 0 ? PageCount : 1;
            }
        }

        /// <summary>
        /// 计算分页
        /// </summary>
        /// <param name="RowCount">记录数</param>
        /// <returns></returns>
        private int CalcPages(int RowCount)
        {
            // Template heights are scaled by PrintSizeBl so they can be compared with the
            // printable height taken at scale 1.
            int GridHeight = Convert.ToInt32(oSheet.GridHeight * Printer.PrintSet.PrintSizeBl);
            int DataRowHeight = Convert.ToInt32(
                                oSheet.RowHeights(Printer.PrintSet.ReportSet.DataRow) * Printer.PrintSet.PrintSizeBl);

            // The printable area inside the margins at template scale.
            Rectangle PageClip = GetClip(1.0f);
            int PageCountX = 0;

            // A sum row counts only if its index lies inside the template.
            if (Printer.PrintSet.ReportSet.AllSumRow > 0
                && Printer.PrintSet.ReportSet.AllSumRow <= originalSheet.RowsCount)
            {
                //有合计行时计算
                int SumRowHeight = Convert.ToInt32(
                                   originalSheet.RowHeights(Printer.PrintSet.ReportSet.AllSumRow)
                                   * Printer.PrintSet.PrintSizeBl);

                // The template height already includes the sum row. That row is hidden on every
                // copy but the last, so its height is given back as free space.
                int FreeHeight = PageClip.Height - GridHeight + SumRowHeight;
                // The +1 counts the template's own data row, which GridHeight already includes.
                // For example, page 1000, grid 400, sum row 30 and data row 20 give free 630, so
                // floor(31.5) + 1 = 32 rows.
                _PageRowCount = (int)Math.Floor((double)FreeHeight / DataRowHeight) + 1;
                PageCountX = (int)Math.Ceiling((double)RowCount / PageRowCount);

                // Rows left for the last copy, where the sum row is visible. With 64 records and
                // 32 rows, PageCountX is 2 and lastRows is 32.
                int lastRows = RowCount - (PageCountX - 1) * PageRowCount;
                int h = (lastRows - 1) * DataRowHeight;
                // Continuing the example, 400 + 31×20 = 1020 exceeds 1000, so one more copy is
                // added. FillDataMultiRecordCell gives it no records, and only the sum row shows
                // there.
                if ((GridHeight + h) > PageClip.Height)
                {
                    PageCountX++;
                }
            }
            else
            {
                // Without a sum row the whole space below the template is used for extra data
                // rows.
                int FreeHeight = PageClip.Height - GridHeight;
                _PageRowCount = (int)Math.Floor((double)FreeHeight / DataRowHeight) + 1;
                PageCountX = (int)Math.Ceiling((double)RowCount / _PageRowCount);
            }

            return PageCountX;
        }

        /// <summary>
        /// Extra copies placed side by side on one sheet. 0 means a single column.
        /// </summary>
        public int SplitHPageCount { get; set; }

        /// <summary>
        /// Extra copies stacked downward on one sheet. 0 means a single row of copies.
        /// </summary>
        public int SplitVPageCount { get; set; }

        /// <summary>
        /// 页面分割
        /// </summary>
        private void PageSplit()
        {
            // The space one copy takes: template size plus Printer.GridPadding, scaled like
            // CalcPages.
            int SpaceWidth = Convert.ToInt32((oSheet.GridWidth + Printer.GridPadding) * Printer.PrintSet.PrintSizeBl);
            int SpaceHeight = Convert.ToInt32((oSheet.GridHeight + Printer.GridPadding) * Printer.PrintSet.PrintSizeBl);

            Rectangle PageClip = GetClip(1.0f);

            // The configured gaps are in millimetres and are converted by mmToPiexls before
            // scaling.
            int hSplitSpacing = Convert.ToInt32(UserFunction.mmToPiexls(Printer.PrintSet.PageSplit.hSplitSpacing)
                                * Printer.PrintSet.PrintSizeBl);
            int vSplitSpacing = Convert.ToInt32(UserFunction.mmToPiexls(Printer.PrintSet.PageSplit.vSplitSpacing)
                                * Printer.PrintSet.PrintSizeBl);

            // SplitAuto tries both directions. A direction not computed counts no extra copies.
            SplitHPageCount = 0;
            SplitVPageCount = 0;
            switch (Printer.PrintSet.PageSplit.PageSplit)
            {
                case PageSplitType.SplitAuto:
                    SplitHorizontal(PageClip, SpaceHeight, hSplitSpacing, vSplitSpacing, SpaceWidth);
                    SplitVertical(PageClip, SpaceHeight, vSplitSpacing, SpaceWidth);
                    break;
                case PageSplitType.SplitHorizontal:
                    SplitHorizontal(PageClip, SpaceHeight, hSplitSpacing, vSplitSpacing, SpaceWidth);
                    break;
                case PageSplitType.SplitVertical:
                    SplitVertical(PageClip, SpaceHeight, vSplitSpacing, SpaceWidth);
                    break;
                case PageSplitType.SplitNone:
                    break;
            }
        }

        /// <summary>
        /// temp starts at the right edge of the first copy plus one gap and grows by one copy and
        /// gap per extra copy. For example, width 300, gap 20 and page 1000 give 620 &lt; 1000,
        /// then 940 &lt; 1000, then 1260, so 2 extra copies: 3 across.
        /// </summary>
        private void SplitHorizontal(Rectangle PageClip, int GridHeight, int hSpace, int vSpace, int GridWidth)
        {
            int sCount = 0;
            int sSpace = GridWidth + hSpace;
            int temp = sSpace;
            // The comparison is strict, so a copy that would end exactly at the page edge is not
            // counted.
            while (temp + GridWidth < PageClip.Width)
            {
                temp += sSpace;
                sCount++;
            }

            SplitHPageCount = sCount;
        }

        private void SplitVertical(Rectangle PageClip, int GridHeight, int vSpace, int GridWidth)
        {
            int sCount = 0;
            //竖向分页最适合表格分页
            //单记录分页表格放在底部
            if (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleRecord)
            {
                int sSpace = GridHeight + vSpace;
                int temp = sSpace;
                // Same counting as SplitHorizontal, using heights and the vertical gap.
                while (temp + GridHeight < PageClip.Height)
                {
                    temp += sSpace;
                    sCount++;
                }
            }
            SplitVPageCount = sCount;
        }

        /// <summary>
        /// 设置打印机
        /// </summary>
        private void SetPrinter()
        {
            
        }

        //联合数据源，填充单元格，并准备打印
        public void StartDraw(Graphics ghs, int page)
        {
            // Handlers may swap data for this page, so child field names are built after the
            // event, with or without a handler. They are built only while ChildFieldNames is null.
            if (BeforePrintPage != null)
            {
                BeforePrintPage(this, page);
            }
            // This requires ChildTbls to hold at least one table in SingleMulti mode, since its
            // first table's columns are read.
            GetChildFields();

            // A fresh clone per copy keeps the rows inserted, row heights zeroed and text replaced
            // for one copy from carrying into the next.
            currentSheet = originalSheet.Clone();
            // Filling can insert rows and zero row heights, so it must come before SetRowTop
            // computes row positions.
            FillData(page);

            //给行坐标赋值
            currentSheet.SetRowTop();

            // Rows and columns are 1-based. Cells covered by a merge are skipped because the main
            // cell's rectangle already spans them.
            for(int i=1;i<=sheet.RowsCount;i++)
            {
                for (int j = 1; j <= sheet.ColsCount; j++)
                {
                    Cell c = sheet.Cells(i, j);

                    if (c.Merge.Merge == MergeType.MergeYes_other)
                    {
                        continue;
                    }
                    //所属Box
                    c.cellRect = GetCellRect(c, i, j);
                    // Cells 5 units or smaller are not painted, which drops rows whose height was
                    // set to 0. Their cellRect is still stored, and TableLines reads it.
                    if (c.cellRect.Width <= 5 || c.cellRect.Height <= 5)
                    {
                        continue;
                    }
                    //背景色
                    FillCell(c, ghs);
                    //文字
                    DrawString(c, ghs);
                }
            }
            //边框
            DrawBorders(ghs);
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="g">Graphics对象</param>
        /// <param name="sizeBl">模板Dpi与打印机Dpi比例</param>
        /// <param name="thePage">页数</param>
        public void StartPrint(Graphics g, float sizeBl, int thePage)
        {
            // The printable area at device scale sizeBl. Copies are translated to its corner.
            Rectangle PageClip = GetClip(sizeBl);

            if (Printer.PrintSet.PageSplit.PageSplit == PageSplitType.SplitNone)
            {
                // A single copy: origin moved to the margin corner and scaled by device ratio
                // times print scale, so StartDraw can draw in template units.
                g.ResetTransform();
                g.SetClip(PageClip);
                g.TranslateTransform(PageClip.X, PageClip.Y);
                g.ScaleTransform(sizeBl * Printer.PrintSet.PrintSizeBl, sizeBl * Printer.PrintSet.PrintSizeBl);
                StartDraw(g, thePage);
            }
            else
            {
                // Sizes here also include sizeBl because they place clips in device coordinates,
                // unlike PageSplit, which counts at scale 1.
                int SpaceWidth = Convert.ToInt32((oSheet.GridWidth + Printer.GridPadding)
                                 * Printer.PrintSet.PrintSizeBl * sizeBl);
                int SpaceHeight = Convert.ToInt32((oSheet.GridHeight + Printer.GridPadding)
                                  * Printer.PrintSet.PrintSizeBl * sizeBl);

                int hSplitSpacing = Convert.ToInt32(UserFunction.mmToPiexls(Printer.PrintSet.PageSplit.hSplitSpacing)
                                    * Printer.PrintSet.PrintSizeBl * sizeBl);
                int vSplitSpacing = Convert.ToInt32(UserFunction.mmToPiexls(Printer.PrintSet.PageSplit.vSplitSpacing)
                                    * Printer.PrintSet.PrintSizeBl * sizeBl);

                int vPrintSpace = SpaceHeight + vSplitSpacing;
                int hPrintSpace = SpaceWidth + hSplitSpacing;

                int sy = 0;
                // Number of the first copy on this sheet. For example, sheet 2 with 3 slots starts
                // at (2-1)×3 + 1 = 4, so copies 4, 5 and 6 go to rows of slots from top to bottom,
                // left to right in each row.
                int page = (thePage - 1) * (SplitHPageCount + 1) * (SplitVPageCount + 1) + 1;

                for (int v = 1; v <= SplitVPageCount + 1; v++)
                {
                    int sx = 0;
                    for (int h = 1; h <= SplitHPageCount + 1; h++)
                    {
                        // Slots past the copy count stay blank. The x offset only advances when
                        // a copy is drawn.
                        if (page <= CopyCount)
                        {
                            //主页脚紧随表格底部
                            int VclipHeigth = (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleRecord
                                              ? SpaceHeight : PageClip.Height);

                            Rectangle Clip = new Rectangle(
                                                 PageClip.X + sx,
                                                 PageClip.Y + sy,
                                                 SpaceWidth,
                                                 VclipHeigth);

                            // Clip and transform are reset for each slot. Otherwise the previous
                            // slot's translation and scale would compound.
                            g.ResetClip();
                            g.ResetTransform();
                            g.SetClip(Clip);
                            g.TranslateTransform(Clip.X, Clip.Y);
                            g.ScaleTransform(sizeBl * Printer.PrintSet.PrintSizeBl, sizeBl * Printer.PrintSet.PrintSizeBl);
                            StartDraw(g, page);
                            sx += hPrintSpace;
                            page++;
                        }
                    }
                    // The y offset advances once per row of slots, even when that row drew
                    // nothing.
                    sy += vPrintSpace;
                }
            }
        }
        
        /// <summary>
        /// 打印模板中留白区域
        /// </summary>
        /// <param name="ViewSizeBl">缩放比</param>
        /// <returns></returns>
        public Rectangle GetClip(float ViewSizeBl)
        {
            // Margins and bounds are scaled and rounded separately. For example, bounds 850 wide
            // with 100 on each side at scale 1 give X 100 and width 650.
            Margins margins = Printer.Margins; //获取边距

            int LeftX = (int)Math.Round(margins.Left * ViewSizeBl, 0);
            int TopX = (int)Math.Round(margins.Top * ViewSizeBl, 0);
            int RightX = (int)Math.Round(margins.Right * ViewSizeBl, 0);
            int BottomX = (int)Math.Round(margins.Bottom * ViewSizeBl, 0);

            int Width = (int)Math.Round(Printer.Bounds.Width * ViewSizeBl, 0) - RightX - LeftX;
            int Height = (int)Math.Round(Printer.Bounds.Height * ViewSizeBl, 0) - BottomX - TopX;

            return new Rectangle(LeftX, TopX, Width, Height);
        }

        /// <summary>
        /// The physical sheet range being printed. StartPage advances as each sheet is printed.
        /// </summary>
        int StartPage;
        int EndPage;
        bool AllPagesYn;
        
        /// <summary>
        /// 打印函数
        /// </summary>
        /// <param name="DocumentName"></param>
        /// <param name="allPage"></param>
        /// <param name="start_page"></param>
        /// <param name="end_page"></param>
        public void Print(string DocumentName, bool allPage, int start_page, int end_page)
        {
            StartPage = start_page;
            EndPage = end_page;
            AllPagesYn = allPage;

            // All pages overrides the given range with 1 to PageCount, so SetPages must have run
            // first.
            if (AllPagesYn)
            {
                StartPage = 1;
                EndPage = this.PageCount;
            }

            // The document name is set to the number of sheets in the range, as text.
            Printer.pd.DocumentName = Convert.ToString(EndPage - StartPage + 1);

            // Removing before adding keeps exactly one handler attached when Print is called
            // repeatedly on the same instance.
            Printer.pd.PrintPage -= new PrintPageEventHandler(pd_PrintPage);
            Printer.pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            Printer.pd.Print();
        }

        /// <summary>
        /// Each event prints the current StartPage sheet, then requests another page until EndPage
        /// has been printed.
        /// </summary>
        void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            StartPrint(e.Graphics, 1.0f, StartPage);

            if (StartPage < EndPage)
            {
                StartPage++;
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// 窗口表单初始化
        /// </summary>
        public void FormControlInit()
        {
            // The clone is taken without filling, so DrawFormControl shows the template itself. It
            // must be called before DrawFormControl, which draws from sheet.
            currentSheet = originalSheet.Clone();
        }

        /// <summary>
        /// 绘制表单
        /// </summary>
        /// <param name="ghs"></param>
        public void DrawFormControl(Graphics ghs)
        {
            // Same cell walk as StartDraw, but on an unfilled clone and with overflow-aware text
            // drawing.
            for (int i = 1; i <= sheet.RowsCount; i++)
            {
                for (int j = 1; j <= sheet.ColsCount; j++)
                {
                    Cell c = sheet.Cells(i, j);

                    if (c.Merge.Merge == MergeType.MergeYes_other)
                    {
                        continue;
                    }
                    //所属Box
                    c.cellRect = GetCellRect(c, i, j);
                    if (c.cellRect.Width <= 5 || c.cellRect.Height <= 5)
                    {
                        continue;
                    }

                    // A cell whose whole text is wrapped in square brackets is shown blank. Only
                    // the clone is changed.
                    if (c.Text.StartsWith("[") && c.Text.EndsWith("]"))
                    {
                        c.Text = "";
                    }

                    //背景色
                    FillCell(c, ghs);
                    //文字
                    DrawStringX(c, i, j, ghs);
                }
            }
            //边框
            DrawBorders(ghs);
        }

        /// <summary>
        /// 网格线
        /// </summary>
        /// <param name="ghs"></param>
        public void DrawAllLines(Graphics ghs)
        {
            // Thin dotted guide lines at every row top and column left, plus closing bottom and
            // right edges.
            Pen p = new Pen(Color.DimGray, 0.05f);
            p.DashStyle = DashStyle.Dot;

            float px = sheet.GridWidth;
            //行线
            float py = 0;
            for (int r = 1; r <= sheet.RowsCount; r++)
            {
                //单元格所属左上角顶点Y坐标
                py = sheet.CellTop(r);
                ghs.DrawLine(p, new PointF(0, py), new PointF(px, py));
            }
            // The closing edge is drawn only when the sheet has at least one row, and likewise for
            // columns below.
            if (sheet.RowsCount > 0)
            {
                py = sheet.GridHeight;
                ghs.DrawLine(p, new PointF(0, py), new PointF(px, py));
            }

            //列线
            py = sheet.GridHeight;
            for (int i = 1; i <= sheet.ColsCount; i++)
            {
                px = sheet.CellLeft(i);
                ghs.DrawLine(p, new PointF(px, 0), new PointF(px, py));
            }
            if (sheet.ColsCount > 0)
            {
                px = sheet.GridWidth;
                ghs.DrawLine(p, new PointF(px, 0), new PointF(px, py));
            }
            p.Dispose();
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="theCell"></param>
        /// <param name="MainGhs"></param>
        private void DrawString(Cell theCell, Graphics MainGhs)
        {
            // Nothing is drawn for empty text, so no font or brush is created.
            if (theCell.Text == "")
            {
                return;
            }
            // With zeros hidden, only the exact texts "0" and "0.00" are suppressed. Other zero
            // formats such as "0.0" still print.
            if (Printer.PrintSet.DisplayZero==false) 
            {
                if (theCell.Text == "0" || theCell.Text == "0.00")
                {
                    return;
                }
            }

            RectangleF rectf = theCell.cellRect;

            // A font and brush are built per cell and disposed after the one call.
            Font MyFont = new Font(theCell.Style.CellFont.FontName,
                                   theCell.Style.CellFont.FontSize,
                                   theCell.Style.CellFont.Style);

            SolidBrush strBrush = new SolidBrush(theCell.Style.CellFont.ForeColor);
            MainGhs.DrawString(theCell.Text, MyFont, strBrush, rectf, theCell.Style.Alignment.StrFormat);

            MyFont.Dispose();
            strBrush.Dispose();
        }

        /// <summary>
        /// The on-screen variant lets a long single-line string run into empty cells to its right,
        /// as a spreadsheet does.
        /// </summary>
        private void DrawStringX(Cell theCell,int row,int col, Graphics MainGhs)
        {
            if (theCell.Text == "")
            {
                return;
            }
            if (Printer.PrintSet.DisplayZero==false)
            {
                if (theCell.Text == "0" || theCell.Text == "0.00")
                {
                    return;
                }
            }

            RectangleF rectf = theCell.cellRect;

            Font MyFont = new Font(theCell.Style.CellFont.FontName,
                                   theCell.Style.CellFont.FontSize,
                                   theCell.Style.CellFont.Style);

            SolidBrush strBrush = new SolidBrush(theCell.Style.CellFont.ForeColor);

            //文字超出单元格
            float nw = rectf.Width;

            // Widening applies only to unmerged text cells set to no-wrap and not shrink-to-fit.
            if (theCell.Style.Alignment.NoWrap
                && !theCell.Style.Alignment.ShrinkToFit
                && theCell.DataType == CellDataType.CellString
                && theCell.Merge.Merge == MergeType.MergeNo)
            {
                SizeF sizef = MainGhs.MeasureString(theCell.Text, MyFont);
                if (sizef.Width > rectf.Width)
                {
                    // Centered text keeps its own cell width. Near and Far text both grow to the
                    // right.
                    if (theCell.Style.Alignment.StrFormat.Alignment != StringAlignment.Center)
                    {
                        // The walk stops at the first neighbour with text or a merge, or once
                        // enough width is gathered. For example, text 150 wide in a 60 cell with
                        // empty 50-wide neighbours stops at 160.
                        for (int j = col + 1; j <= sheet.ColsCount; j++)
                        {
                            Cell ce = sheet.Cells(row, j);
                            if (ce.Text != "" || ce.Merge.Merge != MergeType.MergeNo)
                            {
                                break;
                            }

                            nw += sheet.ColWidths(j);
                            if (nw >= sizef.Width)
                            {
                                break;
                            }
                        }
                    }
                    rectf.Width = nw;
                }
            }

            MainGhs.DrawString(theCell.Text, MyFont, strBrush, rectf, theCell.Style.Alignment.StrFormat);

            MyFont.Dispose();
            strBrush.Dispose();
        }

        /// <summary>
        /// In this method Alignment sets the y position and LineAlignment sets the x position. A
        /// measurement taken in the first switch is reused in the second, tracked by measured.
        /// </summary>
        private PointF GetStringPoint(Cell theCell,Graphics MainGhs, Font ft)
        {
            // The default position is 1 unit inside the cell's top-left corner. It is kept when
            // the text does not fit.
            SizeF sz=new SizeF();
            float x = theCell.cellRect.X + 1;
            float y=theCell.cellRect.Y+1;
            bool measured = false;

            switch (theCell.Style.Alignment.StrFormat.Alignment)
            {
                case StringAlignment.Center:
                    sz = MainGhs.MeasureString(theCell.Text, ft);
                    measured = true;
                    // Centering happens only when the text is shorter than the cell. For example,
                    // height 30 and text 12 give Y + 9.
                    if (theCell.cellRect.Height > sz.Height)
                    {
                        y = theCell.cellRect.Y + (theCell.cellRect.Height - sz.Height) / 2;
                    }

                    break;
                case StringAlignment.Near:
                    y =  theCell.cellRect.Y+1;
                    break;
                case StringAlignment.Far:
                    sz = MainGhs.MeasureString(theCell.Text, ft);
                    float y1= theCell.cellRect.Height-sz.Height;
                    // Bottom placement needs more than 2 units of slack and leaves a 1-unit gap.
                    // For example, height 30 and text 12 give Y + 17.
                    if (y1 > 2)
                    {
                        y =theCell.cellRect.Y + y1-1;
                    }
                    break;
            }

            switch (theCell.Style.Alignment.StrFormat.LineAlignment)
            {
                case StringAlignment.Center:
                    if (!measured)
                    {
                        sz = MainGhs.MeasureString(theCell.Text, ft);
                    }
                    // Centering horizontally only when the text is narrower than the cell,
                    // otherwise x stays at the left inset.
                    if (theCell.cellRect.Width > sz.Width)
                    {
                        x = theCell.cellRect.X + (theCell.cellRect.Width - sz.Width) / 2;
                    }
                    break;
                case StringAlignment.Near:
                    x = theCell.cellRect.X + 1;
                    break;
                case StringAlignment.Far:
                    if (!measured)
                    {
                        sz = MainGhs.MeasureString(theCell.Text, ft);
                    }
                    float x1 = theCell.cellRect.Width - sz.Width;
                    // Right placement uses the same 2-unit slack and 1-unit gap rule as the bottom
                    // placement above.
                    if (x1 > 2)
                    {
                        x = theCell.cellRect.X + x1 - 1;
                    }
                    break;
            }

            return new PointF(x, y);
        }

        /// <summary>
        /// 填充单元格
        /// </summary>
        private void FillCell(Cell theCell, Graphics MainGhs)
        {
            // ToArgb of -1 is opaque white, so white backgrounds are not painted.
            if (theCell.Style.BackColor.ToArgb() != -1)
            {
                SolidBrush b = new SolidBrush(theCell.Style.BackColor);
                MainGhs.FillRectangle(b, theCell.cellRect);
                b.Dispose();
            }
        }

        /// <summary>
        /// 获取单元格大小
        /// </summary>
        /// <param name="theCell"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public RectangleF GetCellRect(Cell theCell, int row, int col)
        {
            // Positions come from the sheet's column lefts and row tops, which StartDraw sets
            // through SetRowTop.
            float X = sheet.CellLeft(col);
            float Y = sheet.CellTop(row);
            float Width = sheet.ColWidths(col);
            float Height = sheet.RowHeights(row);

            MergeClass MyMerge = theCell.Merge;
            // A merge's main cell spans MergeDown extra rows and MergeAcross extra columns. For
            // example, 1 and 2 sum two row heights and three column widths, and rows hidden at
            // height 0 add nothing.
            if (MyMerge.Merge == MergeType.MergeYes_Main)
            {
                Height = 0;
                for (int r = row; r <= row + MyMerge.MergeDown; r++)
                {
                    Height += sheet.RowHeights(r);
                }

                Width = 0;
                for (int c = col; c <= col + MyMerge.MergeAcross; c++)
                {
                    Width += sheet.ColWidths(c);
                }
            }

            return new RectangleF(X, Y, Width, Height);
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="MainGhs"></param>
        private void DrawBorders(Graphics MainGhs)
        {
            // Border segments are gathered from the cell rectangles set during the cell walk, so
            // this must run after that walk.
            Dictionary<string, LineStruct> lns = new TableLines(currentSheet).GetLines();

            foreach (LineStruct Line in lns.Values)
            {
                // Each segment gets its own pen with its stored colour, width and dash style.
                Pen p = new Pen(Line.LineColor);
                p.Width = Line.width;
                p.DashStyle = Line.style;
                MainGhs.DrawLine(p, Line.x1, Line.y1, Line.x2, Line.y2);
                p.Dispose();
            }
        }

        public void GetChildFields()
        {
            // Built once: later calls do nothing even if ChildTbls changes, unless ChildFieldNames
            // is set back to null.
            if (ChildFieldNames == null && Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleMulti)
            {
                ChildFieldNames = new Dictionary<string, string>();
                foreach (DataColumn dc in ChildTbls[0].Columns)
                {
                    ChildFieldNames.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
            }
        }

        /// <summary>
        /// Template position, 1-based, of a cell and the field placeholder tokens matched in its
        /// text.
        /// </summary>
        struct CellDataField
        {
            public int row;
            public int col;
            public string[] Fields;

            public CellDataField(int theRow, int theCol, string[] fds)
            {
                row = theRow;
                col = theCol;
                Fields = fds;
            }
        }

        /// <summary>
        /// Template position of a cell and the tokens matched by the other-text pattern.
        /// ReplaceOtherText uses these positions.
        /// </summary>
        struct CellDataOtherFds
        {
            public int row;
            public int col;
            public string[] Fields;

            public CellDataOtherFds(int theRow, int theCol, string[] fds)
            {
                row = theRow;
                col = theCol;
                Fields = fds;
            }
        }

        /// <summary>
        /// Filled by GetCellFields at construction. The row and column numbers refer to the
        /// unmodified template.
        /// </summary>
        List<CellDataField> GridDataFields;
        List<CellDataOtherFds> GridOtherFields;

        /// <summary>
        /// 取得模板里数据字段
        /// </summary>
        private void GetCellFields()
        {
            // Two patterns: PatternField for data fields and PatternFieldB for other replaceable
            // text.
            Regex expField = new Regex(ConstReport.PatternField);
            Regex expOther = new Regex(ConstReport.PatternFieldB);

            GridDataFields = new List<CellDataField>();
            GridOtherFields = new List<CellDataOtherFds>();

            for (int r = 1; r <= originalSheet.RowsCount; r++)
            {
                for (int c = 1; c <= originalSheet.ColsCount; c++)
                {
                    Cell theCell = originalSheet.Cells(r, c);

                    string[] fds;
                    bool scanDataFields = true;
                    if (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.OneTableMultiRecord
                        && Printer.PrintSet.ReportSet.DataRow != c)
                    {
                        //一对多打印时，如果不是数据列则标记不符合要求
                        scanDataFields = false;
                    }

                    if (scanDataFields)
                    {
                        // Only cells for which regMatchs returns a non-null array are recorded.
                        fds = UserFunction.regMatchs(theCell.Text, expField);
                        if (fds != null)
                        {
                            GridDataFields.Add(new CellDataField(r, c, fds));
                        }
                    }

                    // Other-text tokens are scanned in every cell, whatever the report type.
                    fds = UserFunction.regMatchs(theCell.Text, expOther);
                    if (fds != null)
                    {
                        GridOtherFields.Add(new CellDataOtherFds(r,c,fds));
                    }
                }
            }
        }

        /// <summary>
        /// One entry per template column, possibly null, so ColFields[c - 1] matches column c.
        /// </summary>
        List<string[]> ColFields;
        /// <summary>
        ///获取打印数据列
        /// </summary>
        public void SetCellTextFields()
        {
            // SingleRecord leaves the list empty because its fields come from GridDataFields
            // instead.
            ColFields = new List<string[]>();

            if (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleRecord)
            {
                return;
            }

            Regex expCell = new Regex(ConstReport.PatternField);
            if (Printer.PrintSet.ReportSet.ReportLb == MyReportLb.SingleMulti)
            {
                // SingleMulti reads child-table tokens from the data row, which
                // ReplaceChildCellData strips by three leading characters.
                expCell = new Regex(ConstReport.PatternFieldChild);
            }

            for (int c = 1; c <= originalSheet.ColsCount; c++)
            {
                // Only the template's data row is scanned, since inserted rows carry that row's
                // placeholders.
                Cell theCell = originalSheet.Cells(Printer.PrintSet.ReportSet.DataRow, c);
                string[] fds=UserFunction.regMatchs(theCell.Text, expCell);
                ColFields.Add(fds); 
            }
        }

        /// <summary>
        /// 文本替换
        /// </summary>
        /// <param name="page"></param>
        private void FillData(int page)
        {
            // The page entries are written before filling so ReplaceOtherText sees them. The total
            // shown is CopyCount, so 7 copies on 3 sheets show 7.
            ReplaceTextDict[PrintPage.page] = Convert.ToString(page);
            ReplaceTextDict[PrintPage.pageCount] = Convert.ToString(CopyCount);

            switch (Printer.PrintSet.ReportSet.ReportLb)
            {
                case MyReportLb.SingleRecord:
                    FillDataSingleRecordCell(page);
                    break;
                case MyReportLb.SingleMulti:
                    FillDataSingleMultiRecordCell(page);
                    break;
                case MyReportLb.OneTableMultiRecord:
                    FillDataMultiRecordCell(page);
                    break;
            }
        }

        private void FillDataSingleRecordCell(int page)
        {
            DataRowView drv=null;
            DataGridViewRow gRow = null;
            if (DataLb == MyDataSourceLb.Table)
            {
                // Copy numbers are 1-based, so copy n shows record n - 1.
                drv = Dview[page - 1];
            }
            else
            {
                gRow = Grid.Rows[page - 1];
            }

            // Other-text and field replacement use the template positions recorded at
            // construction, so they run before any rows are inserted.
            ReplaceOtherText();

            foreach (CellDataField CellField in GridDataFields)
            {
                Cell theCell = sheet.Cells(CellField.row, CellField.col);
                // The copy number also serves as the sequence number for this record.
                theCell.Text = ReplaceCellData(theCell.Text, CellField.Fields, drv, gRow, page);
            }
        }

        /// <summary>
        /// 一主一子表
        /// </summary>
        /// <param name="page"></param>
        private void FillDataSingleMultiRecordCell(int page)
        {
            // The master record fills the header first, while row numbers still match the recorded
            // positions.
            FillDataSingleRecordCell(page);

            if (Printer.PrintSet.ReportSet.DataRow > 0)
            {
                //向下插入行
                for (int i = 0; i < ChildTbls[0].Rows.Count-1; i++)
                {
                    sheet.AddRowBefore(Printer.PrintSet.ReportSet.DataRow);
                }

                int rowI = 0;
                if (ChildTbls[0].Rows.Count > 0)
                {
                    // Child rows follow the first table's DefaultView order and are numbered from
                    // 1.
                    for (int i = Printer.PrintSet.ReportSet.DataRow; i < Printer.PrintSet.ReportSet.DataRow + ChildTbls[0].Rows.Count; i++)
                    {
                        DataRowView drv = ChildTbls[0].DefaultView[rowI];
                        for (int j = 1; j <= sheet.ColsCount; j++)
                        {
                            Cell theCell = sheet.Cells(i, j);
                            theCell.Text = ReplaceChildCellData(theCell.Text, ColFields[j - 1], drv, rowI + 1);
                        }
                        rowI++;
                    }
                }
                else
                {
                    // With no child rows the data row's child field tokens are replaced by empty
                    // text, and the sequence token gets 1.
                    DataRowView drv = null;
                    for (int j = 1; j <= sheet.ColsCount; j++)
                    {
                        Cell theCell = sheet.Cells(Printer.PrintSet.ReportSet.DataRow, j);
                        theCell.Text = ReplaceChildCellData(theCell.Text, ColFields[j - 1], drv, rowI + 1);
                    }
                }
            }
        }

        /// <summary>
        /// 一对多打印，表格打印
        /// </summary>
        /// <param name="page"></param>
        private void FillDataMultiRecordCell(int page)
        {
            ReplaceOtherText();

            // Sum values appear only on the last copy. Elsewhere the sum row height becomes 0, so
            // it is neither drawn nor bordered.
            if (page == CopyCount)
            {
                //最后一页
                ReplaceSumDataCell();
            }
            else
            {
                //设置非最后一页的合计行高为0
                if (Printer.PrintSet.ReportSet.AllSumRow > 0
                    && Printer.PrintSet.ReportSet.AllSumRow <= sheet.RowsCount)
                {
                    // Zeroing the height also hides the row from cell painting and border
                    // collection, which skip tiny rectangles.
                    sheet.SetRowHeight(Printer.PrintSet.ReportSet.AllSumRow, 0);
                }
            }

            int RecordCount = 0;
            // Unlike the RecordCount property, the count here follows DataLb.
            if (DataLb == MyDataSourceLb.Table)
            {
                RecordCount = Dview.Count;
            }
            else
            {
                RecordCount = Grid.Rows.Count;
            }

            //当前页数据起始行
            int StartRowIndex = (page - 1) * PageRowCount;
            int RowCount = PageRowCount;
            if (RecordCount - StartRowIndex < RowCount)
            {
                RowCount = RecordCount - StartRowIndex;
            }
            // The page CalcPages adds for a sum row that does not fit holds no records, so its
            // data row is hidden like the sum row.
            if (RowCount <= 0)
            {
                sheet.SetRowHeight(Printer.PrintSet.ReportSet.DataRow, 0);
            }

            // Sum-row and other-text changes above used template row numbers, so rows are only
            // inserted now. The loop below expects rows DataRow to DataRow + RowCount - 1 to hold
            // the data-row placeholders.
            for (int i = 0; i < RowCount - 1; i++)
            {
                sheet.AddRowBefore(Printer.PrintSet.ReportSet.DataRow);
            }

            int cFieldCount = ColFields.Count;
            for (int r = Printer.PrintSet.ReportSet.DataRow; r < Printer.PrintSet.ReportSet.DataRow + RowCount; r++)
            {
                // Stops once every record has been placed, which leaves the remaining rows of the
                // copy unfilled.
                if (StartRowIndex == RecordCount)
                {
                    break;
                }

                DataRowView drv = null;
                DataGridViewRow gRow = null;

                if (DataLb == MyDataSourceLb.Table)
                {
                    drv = Dview[StartRowIndex];
                }
                else
                {
                    gRow = Grid.Rows[StartRowIndex];
                }

                for (int c = 1; c <= sheet.ColsCount; c++)
                {
                    Cell theCell = sheet.Cells(r, c);
                    // Columns beyond those scanned in SetCellTextFields are left as they are.
                    if (c - 1 < cFieldCount)
                    {
                        // The sequence number is the overall record index plus 1, so numbering
                        // continues across copies. For example, copy 2 starts at 33.
                        theCell.Text = ReplaceCellData(theCell.Text, ColFields[c - 1], drv, gRow, StartRowIndex + 1);
                    }
                }
                StartRowIndex++;
            }
        }

        /// <summary>
        /// 替换数据列
        /// </summary>
        /// <param name="CellTxt"></param>
        /// <param name="fds"></param>
        /// <param name="drv"></param>
        /// <param name="GridRow"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private string ReplaceCellData(string CellTxt, string[] fds, 
                                       DataRowView drv, DataGridViewRow GridRow, int rowIndex=1)
        {
            if (fds != null)
            {
                foreach (string ds in fds)
                {
                    string txt = "";
                    // The brackets are stripped and the name lowercased, because FieldNames is
                    // looked up by lowercase key. The token ds is replaced as written in the cell.
                    txt = ds.Substring(1, ds.Length - 2);
                    txt = txt.ToLower();

                    // Tokens that are neither a known field nor the sequence name stay in the
                    // text. With no row given, field tokens also stay.
                    if (FieldNames.ContainsKey(txt))
                    {
                        string fdName = FieldNames[txt];

                        if (drv != null)
                        {
                            CellTxt = CellTxt.Replace(ds, drv[fdName].ToString());
                        }
                        else if (GridRow != null)
                        {
                            // Grid values use FormattedValue, so they print as the grid displays
                            // them.
                            CellTxt = CellTxt.Replace(ds, GridRow.Cells[fdName].FormattedValue.ToString());
                        }
                    }
                    else if (txt == PrintPage.xh)
                    {
                        // Here the searched token is rebuilt from the lowercased name rather than
                        // taken from ds.
                        CellTxt = CellTxt.Replace("[" + txt + "]", rowIndex.ToString());
                    }
                }
            }
            return CellTxt;
        }

        /// <summary>
        /// 替换子表数据列
        /// </summary>
        /// <param name="CellTxt"></param>
        /// <param name="fds"></param>
        /// <param name="drv"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private string ReplaceChildCellData(string CellTxt,string[] fds,
                                            DataRowView drv, int rowIndex=1)
        {
            if (fds != null)
            {
                foreach (string ds in fds)
                {
                    string txt = "";
                    // Strips the three-character prefix and the closing bracket for the lookup, e.g.
                    // "[1.Qty]" gives "qty". The token ds is replaced as written in the cell.
                    txt = ds.Substring(3, ds.Length - 4);
                    txt = txt.ToLower();

                    // Requires GetChildFields to have built ChildFieldNames. The row value is read
                    // by the lowercased name.
                    if (ChildFieldNames.ContainsKey(txt))
                    {
                        if (drv != null)
                        {
                            CellTxt = CellTxt.Replace(ds, drv[txt].ToString());
                        }
                        else
                        {
                            // Without a child row, field tokens are cleared rather than left
                            // visible.
                            CellTxt = CellTxt.Replace(ds, "");
                        }
                    }
                    else if (txt == PrintPage.xh)
                    {
                        CellTxt = CellTxt.Replace(ds, rowIndex.ToString());
                    }
                }
            }
            return CellTxt;
        }

        /// <summary>
        /// 替换其它文本{....}
        /// </summary>
        private void ReplaceOtherText()
        {
            // Every dictionary key is tried in every recorded cell, in the dictionary's key order.
            // A replacement that contains a later key is replaced again.
            foreach (CellDataOtherFds cellFds in GridOtherFields)
            {
                Cell theCell = sheet.Cells(cellFds.row, cellFds.col);
                foreach (string key in ReplaceTextDict.Keys)
                {
                    theCell.Text = theCell.Text.Replace(key, ReplaceTextDict[key]);
                }
            }
        }

        /// <summary>
        /// 替换合计行合计值
        /// </summary>
        private void ReplaceSumDataCell()
        {
            // The same range check as in CalcPages. Without a valid sum row nothing is replaced.
            if (Printer.PrintSet.ReportSet.AllSumRow > 0
                && Printer.PrintSet.ReportSet.AllSumRow <= sheet.RowsCount)
            {
                for (int c = 1; c <= sheet.ColsCount; c++)
                {
                    Cell theCell = sheet.Cells(Printer.PrintSet.ReportSet.AllSumRow, c);
                    foreach(string key in SumFieldValues.Keys)
                    {
                        // The replacement is case-sensitive, so the bracketed key must match the
                        // template text exactly.
                        theCell.Text = theCell.Text.Replace("["+key+"]", SumFieldValues[key]);
                    }
                }
            }
        }

        private void AllCellTextReplace()
        {
           Regex expOther = new Regex(ConstReport.PatternFieldB);
           for (int i = 1; i <= sheet.RowsCount; i++)
            {
                for (int j = 1; j <= sheet.ColsCount; j++)
                {
                    Cell theCell = sheet.Cells(i, j);

                    string[] fds = UserFunction.regMatchs(theCell.Text, expOther);
                    if (fds != null)
                    {
                        foreach (string x in fds)
                        {
                            string fd = x.Substring(1, x.Length - 2);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Collects border segments from the cell rectangles, joining neighbouring cells whose
        /// edges share position and style into one line, and keeps one line per set of coordinates.
        /// </summary>
        private class TableLines
        {
            SheetClass sheet;
            /// <summary>
            /// Keyed by the concatenated coordinates, so a second segment with identical endpoints
            /// is dropped.
            /// </summary>
            Dictionary<string, LineStruct> Lines = new Dictionary<string, LineStruct>();

            public TableLines(SheetClass theSheet)
            {
                sheet = theSheet;
            }

            public Dictionary<string, LineStruct> GetLines()
            {
                GetHlines();
                GetVlines();
                return Lines;
            }

            /// <summary>
            /// Each row keeps two running lines, one for top edges and one for bottom edges,
            /// extended cell by cell from left to right.
            /// </summary>
            private void GetHlines()
            {
                for (int r = 1; r <= sheet.RowsCount; r++)
                {
                    LineStruct TopLine = new LineStruct();
                    LineStruct BottomLine = new LineStruct();

                    TopLine.Init = true;
                    BottomLine.Init = true;
                    for (int c = 1; c <= sheet.ColsCount; c++)
                    {
                        Cell theCell = sheet.Cells(r, c);
                        // Merge-covered cells and cells at most 1 unit high or wide add no
                        // horizontal or diagonal lines, so hidden rows leave no borders.
                        if (theCell.Merge.Merge == MergeType.MergeYes_other
                            || theCell.cellRect.Height <= 1f
                            || theCell.cellRect.Width <= 1f)
                        {
                            continue;
                        }
                        BordersStruct Borders = theCell.Style.Borders;

                        if (Borders.yn)
                        {
                            //上下横线
                            if (Borders.Top.yn)
                            {
                                doHline(ref TopLine, theCell.cellRect, theCell.cellRect.Y, Borders.Top);
                            }
                            if (Borders.Bottom.yn)
                            {
                                doHline(ref BottomLine, theCell.cellRect, theCell.cellRect.Bottom, Borders.Bottom);
                            }

                            //斜线
                            if (Borders.DiagonalLeft.yn)
                            {
                                LineStruct dnLine = new LineStruct();
                                // Diagonals are never joined. Each is added as its own segment.
                                SetLine(ref dnLine, theCell.cellRect, 0,
                                       Borders.DiagonalLeft, LineLb.xlLine);
                                AddLine(dnLine);
                            }
                            if (Borders.DiagonalRight.yn)
                            {
                                LineStruct dnLine = new LineStruct();
                                SetLine(ref dnLine, theCell.cellRect, 0,
                                       Borders.DiagonalRight, LineLb.xrLine);
                                AddLine(dnLine);
                            }
                        }
                    }
                    // A running line still open at the row's end is added here. Where one row's
                    // bottom and the next row's top share coordinates, the earlier row's line is
                    // kept.
                    LastLine(TopLine);
                    LastLine(BottomLine);
                }
            }

            private void GetVlines()
            {
                // Columns are walked top to bottom. Only merge-covered cells are skipped here, not
                // tiny ones.
                for (int c = 1; c <= sheet.ColsCount; c++)
                {
                    LineStruct LeftLine = new LineStruct();
                    LineStruct RightLine = new LineStruct();

                    LeftLine.Init = true;
                    RightLine.Init = true;
                    for (int r = 1; r <= sheet.RowsCount; r++)
                    {
                        Cell theCell = sheet.Cells(r, c);
                        if (theCell.Merge.Merge == MergeType.MergeYes_other)
                        {
                            continue;
                        }
                        BordersStruct Borders = theCell.Style.Borders;

                        if (Borders.yn)
                        {
                            //左右竖线
                            if (Borders.Left.yn)
                            {
                                doVline(ref LeftLine, theCell.cellRect, theCell.cellRect.X, Borders.Left);
                            }
                            if (Borders.Right.yn)
                            {
                                doVline(ref RightLine, theCell.cellRect, theCell.cellRect.Right, Borders.Right);
                            }
                        }
                    }
                    //最后一根线
                    LastLine(LeftLine);
                    LastLine(RightLine);
                }
            }

            /// <summary>
            /// 添加最后一根线
            /// </summary>
            /// <param name="theLine"></param>
            private void LastLine(LineStruct theLine)
            {
                // Only lines that were started are added. A line whose x2 + y2 is not positive is
                // left out.
                if (!theLine.Init
                    && (theLine.x2 + theLine.y2) > 0)
                {
                    AddLine(theLine);
                }
            }

            private enum LineLb
            {
                hLine = 0,
                vLine = 1,
                xlLine = 2,
                xrLine = 3
            }

            private void SetLine(ref LineStruct theLine, RectangleF cellRect,
                                 float n, Border bd, LineLb lb)
            {
                // hLine runs across the cell at y = n, and vLine runs down the cell at x = n.
                // xlLine goes from top-left to bottom-right, and xrLine from bottom-left to
                // top-right.
                switch (lb)
                {
                    case LineLb.hLine:
                        {
                            //水平线
                            theLine.x1 = cellRect.X;
                            theLine.y1 = n;
                            theLine.x2 = cellRect.Right;
                            theLine.y2 = n;
                        }
                        break;
                    case LineLb.vLine:
                        {
                            theLine.x1 = n;
                            theLine.y1 = cellRect.Y;
                            theLine.x2 = n;
                            theLine.y2 = cellRect.Bottom;
                        }
                        break;
                    case LineLb.xlLine:
                        {
                            theLine.x1 = cellRect.X;
                            theLine.y1 = cellRect.Y;
                            theLine.x2 = cellRect.Right;
                            theLine.y2 = cellRect.Bottom;
                        }
                        break;
                    case LineLb.xrLine:
                        {
                            theLine.x1 = cellRect.X;
                            theLine.y1 = cellRect.Bottom;
                            theLine.x2 = cellRect.Right;
                            theLine.y2 = cellRect.Y;
                        }
                        break;
                }
                theLine.width = bd.Width;
                theLine.LineColor = bd.BorderColor;
                theLine.style = bd.Style;

                // Clearing Init marks the line as started, so doHline, doVline and LastLine treat
                // it as holding a segment.
                theLine.Init = false;
            }

            /// <summary>
            /// 横线
            /// </summary>
            /// <param name="theLine"></param>
            /// <param name="cellRect"></param>
            /// <param name="y"></param>
            /// <param name="bd"></param>
            private void doHline(ref LineStruct theLine, RectangleF cellRect,
                                 float y, Border bd)
            {
                // The first bordered edge in the row starts the running line.
                if (theLine.Init)
                {
                    SetLine(ref theLine, cellRect, y, bd, LineLb.hLine);
                }
                else
                {
                    // The edge is joined only when it begins where the line ends, at the same y
                    // and with the same style, width and colour. For example, top edges at 0–50
                    // and 50–120 on y = 20 become one line from 0 to 120.
                    if (theLine.x2 == cellRect.X
                        && theLine.y1 == y
                        && theLine.style == bd.Style
                        && theLine.width == bd.Width
                        && theLine.LineColor == bd.BorderColor)
                    {
                        theLine.x2 = cellRect.Right;
                    }
                    else
                    {
                        // A gap or any change in style closes the current line and starts a new
                        // one at this cell.
                        AddLine(theLine);
                        SetLine(ref theLine, cellRect, y, bd, LineLb.hLine);
                    }
                }
            }

            /// <summary>
            /// 竖线
            /// </summary>
            /// <param name="theLine"></param>
            /// <param name="cellRect"></param>
            /// <param name="x"></param>
            /// <param name="bd"></param>
            private void doVline(ref LineStruct theLine, RectangleF cellRect,
                                 float x, Border bd)
            {
                if (theLine.Init)
                {
                    SetLine(ref theLine, cellRect, x, bd, LineLb.vLine);
                }
                else
                {
                    // The vertical counterpart: joined when the cell starts where the line ends,
                    // at the same x, with matching style, width and colour.
                    if (theLine.y2 == cellRect.Y
                        && theLine.x1 == x
                        && theLine.style == bd.Style
                        && theLine.width == bd.Width
                        && theLine.LineColor == bd.BorderColor)
                    {
                        theLine.y2 = cellRect.Bottom;
                    }
                    else
                    {
                        AddLine(theLine);
                        SetLine(ref theLine, cellRect, x, bd, LineLb.vLine);
                    }
                }
            }

            /// <summary>
            /// 添加线段
            /// </summary>
            /// <param name="theLine"></param>
            private void AddLine(LineStruct theLine)
            {
                // The key joins x1, x2, y1 and y2 as text. Of segments with the same key, the
                // first one added is kept.
                string key = theLine.x1.ToString() + theLine.x2.ToString() + theLine.y1.ToString() + theLine.y2.ToString();
                if (!Lines.ContainsKey(key))
                {
                    Lines.Add(key, theLine);
                }
            }
        }
    }
}
