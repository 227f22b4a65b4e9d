/*
 * Prepares a report from a spreadsheet template over either a DataView or a DataGridView, and
 * hands preview, printing and page setup to a PrintXls built from that template. A constructor
 * picks the data source and builds a field-name map. OpenXml then loads the template into a
 * SheetClass, gives the source, map and dictionaries to a new PrintXls, paginates it and relays
 * its per-page event. The sheet-measure members and PrintSet need a successful OpenXml first,
 * since rpt stays null until then; Print and PrintPreview show a message instead.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace xlsPrint
{
    public class xReport
    {
        private myEnum.MyDataSourceLb _DataLb;
        public myEnum.MyDataSourceLb DataLb
        {
            get { return _DataLb; }
            set { _DataLb = value; }
        }
        /// <summary>
        /// Maps a lookup key to a real column name: for a table the lowercased column name, for a
        /// grid either the lowercased column Name or the header text.
        /// </summary>
        private Dictionary<string, string> theFieldNames;
        private Dictionary<string, string> _SumFieldValues = new Dictionary<string, string>();
        private Dictionary<string, string> _replaceTextDict = new Dictionary<string, string>();
        private List<DataTable> _ChildTbls = new List<DataTable>();

        private PrintXls rpt;
        /// <summary>
        /// The loaded template; PrintPreview tests its RowsCount to tell whether the template is
        /// empty.
        /// </summary>
        private SheetClass originalSheet;

        #region "事件"
        public delegate void BeforePrintPageEvent(object sender, int page);

        private BeforePrintPageEvent BeforePrintPageEventDelegate;
        /// <summary>
        /// add and remove retry CompareExchange until no other thread has swapped the delegate in
        /// between, so concurrent subscriptions are not lost.
        /// </summary>
        public event BeforePrintPageEvent BeforePrintPage
        {
            add
            {
                BeforePrintPageEvent BeforePrintPageHandler;
                BeforePrintPageEvent newBeforePrintPageHandler;
                do
                {
                    BeforePrintPageHandler = BeforePrintPageEventDelegate;
                    newBeforePrintPageHandler = (BeforePrintPageEvent)System.Delegate.Combine(BeforePrintPageHandler, value);
                } while (System.Threading.Interlocked.CompareExchange(ref BeforePrintPageEventDelegate, newBeforePrintPageHandler, BeforePrintPageHandler) != BeforePrintPageHandler);
            }
            remove
            {
                BeforePrintPageEvent BeforePrintPageHandler;
                BeforePrintPageEvent newBeforePrintPageHandler;
                do
                {
                    BeforePrintPageHandler = BeforePrintPageEventDelegate;
                    newBeforePrintPageHandler = (BeforePrintPageEvent)System.Delegate.Remove(BeforePrintPageHandler, value);
                } while (System.Threading.Interlocked.CompareExchange(ref BeforePrintPageEventDelegate, newBeforePrintPageHandler, BeforePrintPageHandler) != BeforePrintPageHandler);
            }
        }
        #endregion "事件"

        /// <summary>
        /// Valid only after OpenXml has succeeded, because these read through rpt, which is null
        /// until then.
        /// </summary>
        public int RowsCount
        {
            get { return rpt.sheet.RowsCount; }
        }
        public int ColsCount
        {
            get { return rpt.sheet.ColsCount; }
        }
        public myClass.Cell Cells(int row, int col)
        {
            return rpt.sheet.Cells(row, col);
        }
        /// <summary>
        /// 取某列左侧距工作表左边沿的距离，以磅计
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public float CellLeft(int col)
        {
            return rpt.sheet.CellLeft(col);
        }
        public float CellTop(int row)
        {
            return rpt.sheet.CellTop(row);
        }

        public float ColWidth(int col)
        {
            return rpt.sheet.ColWidths(col);
        }
        public float RowHeight(int row)
        {
            return rpt.sheet.RowHeights(row);
        }

        private DataView theDview;
        private DataGridView theGrid;
        public DataView Dview
        {
            get { return theDview; }
        }
        public DataGridView Grid
        {
            get { return theGrid; }
        }

        /// <summary>
        /// 替换掉的文字;
        /// {页码}
        /// {总页数}
        /// </summary>
        public Dictionary<string, string> ReplaceTextDict
        {
            get { return _replaceTextDict; }
        }

        public Dictionary<string, string> SumFieldValues
        {
            get { return _SumFieldValues; }
        }

        /// <summary>
        /// 子表（表头）
        /// </summary>
        public List<DataTable> ChildTbls
        {
            get { return _ChildTbls; }
        }

        ~xReport()
        {
            theDview = null;
            theGrid = null;
            theFieldNames= null;
            rpt = null;
            originalSheet = null;
            _SumFieldValues = null;
            _replaceTextDict = null;
            _ChildTbls = null;
        }

        /// <summary>
        /// Leaves both data sources null, and DataLb keeps its default value.
        /// </summary>
        public xReport()
        {
        }

        #region "table 打印数据源"
        /// <summary>
        /// A null view leaves the report without a source. Given Fields are used as the map
        /// unchanged; null Fields builds one from the table's columns.
        /// </summary>
        public xReport(DataView dv, Dictionary<string, string> Fields)
        {
            if (dv != null)
            {
                DataLb = myEnum.MyDataSourceLb.Table;
                theDview = dv;
                if (Fields != null)
                {
                    theFieldNames = Fields;
                }
                else
                {
                    FillFieldNames_Table();
                }
            }
        }

        private void FillFieldNames_Table()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (DataColumn c in Dview.Table.Columns)
            {
                // Keys are lowercased while the values keep the column's original case.
                dict.Add(c.ColumnName.ToLower(), c.ColumnName);
            }
            theFieldNames = dict;
        }

        #endregion "table 打印数据源"
        #region "grid 打印数据源"

        /// <summary>
        /// TrueFieldName chooses lookup by column Name or by header text. Only this constructor
        /// fills ReplaceTextDict.
        /// </summary>
        public xReport(DataGridView Grid, bool TrueFieldName)
        {
            if (Grid != null)
            {
                DataLb = myEnum.MyDataSourceLb.Grid;
                theGrid = Grid;
                FillFieldNames_Grid(TrueFieldName);
                FillReplaceTextDict();
            }
        }

        private void FillFieldNames_Grid(bool TrueFieldName)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (DataGridViewColumn c in theGrid.Columns)
            {
                if (TrueFieldName)
                {
                    dict.Add(c.Name.ToLower(), c.Name);
                }
                else
                {
                    // Two columns with the same header text, or in the other branch names equal
                    // once lowercased, make Dictionary.Add throw ArgumentException.
                    dict.Add(c.HeaderText, c.Name);
                }
            }
            theFieldNames = dict;
        }

        private void FillReplaceTextDict()
        {
            // The page and page-count tokens from myConst.PrintPage are each mapped to themselves.
            string[] vals = { myConst.PrintPage.page, myConst.PrintPage.pageCount };
            foreach (string v in vals)
            {
                _replaceTextDict.Add(v, v);
            }
        }
        #endregion "grid 打印数据源"

        /// <summary>
        /// 打开并绑定表格文件
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public bool OpenXml(string FileName)
        {
            // originalSheet is replaced even when the open fails, but rpt is only replaced on
            // success.
            originalSheet = new SheetClass();
            bool opened = originalSheet.OpenXml(FileName);
            if (opened)
            {
                rpt = new PrintXls(originalSheet);
                rpt.Dview = theDview;
                rpt.Grid = theGrid;
                rpt.DataLb = DataLb;
                rpt.FieldNames = theFieldNames;
                rpt.ReplaceTextDict = ReplaceTextDict;
                rpt.SumFieldValues = SumFieldValues;
                rpt.ChildTbls = ChildTbls;
                // Pagination runs after every input is assigned, so it sees the data source, field
                // map and dictionaries.
                rpt.SetPages();
                rpt.BeforePrintPage += rpt_BeforePrintPage;
            }
            return opened;
        }

        /// <summary>
        /// Re-raises the page number with this xReport as sender, so subscribers never see the
        /// PrintXls. With no subscriber it does nothing.
        /// </summary>
        private void rpt_BeforePrintPage(object sender, int page)
        {
            if (BeforePrintPageEventDelegate != null)
            {
                BeforePrintPageEventDelegate(this, page);
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="page">从第几页开始预览</param>
        public void PrintPreview(int page)
        {
            // Two guards apply: an opened, non-empty template, then at least one record. The view
            // is checked before the grid, and a report with neither source, as from the
            // parameterless constructor, counts as having records.
            if (rpt != null && originalSheet.RowsCount > 0)
            {
                bool noRecords = false;
                if (Dview != null && Dview.Count == 0)
                {
                    noRecords = true;
                }
                else if (Grid != null && Grid.RowCount == 0)
                {
                    noRecords = true;
                }
                if (!noRecords)
                {
                    PrintPreviewForm frm = new PrintPreviewForm(rpt, page);
                    frm.ShowDialog();
                    frm.Dispose();
                }
                else
                {
                    MessageBox.Show("无内容可打印!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("未能正确打开报表文件或无内容可打印!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public void Print(int page)
        {
            // The print dialog is offered pages 1 to PageCount; nothing is printed unless the user
            // confirms. Without an opened template there is nothing to print either.
            if (MainRpt != null && MainRpt.PageCount > 0)
            {
                PrintForm ufrm = new PrintForm(true, 1, MainRpt.PageCount, MainRpt.PageCount);
                ufrm.ShowDialog();
                if (ufrm.OkYn)
                {
                    // Passes either all pages or the chosen StartPage to EndPage range.
                    MainRpt.Print("文档", ufrm.AllPageYn, ufrm.StartPage, ufrm.EndPage);
                }
                ufrm.Dispose();
            }
            else
            {
                MessageBox.Show("没有内容打印", "提示");
            }
        }

        public void PrintSet()
        {
            // rpt must exist here, since the dialog is given rpt and a save then calls
            // rpt.SetPages.
            PrintSet ufrm = new PrintSet(rpt);
            ufrm.ShowDialog();
            // Page setup changes repaginate and are written back to the sheet only when the
            // dialog reports that they should be saved.
            if (ufrm.saveYn)
            {
                rpt.SetPages();
                rpt.oSheet.SavePrintSet();
            }
            ufrm.Dispose();
        }

        /// <summary>
        /// The same PrintXls that Print uses; null until OpenXml succeeds.
        /// </summary>
        public PrintXls MainRpt
        {
            get { return rpt; }
        }
    }
}
