/*
 * Loads a spreadsheet saved as XML into a grid of cells ready for printing. OpenXml has the loader
 * read the file, then GetSheetInfo works through a fixed sequence: it sizes the grid, reads column
 * widths, then rows and their cells, computes cumulative offsets, and resolves each cell's style.
 * Last, it parses the header and footer codes into left, centre and right parts. SheetStyle holds
 * the parsed styles by ID, plus the per-row and per-column style IDs that SheetClass fills in.
 * Cells are stored 0-based, but every public accessor takes 1-based row and column numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using xlsPrint.myClass;
using xlsPrint.myEnum;
using xlsPrint.myStruct;
using DashStyle = System.Drawing.Drawing2D.DashStyle;

namespace xlsPrint
{
	/// <summary>
	/// 电子表格类
	/// </summary>
	public class SheetClass
	{
		/// <summary>
		/// 是否装载Xls打印模板
		/// </summary>
		public bool LoadXlsToPrint = true;
		/// <summary>
		/// 所有单元格
		/// </summary>
		public List<List<Cell>> originalCells;
		/// <summary>
		/// 默认列宽
		/// </summary>
		private float theDefaultColumnWidth;
		/// <summary>
		/// 默认行高
		/// </summary>
		private float theDefaultRowHeight;

		/// <summary>
		/// 行数
		/// </summary>
		private int theRowsCount;

		/// <summary>
		/// 列数
		/// </summary>
		private int theColsCount;


		/// <summary>
		/// xml[table，列宽，行高等]
		/// </summary>
		private XmlNode theTable;

		/// <summary>
		/// 样式类
		/// </summary>
		private SheetStyle myStyle;

		/// <summary>
		/// 公用数据
		/// </summary>
		public common myCommon;

		/// <summary>
		/// 公用数据内存结构
		/// </summary>
		public struct common
		{
			public List<float> theColWidths;
			public List<float> theRowHeights;
			public List<float> theRowTop;
			public List<float> theColLeft;
		}

		/// <summary>
		/// Reads the workbook; its Sheet, Xnm namespace manager and StylesNode are used only after
		/// OpenXml reports success.
		/// </summary>
		private InitXmlClass oXml = new InitXmlClass();

		/// <summary>
		/// 析构函数
		/// </summary>
		~SheetClass()
		{
			// Drops references held by this instance when the finalizer runs.
			originalCells = null;
			theTable = null;
			myStyle = null;
			oXml = null;

		}

		/// <summary>
		/// 打开xml文件,并初始化
		/// </summary>
		/// <param name="FileName">文件名</param>

		public bool OpenXml(string FileName)
		{
			// The flag is passed on before loading so the loader sees the current value.
			oXml.LoadXlsToPrint = this.LoadXlsToPrint;
			bool b = oXml.OpenXml(FileName);
			if (b)
			{
				// The sheet is parsed only when loading succeeded; on failure the grid and styles
				// stay unset.
				GetSheetInfo();
				
			}
			return b;
		}

		/// <summary>
		/// 初始化
		/// </summary>
		void GetSheetInfo()
		{
			// The "root" prefix is resolved through oXml.Xnm, so the Table lookup depends on that
			// namespace mapping.
			this.theTable = oXml.Sheet.SelectSingleNode("root:Table", oXml.Xnm);

			//第一步，获取行列数
			int.TryParse(theTable.Attributes["ss:ExpandedRowCount"].InnerText, out theRowsCount);
			int.TryParse(theTable.Attributes["ss:ExpandedColumnCount"].InnerText, out theColsCount);
			// The expanded row and column counts must be known here, because InitData sizes the
			// grid from them; a failed TryParse leaves a count at 0 and gives an empty grid.
			InitData();

			//第二步:默认属性
			float.TryParse(theTable.Attributes["ss:DefaultColumnWidth"].InnerText, out theDefaultColumnWidth);
			// Points become pixels at 96/72, so a default height of 15 pt becomes 20 px.
			theDefaultColumnWidth = UserFunction.ScalePointToPixels(theDefaultColumnWidth);
			float.TryParse(theTable.Attributes["ss:DefaultRowHeight"].InnerText, out theDefaultRowHeight);
			theDefaultRowHeight = UserFunction.ScalePointToPixels(theDefaultRowHeight);
			//第三步：各列信息(宽度)
			GetColInfo();

			//第四步：各行及行内单元格信息
			GetRowInfo();

			// Offsets are computed only after every height and width is final.
			SetRowTop();
			SetColLeft();

			//第五步:获取并应用样式
			myStyle.GetAllStyles();
			// Styles must all be loaded before any cell resolves its inherited style.
			SetCellsStyle();

			//对页眉和页脚进行处理
			HeadFooter theH = new HeadFooter(this.DefaultStyle.CellFont);

			Printer.PrintSet.Header = theH.SetHeaderFooter(Printer.PrintSet.Header);
			Printer.PrintSet.Footer = theH.SetHeaderFooter(Printer.PrintSet.Footer);

		}

		private void InitData()
		{
			originalCells = new List<List<Cell>>();
			// Capacity only preallocates; the list still grows when more rows are added.
			originalCells.Capacity = this.theRowsCount + 50;
			for (int i = 0; i < this.theRowsCount; i++)
			{
				List<Cell> oneRow = new List<Cell>();
				oneRow.Capacity = theColsCount;
				for (int j = 0; j < this.theColsCount; j++)
				{
					Cell theCell = new Cell();
					oneRow.Add(theCell);
				}
				originalCells.Add(oneRow);
			}
			// The style holder is created here so GetColInfo and GetRowInfo can append to its ID
			// lists.
			myStyle = new SheetStyle(oXml.StylesNode);
		}



		/// <summary>
		/// 获取列的宽度
		/// </summary>
		void GetColInfo()
		{
			// Every column first gets the default width and an empty style ID, so columns without
			// a Column element keep the defaults. The n counter follows the 1-based column
			// position: it advances by one per element, ss:Index can jump it forward, and a span
			// then moves it past the spanned columns.
			myCommon.theColWidths = new List<float>();
			XmlNodeList colNodeL = theTable.SelectNodes("root:Column", oXml.Xnm);
			int n = 0;
			for (int i = 0; i < this.theColsCount; i++)
			{
				myCommon.theColWidths.Add(theDefaultColumnWidth);
				myStyle.ColStyleIds.Add("");
			}
			for (int i = 0; i < colNodeL.Count; i++)
			{
				n++;
				XmlNode aNode = colNodeL[i];
				//获取Index
				if (aNode.Attributes["ss:Index"] != null)
				{
					// Jumps to the 1-based column named by ss:Index, skipping columns that keep
					// their defaults.
					int.TryParse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Index"]), out n);
				}
				int k = 0;
				if (aNode.Attributes["ss:Span"] != null)
				{
					// int.Parse throws on a non-numeric span, unlike the TryParse calls around it.
					k = int.Parse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Span"]));
				}
				//处理列宽
				if (aNode.Attributes["ss:Width"] != null)
				{
					float fValue;
					float.TryParse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Width"]), out fValue);
					fValue = UserFunction.ScalePointToPixels(fValue);
					//+调整幅度w
					fValue += 0;

					// A hidden column keeps its slot but gets zero width, so it takes no space in
					// the layout.
					if (aNode.Attributes["ss:Hidden"] != null) fValue = 0;
					// ss:Span counts the extra columns, so Span=2 at n=3 sets columns 3, 4 and 5
					// (k+1 entries).
					for (int j = 0; j <= k; j++)
					{
						// n - 1 + j must stay below theColsCount, or the list indexer throws.
						myCommon.theColWidths[n - 1 + j] = fValue;
					}
				}
				// Every column of a span gets the style id, with or without ss:Width, and the next
				// Column without ss:Index follows the span.
				for (int j = 0; j <= k; j++)
				{
					myStyle.ColStyleIds[n - 1 + j] = XmlFuncClass.GetNodeText(aNode.Attributes["ss:StyleID"]);
				}
				n += k;
			}
		}


		/// <summary>
		/// 获取各行信息
		/// </summary>
		void GetRowInfo()
		{
			// Rows use the same scheme as columns: every row is prefilled with the default height
			// and an empty style ID, and n tracks the 1-based row position through ss:Index and
			// ss:Span.
			XmlNodeList rowNodeL = theTable.SelectNodes("root:Row", oXml.Xnm);
			this.myCommon.theRowHeights = new List<float>();

			int n;
			for (n = 0; n < this.theRowsCount; n++)
			{
				this.myCommon.theRowHeights.Add(theDefaultRowHeight);
				myStyle.RowStyleIds.Add("");
			}

			n = 0;
			for (int i = 0; i < rowNodeL.Count; i++)
			{
				n++;
				XmlNode aNode = rowNodeL[i];
				//获取Index
				if (aNode.Attributes["ss:Index"] != null)
				{
					int.TryParse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Index"]), out n);
				}
				int k = 0;
				if (aNode.Attributes["ss:Span"] != null)
				{
					k = int.Parse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Span"]));
				}
				//处理行高
				if (aNode.Attributes["ss:Height"] != null)
				{
					float fValue;
					float.TryParse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Height"]), out fValue);
					fValue = UserFunction.ScalePointToPixels(fValue);
					//+调整幅度w
					fValue += 0;
					if (aNode.Attributes["ss:Hidden"] != null) fValue = 0;
					for (int j = 0; j <= k; j++)
					{
						this.myCommon.theRowHeights[n - 1 + j] = fValue;
					}
				}
				//行的默认样式
				myStyle.RowStyleIds[n - 1] = XmlFuncClass.GetNodeText(aNode.Attributes["ss:StyleID"]);
				//获取行内的单元格信息
				SetCells(aNode, n);
				// The next Row without ss:Index follows the span.
				n += k;
			}
		}

		/// <summary>
		/// 行起始位置
		/// </summary>
		public void SetRowTop()
		{
			// Each top is the sum of the heights above it: heights 20, 30 and 25 give tops 0, 20
			// and 50. The list has one entry per row in originalCells at the time of the call.
			float top = 0;
			myCommon.theRowTop = new List<float>();
			myCommon.theRowTop.Add(0);
			//行
			for (int j = 1; j < this.originalCells.Count; j++)
			{
				top += this.myCommon.theRowHeights[j - 1];
				myCommon.theRowTop.Add(top);
			}
		}

		public void SetColLeft()
		{
			// Each left offset is the running sum of earlier widths: widths 64, 80 and 40 give 0,
			// 64 and 144.
			float left = 0;
			myCommon.theColLeft = new List<float>();
			myCommon.theColLeft.Add(0);
			for (int j = 1; j < this.theColsCount; j++)
			{
				left += this.myCommon.theColWidths[j - 1];
				myCommon.theColLeft.Add(left);
			}
		}



		/// <summary>
		/// 设置单元格样式
		/// </summary>
		private void SetCellsStyle()
		{
			// Resolves one style per cell by filling gaps in this order: the cell's own style,
			// then its parent, the row style, the column style, the Table style and finally
			// Default. CompCopyStyle fills only parts still unset, so the earliest source that
			// defines a part wins.
			MyCellStyle theDefaultStyle = DefaultStyle;
			for (int row = 1; row <= RowsCount; row++)
			{
				MyCellStyle rowStyle = RowStyle(row);
				MyCellStyle TableStyle = null;
				if (theTable.Attributes["ss:StyleID"] != null)
				{
					TableStyle = GetStyle(theTable.Attributes["ss:StyleID"].InnerText);
				}
				//获取列的默认样式
				for (int col = 1; col <= ColsCount; col++)
				{
					string cellStyleId = Cells(row, col).StyleId;
					// Cells covered by a merge get no style of their own; only the main cell of a
					// merged area is styled.
					if (Cells(row, col).Merge.Merge != MergeType.MergeYes_other)
					{
						MyCellStyle theStyle;
						if (cellStyleId == "")
						{
							// A cell without a StyleID starts from an empty style, so it takes
							// everything from row, column, table and Default.
							theStyle = new MyCellStyle();
						}
						else
						{
							// Each cell merges into its own copy, because cells sharing a StyleID
							// may lie in rows and columns with other styles.
							theStyle = GetStyle(cellStyleId).Clone();
						}
						//父级
						if (theStyle.ParentId != null)
						{
							CompCopyStyle(GetStyle(theStyle.ParentId), theStyle);
						}
						CompCopyStyle(rowStyle, theStyle);
						CompCopyStyle(ColStyle(col), theStyle);
						CompCopyStyle(TableStyle, theStyle);
						CompCopyStyle(theDefaultStyle, theStyle);
						//将所解析的样式赋值给
						Cells(row, col).Style = theStyle;
					}
				}
			}
		}

		/// <summary>
		/// 获取某行的单元格
		/// </summary>
		private void SetCells(XmlNode RowNode, int row)
		{
			// n is the 1-based column of the current cell: it goes up by one per child, jumps on
			// ss:Index and then skips the columns covered by a horizontal merge.
			int n = 0;
			for (int i = 0; i < RowNode.ChildNodes.Count; i++)
			{
				n++;
				XmlNode aNode = RowNode.ChildNodes[i];
				//获取Index
				if (aNode.Attributes["ss:Index"] != null)
				{
					int.TryParse(aNode.Attributes["ss:Index"].InnerText, out n);
				}

				// The column must lie within 1..ColsCount, or the list indexer throws.
				Cell theCell = originalCells[row - 1][n - 1];

				XmlNode dataNode = aNode.SelectSingleNode("root:Data", oXml.Xnm);
				if (dataNode != null)
				{
					theCell.Text = dataNode.InnerText;
					theCell.DataType = GetDataType(XmlFuncClass.GetNodeText(dataNode.Attributes["ss:Type"]));
				}
				else { theCell.Text = ""; }
				
				theCell.StyleId = XmlFuncClass.GetNodeText(aNode.Attributes["ss:StyleID"]);
				if (theCell.DataType == CellDataType.CellDate)
				{
					// Drops a midnight time suffix so a DateTime value prints as just its date
					// part.
					theCell.Text = theCell.Text.Replace("T00:00:00.000", "");
				}
				theCell.Formula = XmlFuncClass.GetNodeText(aNode.Attributes["ss:Formula"]);

				int k = GetMergeCell(aNode, row, n, theCell);
				// Advancing by MergeAcross makes the next cell land after the merged block: a cell
				// at column 2 with MergeAcross 2 covers 2 to 4, and the next child starts at 5.
				n = n + k;
			}
		}

		private int GetMergeCell(XmlNode theNode, int row, int col, Cell theCell)
		{
			// Missing attributes give empty text, and TryParse then leaves both counts at 0, so
			// the cell is not merged.
			int mergeAcross = 0;
			int mergeDown = 0;
			int.TryParse(XmlFuncClass.GetNodeText(theNode.Attributes["ss:MergeAcross"]), out mergeAcross);
			int.TryParse(XmlFuncClass.GetNodeText(theNode.Attributes["ss:MergeDown"]), out mergeDown);
			if (mergeAcross + mergeDown > 0)
			{
				MergeClass theM = theCell.Merge;
				theM.MergeAcross = mergeAcross;
				theM.MergeDown = mergeDown;
				theM.Merge = MergeType.MergeYes_Main;
				// Marks every other cell of the block (row..row+MergeDown, col..col+MergeAcross)
				// as covered; the whole block must lie inside the grid, because Cells indexes the
				// lists directly.
				for (int i = row; i <= row + mergeDown; i++)
				{
					for (int j = col; j <= col + mergeAcross; j++)
					{
						if (i == row & j == col) { continue; }
						Cell coveredCell = Cells(i, j);
						coveredCell.Merge.Merge = MergeType.MergeYes_other;
					}
				}
			}
			// Only the horizontal extent is returned, because SetCells advances within one row;
			// vertical coverage was already marked on the rows below.
			return mergeAcross;
		}

		/// <summary>
		/// 获取数据类型
		/// </summary>
		/// <param name="theType"></param>
		/// <returns></returns>
		private CellDataType GetDataType(string theType)
		{
			// Maps the ss:Type text to a cell data type; an unknown or empty type is treated as a
			// string.
			switch (theType)
			{
				case ("String"):
					return CellDataType.CellString;
				case ("Number"):
					return CellDataType.CellNumber;
				case ("DateTime"):
					return CellDataType.CellDate;
				default:
					return CellDataType.CellString;
			}
		}

		/// <summary>
		/// 复制样式
		/// </summary>
		/// <param name="refStyle"></param>
		/// <param name="desStyle"></param>
		private void CompCopyStyle(MyCellStyle refStyle, MyCellStyle desStyle)
		{
			// Fills only the parts of desStyle that are still unset, taking them from refStyle; a
			// null refStyle, such as a missing row or column style, changes nothing. The yn flags
			// mark whether a part was defined at all.
			if (refStyle != null)
			{
				if (desStyle.BackColor == Color.Empty && refStyle.BackColor != Color.Empty)
				{
					desStyle.BackColor = refStyle.BackColor;
				}
				if (!desStyle.Alignment.yn && refStyle.Alignment.yn)
				{
					desStyle.Alignment = refStyle.Alignment;
				}
				if (!desStyle.Borders.yn && refStyle.Borders.yn)
				{
					desStyle.Borders = refStyle.Borders;
				}
				if (!desStyle.CellFont.yn && refStyle.CellFont.yn)
				{
					desStyle.CellFont = refStyle.CellFont;
				}
				// Even when the font part is already set, a zero size, null name or empty colour
				// is filled in one field at a time.
				if (desStyle.CellFont.FontSize == 0)
				{
					desStyle.CellFont.FontSize = refStyle.CellFont.FontSize;
				}
				if (desStyle.CellFont.FontName == null)
				{
					desStyle.CellFont.FontName = refStyle.CellFont.FontName;
				}
				if (desStyle.CellFont.ForeColor == Color.Empty)
				{
					desStyle.CellFont.ForeColor = refStyle.CellFont.ForeColor;
				}
				if (desStyle.NumberFormat == null && refStyle.NumberFormat != null)
				{
					desStyle.NumberFormat = refStyle.NumberFormat;
				}
			}
		}

		/// <summary>
		/// 数组物理深拷贝
		/// </summary>
		public SheetClass Clone()
		{
			// MemberwiseClone copies every field reference as it is, so the rows and the row
			// heights get new lists here, while other references stay the same as in the source.
			SheetClass theS = (this.MemberwiseClone() as SheetClass);
			theS.originalCells = new List<List<Cell>>();
			for (int i = 0; i < originalCells.Count; i++)
			{
				theS.originalCells.Add(CloneRow(i));
			}

			theS.myCommon.theRowHeights = new List<float>();
			for (int i = 0; i < RowsCount; i++)
			{
				theS.myCommon.theRowHeights.Add(myCommon.theRowHeights[i]);
			}
			return theS;
		}


		/// <summary>
		/// 在index之前插入一行，用于：1.向跨页表格中添加表头;2.补充空行使得内容不至于太挤
		/// </summary>
		/// <param name="index"></param>
		public void AddRowBefore(int index)
		{
			// index is 1-based; the row currently at that position is copied and the copy is
			// inserted before it. For index 3, row 3 is duplicated and the original moves to row
			// 4.
			index--;
			List<Cell> oneRow = CloneRow(index);

			this.originalCells.Insert(index, oneRow);

			// The new row takes the copied row's height, keeping theRowHeights aligned with
			// originalCells.
			myCommon.theRowHeights.Insert(index, myCommon.theRowHeights[index]);
		}

		/// <summary>
		/// 克隆一行
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		private List<Cell> CloneRow(int rowIndex)
		{
			List<Cell> oneRow = new List<Cell>();
			// Copies ColsCount cells through Cell.Clone, so the new row's cells are not the source
			// row's objects.
			for (int j = 0; j < ColsCount; j++)
			{
				Cell theCell = originalCells[rowIndex][j].Clone();
				oneRow.Add(theCell);
			}
			return oneRow;
		}

		/// <summary>
		/// 行数
		/// </summary>
		public int RowsCount
		{
			// Counts rows currently in the grid, including rows added by AddRowBefore.
			get { return this.originalCells.Count; }
		}

		/// <summary>
		/// 列数
		/// </summary>
		public int ColsCount
		{
			get { return this.theColsCount; }
		}

		/// <summary>
		/// 所有单元格
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		public Cell Cells(int row, int col)
		{
			// Converts the 1-based coordinates to list indexes; 0 or values past the grid throw.
			row--;
			col--;
			return this.originalCells[row][col];
		}

		/// <summary>
		/// 单元格的横向位置
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		public float CellLeft(int col)
		{
			col--;
			return this.myCommon.theColLeft[col];
		}

		/// <summary>
		/// 单元格的纵向位置
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public float CellTop(int row)
		{
			row--;
			return this.myCommon.theRowTop[row];
		}

		/// <summary>
		/// 样式
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public MyCellStyle GetStyle(string id)
		{
			return myStyle.GetStyle(id);
		}

		/// <summary>
		/// 默认样式
		/// </summary>
		public MyCellStyle DefaultStyle
		{
			get
			{
				return myStyle.DefaultStyle;
			}
		}

		/// <summary>
		/// 获取行样式
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public MyCellStyle RowStyle(int row)
		{
			row--;
			return myStyle.RowStyle(row);
		}
		/// <summary>
		/// 获取列样式
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		public MyCellStyle ColStyle(int col)
		{
			col--;
			return myStyle.ColStyle(col);
		}

		/// <summary>
		/// 列宽
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		public float ColWidths(int col)
		{
			col--;
			return myCommon.theColWidths[col];
		}
		/// <summary>
		/// 行高
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public float RowHeights(int row)
		{
			row--;
			return myCommon.theRowHeights[row];
		}

		/// <summary>
		/// 设置行高(专用于页脚于底端对齐)
		/// </summary>
		/// <param name="row"></param>
		public void SetRowHeight(int row, int height)
		{
			row--;
			this.myCommon.theRowHeights[row] = height;
		}

		/// <summary>
		/// 页宽
		/// </summary>
		public float GridWidth
		{
			get
			{
				// The last column's left edge plus its width is the full grid width: lefts 0, 64
				// and 144 with a last width of 40 give 184.
				return CellLeft(ColsCount) + ColWidths(ColsCount);
			}
		}

		/// <summary>
		/// 页高
		/// </summary>
		public float GridHeight
		{
			get
			{
				// Uses the last row's top from theRowTop and its current height to get the total
				// height.
				return CellTop(RowsCount) + RowHeights(RowsCount);
			}
		}


		/// <summary>
		/// 打印设置保存
		/// </summary>
		public void SavePrintSet()
		{
			oXml.SavePrintSet();
		}

		/// <summary>
		/// 页眉页脚类
		/// </summary>
		class HeadFooter
		{
			/// <summary>
			/// The font used when a section gives no font name or size.
			/// </summary>
			CellFontStruct defaultFont;

			public HeadFooter(CellFontStruct defFont)
			{
				defaultFont = defFont;
			}

			public PageSideType SetHeaderFooter(PageSideType HeaderOrFooter)
			{
				// Splits the code text at the &L, &C and &R markers. For "&LA&CB&RC" the markers
				// sit at 0, 3 and 6, so the left part is "A", the centre "B" and the right "C".
				// Each part is first taken to the end of the text and then cut at the next marker.
				if ((HeaderOrFooter.tempText != "") && (HeaderOrFooter.tempText != null))
				{
					int n1 = HeaderOrFooter.tempText.IndexOf("&L");
					int n2 = HeaderOrFooter.tempText.IndexOf("&C");
					int n3 = HeaderOrFooter.tempText.IndexOf("&R");
					string sleft = "";
					string scenter = "";
					string sright = "";
					if (n1 >= 0) sleft = HeaderOrFooter.tempText.Substring(n1 + 2);
					if (n2 >= 0)
					{
						scenter = HeaderOrFooter.tempText.Substring(n2 + 2);
						if (n1 >= 0)
						{ sleft = sleft.Substring(0, n2 - n1 - 2); }
					}
					if (n3 >= 0)
					{
						sright = HeaderOrFooter.tempText.Substring(n3 + 2);
						if (n2 >= 0)
						{
							scenter = scenter.Substring(0, n3 - n2 - 2);
						}
						else if (n1 >= 0)
						{
							sleft = sleft.Substring(0, n3 - n1 - 2);
						}
					}

					HeaderOrFooter.left = GetHeaderFooterValue(sleft);
					HeaderOrFooter.center = GetHeaderFooterValue(scenter);
					HeaderOrFooter.right = GetHeaderFooterValue(sright);
				}
				return HeaderOrFooter;
			}

			private HeaderFooterValue GetHeaderFooterValue(string text)
			{
				HeaderFooterValue theValue = new HeaderFooterValue();
				// Finds quoted font codes of 1 to 40 characters with no quote or ampersand inside,
				// and size codes of one or two digits after an ampersand. Only the first match of
				// each is used.
				string pattern = @"&""[^""&]{1,40}""";
				System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);
				string[] resultFT = UserFunction.regMatchs(text, r);
				string fontName = "";
				if (resultFT != null) fontName = resultFT[0];

				pattern = @"&[\d]{1,2}";
				r = new System.Text.RegularExpressions.Regex(pattern);
				string[] szs = UserFunction.regMatchs(text, r);
				int sz = 0;
				if (szs != null)
				{
					string s = szs[0].Replace("&", "");
					int.TryParse(s, out sz);
				}
				// A missing or zero size falls back to the default font size.
				if (sz <= 0) sz = defaultFont.FontSize;
				theValue.style = FontStyle.Regular;
				string fname = "";
				if (fontName != "")
				{
					fontName = fontName.Replace("&\"", "");
					// Only the text before the first comma is taken as the font name; the style
					// words are looked for anywhere in the code text.
					string[] theFs = fontName.Split(',');
					fname = theFs[0];
					if (fontName.Contains("加粗")) theValue.style |= FontStyle.Bold;
					if (fontName.Contains("倾斜")) theValue.style |= FontStyle.Italic;

					// Underline and strikeout codes are honoured only when a font code is present.
					if (text.Contains("&U")) theValue.style |= FontStyle.Underline;
					if (text.Contains("&S")) theValue.style |= FontStyle.Strikeout;
				}
				if (fname == "") fname = defaultFont.FontName;
				theValue.StrFont = new Font(fname, sz);

				// The displayed value is the section text with every matched font and size code,
				// and &U and &S, removed.
				theValue.value = DeleteTxt(text, resultFT, szs);
				return theValue;
			}

			private string DeleteTxt(string text, string[] fts, string[] sizes)
			{
				if (fts != null)
				{
					foreach (string s in fts)
					{
						text = text.Replace(s, "");
					}
				}
				if (sizes != null)
				{
					foreach (string s in sizes)
					{
						text = text.Replace(s, "");
					}
				}

				text = text.Replace("&U", "");
				text = text.Replace("&S", "");

				return text;
			}
		}


	}



	#region 样式
	/// <summary>
	/// Parses the Styles element into MyCellStyle objects keyed by ss:ID, and holds the per-row and
	/// per-column style IDs that SheetClass fills while reading the table.
	/// </summary>
	class SheetStyle
	{
		private XmlNode StylesNode;
		private Dictionary<string, MyCellStyle> allStyles = new Dictionary<string, MyCellStyle>();
		//列id
		private List<string> theColStyleIds = new List<string>();
		//行id
		private List<string> theRowStyleIds = new List<string>();
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="theStyleNode"></param>
		public SheetStyle(XmlNode theStyleNode)
		{
			this.StylesNode = theStyleNode;

		}

		/// <summary>
		/// 列id
		/// </summary>
		public List<string> ColStyleIds
		{
			get { return this.theColStyleIds; }
		}

		/// <summary>
		/// 行id
		/// </summary>
		public List<string> RowStyleIds
		{
			get { return this.theRowStyleIds; }
		}

		/// <summary>
		/// 获取所有样式
		/// </summary>
		public void GetAllStyles()
		{
			// Every child of the Styles node is parsed; a duplicate ss:ID makes Dictionary.Add
			// throw.
			for (int i = 0; i < StylesNode.ChildNodes.Count; i++)
			{
				XmlNode aNode = StylesNode.ChildNodes[i];
				GetThisStyle(aNode, i);

			}
		}

		/// <summary>
		/// 获取某个样式
		/// </summary>
		/// <param name="aNode"></param>
		/// <param name="index"></param>
		private void GetThisStyle(XmlNode aNode, int index)
		{
			MyCellStyle aStyle = new MyCellStyle();
			aStyle.BackColor = Color.Empty;
			aStyle.NumberFormat = null;
			// Each style starts with no background and no number format, so CompCopyStyle can fill
			// them from other styles.
			aStyle.Id = aNode.Attributes["ss:ID"].InnerText ?? "";
			//Style ss:ID="s15">  <NumberFormat ss:Format="yyyy&quot;年&quot;m&quot;月&quot;d&quot;日&quot;;@"  
			for (int i = 0; i < aNode.ChildNodes.Count; i++)
			{
				XmlNode bNode = aNode.ChildNodes[i];
				switch (bNode.Name)
				{
					case "Font":
						GetFont(aStyle, bNode);
						break;
					case "Alignment":
						GetAlignment(aStyle, bNode);
						break;
					case "NumberFormat":
						aStyle.NumberFormat = GetFormat(XmlFuncClass.GetNodeText(bNode.Attributes["ss:Format"]));
						break;
					case "Borders":
						GetBorders(aStyle, bNode);
						break;
					case "Interior":
						//背景颜色
						if (bNode.Attributes["ss:Color"] != null)
						{
							aStyle.BackColor = ColorTranslator.FromHtml(XmlFuncClass.GetNodeText(bNode.Attributes["ss:Color"]));
						}
						else
						{
							aStyle.BackColor = Color.Empty;
						}
						break;
				}
			}
			if (aStyle.Id == "Default")
			{
				// The Default style always gets a black font colour, which also gives every
				// resolved cell a colour to fall back to.
				aStyle.CellFont.ForeColor = Color.Black;
			}
			allStyles.Add(aStyle.Id, aStyle);
		}

		private void GetFont(MyCellStyle Style, XmlNode sNode)
		{
			Style.CellFont=new CellFontStruct();
			Style.CellFont.yn = true;
			Style.CellFont.FontName = XmlFuncClass.GetNodeText(sNode.Attributes["ss:FontName"]);
			// Size defaults to 10 when the attribute is missing; an unparsable size leaves 0,
			// which CompCopyStyle later fills from another style.
			if (sNode.Attributes["ss:Size"] != null)
			{ int.TryParse(sNode.Attributes["ss:Size"].InnerText, out Style.CellFont.FontSize); }
			else
			{
				Style.CellFont.FontSize = 10;
			}
			// Colour defaults to black; bold, italic and underline are set when their attributes
			// are present, whatever their values.
			if (sNode.Attributes["ss:Color"] == null)
				Style.CellFont.ForeColor = Color.Black;
			else
			{
				Style.CellFont.ForeColor = ColorTranslator.FromHtml(XmlFuncClass.GetNodeText(sNode.Attributes["ss:Color"]));
			}
			Style.CellFont.Style = FontStyle.Regular;
			if (sNode.Attributes["ss:Bold"] != null)
				Style.CellFont.Style |= FontStyle.Bold;
			if (sNode.Attributes["ss:Italic"] != null)
				Style.CellFont.Style |= FontStyle.Italic;
			if (sNode.Attributes["ss:Underline"] != null)
				Style.CellFont.Style |= FontStyle.Underline;

		}

		private void GetAlignment(MyCellStyle Style, XmlNode sNode)
		{
			Style.Alignment.yn = true;
			// Horizontal Right and vertical Bottom map to Far; any other value, or a missing
			// attribute, gives Near.
			Style.Alignment.StrFormat = new StringFormat(StringFormat.GenericDefault);
			if (sNode.Attributes["ss:Horizontal"] != null)
			{
				switch (XmlFuncClass.GetNodeText(sNode.Attributes["ss:Horizontal"]))
				{
					case ("Center"):
						Style.Alignment.StrFormat.Alignment = StringAlignment.Center;
						break;
					case ("Right"):
						Style.Alignment.StrFormat.Alignment = StringAlignment.Far;
						break;
					default:
						Style.Alignment.StrFormat.Alignment = StringAlignment.Near;
						break;
				}
			}
			else
				Style.Alignment.StrFormat.Alignment = StringAlignment.Near;
			if (sNode.Attributes["ss:Vertical"] != null)
			{
				switch (XmlFuncClass.GetNodeText(sNode.Attributes["ss:Vertical"]))
				{
					case ("Center"):
						Style.Alignment.StrFormat.LineAlignment = StringAlignment.Center;
						break;
					case ("Bottom"):
						Style.Alignment.StrFormat.LineAlignment = StringAlignment.Far;
						break;
					default:
						Style.Alignment.StrFormat.LineAlignment = StringAlignment.Near;
						break;
				}
			}
			else
				Style.Alignment.StrFormat.LineAlignment = StringAlignment.Near;

			// Without ss:WrapText the text is not wrapped, and the NoWrap flag is also set on the
			// StringFormat used for drawing.
			if (sNode.Attributes["ss:WrapText"] != null)
			{
				Style.Alignment.NoWrap = false;
			}
			else
			{
				Style.Alignment.NoWrap = true;
				Style.Alignment.StrFormat.FormatFlags|= StringFormatFlags.NoWrap;
			}

			if (sNode.Attributes["ss:ShrinkToFit"] != null)
			{
				Style.Alignment.ShrinkToFit = true;
			}
			else
			{
				Style.Alignment.ShrinkToFit = false;
			}
		}

		/// <summary>
		/// Turns an Excel number format into a .NET format string, keeping only the first section
		/// before ';'. A quoted currency sign after the first character gives "C", named formats
		/// map to standard codes, and "@" becomes empty. An empty format is returned unchanged.
		/// </summary>
		private string GetFormat(string fmt)
		{
			if (fmt != "")
			{
				bool knownFormat = false;
				fmt = fmt.Split(';')[0];
				if (fmt.IndexOf("\"￥\"") > 0)
				{
					fmt = "C";
					knownFormat = true;
				}

				switch (fmt)
				{
					case "Percent":
						fmt = "P";
						knownFormat = true;
						break;
					case "Scientific":
						fmt = "E";
						knownFormat = true;
						break;
					case "@":
						fmt = "";
						knownFormat = true;
						break;
					case "Short Date":
						fmt = "d";
						knownFormat = true;
						break;
					case "Long Date":
						fmt = "D";
						knownFormat = true;
						break;
				}
				// Other custom formats are turned toward .NET syntax: padding codes and quotes are
				// removed, and the months m and mm become M and MM. As in Excel, an m after h or
				// before s stays m, which means minutes in .NET too.
				if (!knownFormat)
				{
					fmt = fmt.Replace("_ ", "");
					fmt = fmt.Replace("_)", "");
					fmt = fmt.Replace("\"", "");
					// "yyyy/m/d" becomes "yyyy/M/d", while the m in "h:mm" stays.
					fmt = System.Text.RegularExpressions.Regex.Replace(fmt, @"(?<!h[^a-z]*|m)(?>m+)(?![^a-z]*s)", x => x.Value.ToUpper());
				}
			}
			return fmt;
		}

		private void GetBorders(MyCellStyle Style, XmlNode sNode)
		{
			Style.Borders.yn = true;
			foreach (XmlNode aNode in sNode.ChildNodes)
			{
				// A missing weight parses as 0, which GetLineStyle may change.
				string theLS = XmlFuncClass.GetNodeText(aNode.Attributes["ss:LineStyle"]);
				int theW=0;
				int.TryParse(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Weight"]), out theW);
				Border theBdr;
				theBdr.Style = GetLineStyle(theLS,ref theW);
				theBdr.Width = theW;
				theBdr.yn = true;
				if (aNode.Attributes["ss:Color"] != null)
				{
					theBdr.BorderColor = ColorTranslator.FromHtml(XmlFuncClass.GetNodeText(aNode.Attributes["ss:Color"]));
				}
				else
				{
					theBdr.BorderColor = Color.Black;
				}
				// The border goes to the side named by ss:Position; any other position is ignored.
				switch (XmlFuncClass.GetNodeText(aNode.Attributes["ss:Position"]))
				{
					case ("Top"):
						Style.Borders.Top = theBdr;
						break;
					case ("Bottom"):
						Style.Borders.Bottom = theBdr;
						break;
					case ("Left"):
						Style.Borders.Left = theBdr;
						break;
					case ("Right"):
						Style.Borders.Right = theBdr;
						break;
					case ("DiagonalLeft"):
						Style.Borders.DiagonalLeft = theBdr;
						break;
					case ("DiagonalRight"):
						Style.Borders.DiagonalRight = theBdr;
						break;
				}
			}
		}

		private DashStyle GetLineStyle(string s,ref int w)
		{
			DashStyle theStyle;
			switch (s)
			{
				case (("Continuous")):
					{
						// A continuous line with weight 0 is drawn as a 1-pixel dotted line; w is
						// passed by ref so the caller sees the new width.
						if (w == 0)
						{
							w = 1;
							theStyle = DashStyle.Dot;
						}
						else
							theStyle = DashStyle.Solid;
						break;
					}
				case (("Dash")):
					theStyle = DashStyle.Dash;
					break;
				case (("Dot")):
					theStyle = DashStyle.Dot;
					break;
				case (("DashDot")):
					theStyle = DashStyle.DashDot;
					break;
				case (("DashDotDot")):
					theStyle = DashStyle.DashDotDot;
					break;
				// Unknown or empty line styles are drawn solid.
				default:
					theStyle = DashStyle.Solid;
					break;
			}
			return theStyle;
		}

		/// <summary>
		/// 获取样式
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public MyCellStyle GetStyle(string id)
		{
			// An ID not in the dictionary throws KeyNotFoundException.
			return allStyles[id];
		}

		/// <summary>
		/// 默认样式
		/// </summary>
		public MyCellStyle DefaultStyle
		{
			get
			{
				return allStyles["Default"];
			}
		}

		/// <summary>
		/// 行
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public MyCellStyle RowStyle(int row)
		{
			// row and col are 0-based here; an empty ID means no style, returned as null so
			// CompCopyStyle skips it.
			string id = theRowStyleIds[row];
			if (id != "")
			{
				return allStyles[id];
			}
			return null;
		}

		/// <summary>
		/// 列
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		public MyCellStyle ColStyle(int col)
		{
			string id = theColStyleIds[col];
			if (id != "")
			{
				return allStyles[id];
			}
			return null;
		}
	}
	#endregion 样式

	#region
	class XmlFuncClass
	{
		public static string GetNodeText(XmlNode theNode)
		{
			// A missing node reads as empty text, so callers can parse optional attributes without
			// null checks.
			if (theNode != null)
			{
				return theNode.InnerText;
			}
			else
			{
				return "";
			}
		}
	}
	#endregion
}
