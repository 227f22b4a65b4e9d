/*
 * Loads a spreadsheet saved as XML, lets the user pick one worksheet, and copies that sheet's
 * print settings into the shared static Printer object; SavePrintSet later writes Printer's values
 * back into the same file. OpenXml drives the load: GetSheet builds the namespace manager and
 * settles the sheet name, the matching Worksheet node becomes Sheet, and PrintSet then fills
 * Printer in a fixed order. Report and split settings live in extra elements under the
 * urn:FastEasyPrint namespace, prefixed mySet. When those elements are missing they are created
 * with default values and the file is saved at once, so opening a file can change it on disk.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
namespace xlsPrint
{
    class InitXmlClass
    {
        /// <summary>
        /// Document, namespace manager, chosen worksheet and Styles node are all set by OpenXml,
        /// and every other member reads them through the properties at the bottom of the class.
        /// </summary>
        private XmlDocument theXmldoc;
        private XmlNamespaceManager theXnm;
        private XmlNode theSheet;
        private XmlNode theStylesNode;
        private string theSheetName = "";
        private string theFileName = "";
        /// <summary>
        /// When false, OpenXml skips PrintSet, so Printer is not filled and the mySet ReportSet and
        /// Split nodes are not created for this file.
        /// </summary>
        public bool LoadXlsToPrint = true;
        //初始化xml,调用了PrintSet
        public bool OpenXml(string FileName)
        {
            // A missing file returns false without a message; a file that exists but fails to
            // parse shows the parser's message and also returns false.
            if (File.Exists(FileName))
            {
                theXmldoc = new XmlDocument();
                // With no resolver, Load fetches no external DTDs or entities that the document
                // refers to.
                theXmldoc.XmlResolver = null;
                theFileName = FileName;
                try
                {
                    theXmldoc.Load(FileName);
                }
                catch (Exception ep)
                {
                    MessageBox.Show(ep.Message.ToString());
                    return false;
                }
                // GetSheet must run before any XPath query here, because it creates theXnm and
                // fixes theSheetName.
                GetSheet();
                theSheet = null;
                // Sheet stays null when no worksheet carries the chosen name, for example when the
                // dialog returned an empty string.
                foreach (XmlNode wsNode in Root.SelectNodes("root:Worksheet", theXnm))
                {
                    if (XmlFuncClass.GetNodeText(wsNode.Attributes["ss:Name"]) == theSheetName)
                    {
                        theSheet = wsNode;
                        break;
                    }
                }
                // PrintSet uses the mySet:Report node that GetSheet stores, so it has to run after
                // GetSheet.
                if (LoadXlsToPrint) { PrintSet(); }
                GetOtherSet();
                theStylesNode = Root.SelectSingleNode("root:Styles", this.Xnm);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置打印对象
        /// </summary>
       private  void PrintSet()
       {
           // A new PrintDocument on each load, so page settings from an earlier file do not carry
           // over.
           Printer.pd = new PrintDocument();
           // Defaults are set first, and the readers that follow overwrite only the values the
           // file actually holds.
           initPrintSet();
           GetPrintSet();
            GetPageSet();                       //取纸张设置
            GetReportSet();                     //取报表设置
            GetPageSplit();                     //取分页设置
            // Called last, so it sees every value the four readers before it have set.
            Printer.CopyPdData();
        }
        /// <summary>
        /// 选择表
        /// </summary>
        private void GetSheet()
        {
            // XPath 1.0 has no default namespace, so each namespace in use needs a prefix in this
            // manager before a query can name its elements.
            theXnm = new XmlNamespaceManager(theXmldoc.NameTable);
            SetXmlns(Xnm);
            XmlNodeList sheetsNode = Root.SelectNodes("mySet:Report", Xnm);
            // Selects the Name attributes themselves, so each node's InnerText is a worksheet
            // name.
            XmlNodeList sheets = Root.SelectNodes("root:Worksheet/@ss:Name", Xnm);
            
            if (sheetsNode.Count > 0)
            {//已选择过了
                // A Report node already stored in the file means a sheet was chosen before, so the
                // dialog is skipped and the stored name is used while a worksheet still has it; a
                // renamed sheet is chosen again. A Report node with no reportSheetName child throws
                // here.
                theSheetName=sheetsNode[0].SelectSingleNode("mySet:reportSheetName", Xnm).InnerText;
                // The stored name counts only while some worksheet still carries it; otherwise
                // control falls through to the dialog below.
                foreach (XmlNode wsName in sheets)
                {
                    if (wsName.InnerText == theSheetName) { return; }
                }
            }
            //选表
            SelectSheetClass selectSheet = new SelectSheetClass(sheets);
            // The dialog preselects the first sheet, so it returns that name unless the user picks
            // another one.
            theSheetName =selectSheet.Show();
            if (theSheetName!="")
            {
                // A renamed sheet's new name goes into the stored Report node, which keeps its
                // report settings; appending nodes that are already there only moves them last.
                XmlNode myReportNode = sheetsNode.Count > 0 ? sheetsNode[0] : theXmldoc.CreateNode(XmlNodeType.Element, "mySet", "Report", "urn:FastEasyPrint");
                XmlNode nameNode = myReportNode.SelectSingleNode("mySet:reportSheetName", Xnm) ?? theXmldoc.CreateNode(XmlNodeType.Element, "mySet", "reportSheetName", "urn:FastEasyPrint");
                nameNode.InnerText = theSheetName;
                // Writing the name every time keeps the stored name in step with the sheet picked
                // in the dialog.
                myReportNode.AppendChild(nameNode);

                // Saving here means the next OpenXml on this file finds the Report node and skips
                // the dialog.
                Root.AppendChild(myReportNode);
                try { theXmldoc.Save(theFileName); }
                catch (Exception ep)
                {
                    MessageBox.Show(ep.Message.ToString());
                }
            }
        }

        private void SetXmlns(XmlNamespaceManager xnm)
        {
            // The mySet declaration is added to the root before the loop below runs, so the loop
            // also registers the mySet prefix the queries need.
            if (Root.Attributes["xmlns:mySet"] == null)
            {
                XmlAttribute att = XmlDoc.CreateAttribute("xmlns:mySet");
                att.Value = "urn:FastEasyPrint";
                Root.Attributes.Append(att);
            }
            string xmlnsNode;
            foreach (XmlAttribute Node in Root.Attributes)
            {
                xmlnsNode = Node.Name;
                // Only namespace declarations are mapped; ordinary attributes on the root are
                // skipped.
                if (xmlnsNode.Substring(0, 5) == "xmlns")
                {
                    // The default namespace declaration has the local name xmlns and is registered
                    // under the prefix root; for example, xmlns:ss is registered as ss.
                    if (Node.LocalName == "xmlns")
                    {
                        xnm.AddNamespace("root", Node.Value);
                    }
                    else
                        xnm.AddNamespace(Node.LocalName,Node.Value);
                }
            }

        }
        
        private void initPrintSet() //第一次初始化设置
        {
            // A factor of 1 means 100 percent scale, matching a missing x:Scale element.
            Printer.PrintSet.PrintSizeBl = 1F;
            Printer.PrintSet.PageSplit.PageSplit = myEnum.PageSplitType.SplitNone;
            Printer.PrintSet.Horizontal = false;
            Printer.PrintSet.Vertical = false;
            Printer.PrintSet.StartPageNumber = 1;
        }
        private void GetPrintSet()          //获取打印机设置,取纸张大小，比例
        {
            // A worksheet without WorksheetOptions keeps the defaults.
            XmlNode xstOptions = Sheet.SelectSingleNode("x:WorksheetOptions", Xnm);
            XmlNode xPrint = xstOptions == null ? null : xstOptions.SelectSingleNode("x:Print", Xnm);
            if (xPrint != null)
            {
                XmlNode xpCtrl = xPrint.SelectSingleNode("x:PaperSizeIndex", Xnm);
                if (xpCtrl != null)
                {
                    // A missing or non-numeric PaperSizeIndex ends up as 0 or less and leaves the
                    // paper as it is; positive values are read as PaperKind numbers.
                    int PaperIndex = 0;
                    int.TryParse(xpCtrl.InnerText, out PaperIndex);
                    if (PaperIndex > 0)
                    { Printer.SetPaper((PaperKind)PaperIndex); }//不为空才设置纸张大小

                }
                xpCtrl = xPrint.SelectSingleNode("x:Scale", Xnm);
                if (xpCtrl != null)
                {
                    // The file stores a percentage, so Scale 85 becomes 0.85; text that fails to
                    // parse leaves 0 in PrintSizeBl.
                    float.TryParse(xpCtrl.InnerText, out Printer.PrintSet.PrintSizeBl);
                    Printer.PrintSet.PrintSizeBl = Printer.PrintSet.PrintSizeBl / 100;
                }
            }
        }
        private void GetPageSet()           //取纸张设置P135
        {
            XmlNode xstOptions = Sheet.SelectSingleNode("x:WorksheetOptions", Xnm);
            XmlNode xPageSetup = xstOptions == null ? null : xstOptions.SelectSingleNode("x:PageSetup", Xnm);
            if (xPageSetup != null)
            {
                XmlNode xLayout = xPageSetup.SelectSingleNode("x:Layout", Xnm);
                if (xLayout != null)
                {
                    // Any Orientation value other than Landscape, including a missing attribute,
                    // means portrait.
                    if (XmlFuncClass.GetNodeText(xLayout.Attributes["x:Orientation"]) == "Landscape")  //取方向
                        Printer.pd.DefaultPageSettings.Landscape = true;
                    else
                        Printer.pd.DefaultPageSettings.Landscape = false;
                    //取水平垂直居中
                    if (XmlFuncClass.GetNodeText(xLayout.Attributes["x:CenterHorizontal"]) == "1")
                        Printer.PrintSet.Horizontal = true;
                    else
                        Printer.PrintSet.Horizontal = false;
                    if (XmlFuncClass.GetNodeText(xLayout.Attributes["x:CenterVertical"]) == "1")
                        Printer.PrintSet.Vertical = true;
                    else
                        Printer.PrintSet.Vertical = false;
                    //取起始页码
                    
                    if (xLayout.Attributes["x:StartPageNumber"]!=null)
                    {   //起始页码设
                        // Text that fails to parse leaves 0, which passes the range check below;
                        // -3 or 1500 are reset to 1.
                        int.TryParse(xLayout.Attributes["x:StartPageNumber"].InnerText, out Printer.PrintSet.StartPageNumber);
                        if (Printer.PrintSet.StartPageNumber < 0 | Printer.PrintSet.StartPageNumber > 1000) { Printer.PrintSet.StartPageNumber = 1; }
                    }
                }
                XmlNode xMargins = xPageSetup.SelectSingleNode("x:PageMargins", Xnm);   //取页边距
                if (xMargins !=null)
                {
                    
                    // The file gives margins in inches; GetMagins turns them into hundredths of an
                    // inch, the unit of Margins.
                    Printer.pd.DefaultPageSettings.Margins.Top = GetMagins(xMargins, "x:Top");
                    Printer.pd.DefaultPageSettings.Margins.Bottom = GetMagins(xMargins, "x:Bottom");
                    Printer.pd.DefaultPageSettings.Margins.Left = GetMagins(xMargins, "x:Left");
                    Printer.pd.DefaultPageSettings.Margins.Right = GetMagins(xMargins, "x:Right");
                }
                Printer.PrintSet.Header = GetHeaderFooter(xPageSetup, "x:Header");   //取页眉
                Printer.PrintSet.Footer = GetHeaderFooter(xPageSetup, "x:Footer");   //取页脚
                
            }
        }
        /// <summary>
        /// Multiplies by 100 and rounds with Math.Round's default to-even rule: 0.75 gives 75, and
        /// 0.125 gives 12.5, which rounds to 12. A value that fails to parse gives 0.
        /// </summary>
        private int GetMagins(XmlNode aNode,string MarginName)
        {
            double db = 0;
            double.TryParse(XmlFuncClass.GetNodeText(aNode.Attributes[MarginName]), out db);
            return (int)Math.Round(db * 100, 0);
        }
        /// <summary>
        /// A header or footer element that is absent gives empty text and leaves Margin as the new
        /// object has it.
        /// </summary>
        private myStruct.PageSideType GetHeaderFooter(XmlNode pageNode,string name)
        {
            XmlNode aNode= pageNode.SelectSingleNode(name, Xnm);
            myStruct.PageSideType pType = new myStruct.PageSideType();
            pType.tempText = "";
            if (aNode!=null)
            {
                pType.Margin= GetMagins(aNode, "x:Margin");
                pType.tempText = XmlFuncClass.GetNodeText(aNode.Attributes["x:Data"]);
            }
            return pType;
        }
       
        private void GetReportSet()
        {
           // GetSheet creates this Report node whenever a sheet name was chosen, and GetReportSet
           // relies on that.
           XmlNode myReportNode= GetMyReportNode(Root, "Report");
           XmlNode reportSetNode = GetMyReportNode(myReportNode, "ReportSet");
           if (reportSetNode == null)
           {   //创建节点

               // Row 0 holds the child element names and row 1 the default text for each one,
               // matched by column.
               string[,] NodeNames = new string[,]{{"ReportLb","DataRow","MaxRow","MinRow",
                   "UseTableMaxRow","UseTableMaxCol","PageSumRow","AllSumRow","FormCaption",
                   "CellSingleField"},
                   {"0","0","0","1","0","0","0","0","","1"}};
               reportSetNode = initReportNode(myReportNode, NodeNames, "ReportSet");
           }
           XmlNode aNode = GetMyReportNode(reportSetNode, "ReportLb");
           int reportint = 0;
           // A value that fails to parse becomes 0, which is then cast to the report-type enum.
           int.TryParse(aNode.InnerText,out reportint);
           Printer.PrintSet.ReportSet.ReportLb = (myEnum.MyReportLb)reportint;
           aNode= GetMyReportNode(reportSetNode, "DataRow");
           int.TryParse(aNode.InnerText, out Printer.PrintSet.ReportSet.DataRow);
           // DataRow is at least 1, so the stored default of "0" is read as 1.
           Printer.PrintSet.ReportSet.DataRow = Printer.PrintSet.ReportSet.DataRow > 0 ? Printer.PrintSet.ReportSet.DataRow : 1;
           aNode = GetMyReportNode(reportSetNode, "MaxRow");
           int.TryParse(aNode.InnerText, out Printer.PrintSet.ReportSet.MaxRow);
           aNode = GetMyReportNode(reportSetNode, "MinRow");
           int.TryParse(aNode.InnerText, out Printer.PrintSet.ReportSet.MinRow);
           aNode = GetMyReportNode(reportSetNode, "PageSumRow");
           int.TryParse(aNode.InnerText, out Printer.PrintSet.ReportSet.PageSumRow);
           aNode = GetMyReportNode(reportSetNode, "AllSumRow");
           int.TryParse(aNode.InnerText, out Printer.PrintSet.ReportSet.AllSumRow);
           aNode = GetMyReportNode(reportSetNode, "FormCaption");
        }
        /// <summary>
        /// Builds one element per column of NodeNames, appends the group to theNode and saves the
        /// file right away.
        /// </summary>
        private XmlNode initReportNode(XmlNode theNode,string[,] NodeNames,string name)
        {
            XmlNode reportSetNode = XmlDoc.CreateNode(XmlNodeType.Element, "mySet", name, "urn:FastEasyPrint");
            // GetLength(1) counts the columns, which is the number of names; GetLength(0) would be
            // the two rows.
            for (int i = 0; i < NodeNames.GetLength(1); i++)
            {
                XmlNode aNode = XmlDoc.CreateNode(XmlNodeType.Element, "mySet:" + NodeNames[0, i], "urn:FastEasyPrint");
                aNode.InnerText = NodeNames[1, i];
                reportSetNode.AppendChild(aNode);
            }
            theNode.AppendChild(reportSetNode);
             // As in GetSheet, a failed save (a read-only or locked file) is only reported, and the
             // defaults stay in effect in memory.
             try { XmlDoc.Save(FileName); }
             catch (Exception ep)
             {
                 MessageBox.Show(ep.Message.ToString());
             }
             // The group did not exist before it was appended, so this query returns the element
             // just created.
             return theNode.SelectSingleNode("mySet:" + name, Xnm);
        }
        /// <summary>
        /// Works like GetReportSet, with one group of page-split values under the Report node.
        /// </summary>
        private void GetPageSplit()         //分页设置
        {
            XmlNode myReport = GetMyReportNode(Root, "Report");
            XmlNode myReportSplitSet = GetMyReportNode(myReport, "Split");
            if (myReportSplitSet == null)
            {   //创建节点
                // Defaults: split type 0, with horizontal and vertical spacing of 10.
                string[,] NodeNames = new string[,]{{"PageSplit","hSplitSpacing","vSplitSpacing"},
                                        {"0","10","10"}};
                myReportSplitSet = initReportNode(myReport, NodeNames, "Split");
            }
            int pageSplit = 0;
            int.TryParse(GetMyReportNode(myReportSplitSet, "PageSplit").InnerText, out pageSplit);
            Printer.PrintSet.PageSplit.PageSplit = (myEnum.PageSplitType)pageSplit;
            // A spacing that fails to parse becomes 0.
            int.TryParse (GetMyReportNode(myReportSplitSet, "hSplitSpacing").InnerText, out Printer.PrintSet.PageSplit.hSplitSpacing);
            int.TryParse (GetMyReportNode(myReportSplitSet, "vSplitSpacing").InnerText, out Printer.PrintSet.PageSplit.vSplitSpacing);
        }
        private XmlNode GetOtherSet()
        {
            XmlNode xsOptions = Sheet.SelectSingleNode("x:WorksheetOptions", Xnm);
            XmlNode xDisZero = xsOptions == null ? null : xsOptions.SelectSingleNode("x:DoNotDisplayZeros", Xnm);
            // Zeros are shown unless a DoNotDisplayZeros element is present; the element's content
            // is never read.
            Printer.PrintSet.DisplayZero=xDisZero==null? true:false;
            return null;
        }
        /// <summary>
        /// 取报表节点
        /// </summary>
        /// <param name="theNode">基节点</param>
        /// <param name="NodeName">节点名</param>
        /// <returns></returns>
        private XmlNode GetMyReportNode(XmlNode theNode,string NodeName)
        {
            // Looks only at direct children in the mySet namespace; returns null when no such
            // child exists.
            return theNode.SelectSingleNode("mySet:" + NodeName, Xnm);
        }

        /// <summary>
        /// Assumes OpenXml has run with LoadXlsToPrint true, so the ReportSet and Split groups
        /// exist for SaveReportSet and SaveSplitSet.
        /// </summary>
        public void SavePrintSet()          //保存打印设置
        {
            // WorksheetOptions is created in its own (x) namespace when the worksheet has none.
            XmlNode xstOptions = Sheet.SelectSingleNode("x:WorksheetOptions", Xnm)
                                 ?? Sheet.AppendChild(XmlDoc.CreateElement("WorksheetOptions", Xnm.LookupNamespace("x")));
            SavePageSetup(xstOptions);                                      //保存页边距
            SaveReportSet();                                                //保存报表设置
            SaveSplitSet();                                                 //保存分页设置
            XmlNode xPrint = GetOrCreateNode("x", "Print", xstOptions);
            // An empty ValidPrinterInfo element is made whenever none exists, and its content is
            // not filled.
            GetOrCreateNode("x", "ValidPrinterInfo", xPrint);//默认创建了容器..一般empty

            XmlNode xpCtrl = GetOrCreateNode("x", "PaperSizeIndex", xPrint);
            // Saves the PaperKind number, which GetPrintSet reads back through the same cast.
            xpCtrl.InnerText = ((int)Printer.pd.DefaultPageSettings.PaperSize.Kind).ToString();//保存纸张大小
            xpCtrl = GetOrCreateNode("x", "Scale", xPrint);
            // Turns the factor back into a percentage, so 1 is saved as 100.
            float scale = Printer.PrintSet.PrintSizeBl * 100F;
            xpCtrl.InnerText = scale.ToString();//保存显示比例
            if (Printer.PrintSet.DisplayZero == false)
            { 
                // The element only has to be present; GetOtherSet ignores its content.
                GetOrCreateNode("x", "DoNotDisplayZeros", xstOptions); }
            else
            {
                XmlNode xdisZero = xstOptions.SelectSingleNode("x:DoNotDisplayZeros", Xnm);
                if (xdisZero != null) { xstOptions.RemoveChild(xdisZero); }
            }
            // Unlike the saves made while loading, this one has no try/catch, so an error here
            // reaches the caller.
            XmlDoc.Save(FileName);
        }
        private void SavePageSetup(XmlNode OptionsNode)         //保存页面设置
        {
            // Each level is reused when present and created only when missing, so the other
            // content of PageSetup stays untouched.
            XmlNode xPageSetup = GetOrCreateNode("x", "PageSetup", OptionsNode);
            XmlNode xPageLayout = GetOrCreateNode("x", "Layout", xPageSetup);   //保存打印方向

            // Attributes are written only for values other than the defaults and removed
            // otherwise, so a reload through GetPageSet gives the same state.
            if (Printer.pd.DefaultPageSettings.Landscape)
            { GetOrCreateAttribute("Orientation", xPageLayout, "Landscape"); }
            else
            { DeleteAttribute("x:Orientation", xPageLayout); }
            //保存水平垂直居中
            if (Printer.PrintSet.Horizontal)
            { GetOrCreateAttribute("CenterHorizontal", xPageLayout, "1"); }
            else
            { DeleteAttribute("x:CenterHorizontal", xPageLayout); }
            if (Printer.PrintSet.Vertical)
            { GetOrCreateAttribute("CenterVertical", xPageLayout, "1"); }
            else
            { DeleteAttribute("x:CenterVertical", xPageLayout); }
            // A start page of 1 is the default GetPageSet uses, so the attribute is removed rather
            // than saved.
            if (Printer.PrintSet.StartPageNumber != 1)
            { GetOrCreateAttribute("StartPageNumber", xPageLayout, Printer.PrintSet.StartPageNumber.ToString()); }   //保存起始页数设为1时属性无用，去掉
            else { DeleteAttribute("x:StartPageNumber", xPageLayout); }

            XmlNode xPageMagins = GetOrCreateNode("x", "PageMargins", xPageSetup); //保存页边距
            SaveMagins(xPageMagins);
        }
        private void SaveMagins(XmlNode PageMargins)
        {
            Margins aMargins = Printer.pd.DefaultPageSettings.Margins;
            // Turns hundredths of an inch back into inches: 75 becomes 0.75.
            float tempMaring = aMargins.Bottom / 100F;
            GetOrCreateAttribute("Bottom", PageMargins, tempMaring.ToString());
            tempMaring = aMargins.Left / 100F;
            GetOrCreateAttribute("Left", PageMargins, tempMaring.ToString());
            tempMaring = aMargins.Right / 100F;
            GetOrCreateAttribute("Right", PageMargins, tempMaring.ToString());
            tempMaring = aMargins.Top / 100F;
            GetOrCreateAttribute("Top", PageMargins, tempMaring.ToString());
        }
        /// <summary>
        /// Writes back only the six values GetReportSet reads; the other children of ReportSet keep
        /// their text.
        /// </summary>
        private void SaveReportSet()
        {
            XmlNode myReport = GetMyReportNode(Root, "Report");
            XmlNode reportSetNode = GetMyReportNode(myReport, "ReportSet");

            XmlNode aNode = GetMyReportNode(reportSetNode, "ReportLb");
            aNode.InnerText = ((int)Printer.PrintSet.ReportSet.ReportLb).ToString();
            aNode = GetMyReportNode(reportSetNode, "DataRow");
            aNode.InnerText = Printer.PrintSet.ReportSet.DataRow.ToString();
            aNode = GetMyReportNode(reportSetNode, "MaxRow");
            aNode.InnerText = Printer.PrintSet.ReportSet.MaxRow.ToString();
            aNode = GetMyReportNode(reportSetNode, "MinRow");
            aNode.InnerText = Printer.PrintSet.ReportSet.MinRow.ToString();
            aNode = GetMyReportNode(reportSetNode, "PageSumRow");
            aNode.InnerText =  Printer.PrintSet.ReportSet.PageSumRow.ToString();
            aNode = GetMyReportNode(reportSetNode, "AllSumRow");
            aNode.InnerText = Printer.PrintSet.ReportSet.AllSumRow.ToString();
        }

        private void SaveSplitSet()
        {
            XmlNode myReport = GetMyReportNode(Root, "Report");
            XmlNode myReportSplitSet = GetMyReportNode(myReport, "Split");

                XmlNode aNode = GetMyReportNode(myReportSplitSet, "PageSplit");
                aNode.InnerText = ((int)Printer.PrintSet.PageSplit.PageSplit).ToString();
                aNode = GetMyReportNode(myReportSplitSet, "hSplitSpacing");
                aNode.InnerText = Printer.PrintSet.PageSplit.hSplitSpacing.ToString();
                aNode = GetMyReportNode(myReportSplitSet, "vSplitSpacing");
                aNode.InnerText = Printer.PrintSet.PageSplit.vSplitSpacing.ToString();
        }
        /// <summary>
        /// Looks the child up by prefix; a new child takes the parent's namespace URI, so a later
        /// query with the same prefix finds it when the parent is in that prefix's namespace.
        /// </summary>
        private XmlNode GetOrCreateNode(string prefix,string NodeName, XmlNode ParentNode)
        {
            XmlNode aNode = ParentNode.SelectSingleNode(prefix + ":" + NodeName, Xnm);
            if (aNode == null)
            { 
                aNode = XmlDoc.CreateNode(XmlNodeType.Element,  NodeName, ParentNode.NamespaceURI);
                ParentNode.AppendChild(aNode);
            }
            return aNode;
        }
        private XmlAttribute GetOrCreateAttribute(string attName,XmlNode ParentNode,string value)
        {
            XmlElement aElm = (XmlElement)ParentNode;
            // Sets the attribute by local name in the element's own namespace, updating an
            // existing one or adding a new one.
            aElm.SetAttribute(attName, aElm.NamespaceURI, value);
            return aElm.Attributes[attName];
        }
        private  void DeleteAttribute(string AttName, XmlNode theNode)
        {
            // The lookup uses the qualified name, such as x:Orientation, in the same form
            // GetPageSet reads.
            XmlAttribute aAtt = theNode.Attributes[AttName];
            if (aAtt!=null)
            {
                theNode.Attributes.Remove(aAtt);
            }
        }

        public XmlNamespaceManager Xnm { get { return theXnm; } }
        /// <summary>
        /// Valid only after OpenXml has loaded a document.
        /// </summary>
        public XmlNode Root { get { return theXmldoc.DocumentElement; } }
        public XmlDocument XmlDoc { get { return theXmldoc; } }
        public XmlNode Sheet { get { return theSheet; } }
        public string FileName { get { return theFileName; } }
        public XmlNode StylesNode { get { return theStylesNode; } }
        public string SheetName { get { return theSheetName; } }

        /// <summary>
        /// A small modal window built in code, listing sheet names with one OK button that closes
        /// it.
        /// </summary>
        private class SelectSheetClass
        {
          private XmlNodeList Sheets;
          private Form SelectForm = new Form();
          private ListBox sheetList = new ListBox();
          private Button okButton = new Button();
            public SelectSheetClass(XmlNodeList theSheets)      //构造窗口
            {
                // The form is fully built and filled in the constructor, so Show can display it
                // straight away.
                Sheets = theSheets; SetForm(); FillList();
            }
            private void SetForm()
            {
                //
                // sheetList选择窗体
                // 
                this.sheetList.ItemHeight = 12;
                this.sheetList.Location = new System.Drawing.Point(2,0);
                this.sheetList.Name = "sheetList";
                this.sheetList.Size = new System.Drawing.Size(183, 112);
                this.sheetList.TabIndex = 0;
                // 
                // okButton确定按钮
                // 
                this.okButton.Location = new System.Drawing.Point(56, 118);
                this.okButton.Name = "okButton";
                this.okButton.Size = new System.Drawing.Size(75, 23);
                this.okButton.TabIndex = 1;
                this.okButton.Text = "确定";
                this.okButton.UseVisualStyleBackColor = true;
                this.okButton.Click += new System.EventHandler(this.okButton_Click);
                // 
                // Form2 窗体
                // 
                this.SelectForm.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.SelectForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.SelectForm.ClientSize = new System.Drawing.Size(187, 144);
                this.SelectForm.Controls.Add(this.okButton);
                this.SelectForm.Controls.Add(this.sheetList);
                this.SelectForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                this.SelectForm.MaximizeBox = false;
                this.SelectForm.MinimizeBox = false;
                this.SelectForm.Name = "Form2";
                this.SelectForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.SelectForm.Text = "选择表";
            }
            private void FillList()
            {
                foreach (XmlNode aNode in Sheets)
                {
                    // Each entry is the text of a Name attribute that GetSheet passed in.
                    this.sheetList.Items.Add(aNode.InnerText==null?"":aNode.InnerText);
                }
                // The first sheet is preselected, so closing the window without a choice still
                // returns that name.
                if (this.sheetList.Items.Count > 0) { this.sheetList.SelectedIndex = 0; }
            }
            private void okButton_Click(object sender, EventArgs e)     //退出
            {
                SelectForm.Close();
            }
            public string Show()                                        //窗口运行模态
            {   
                SelectForm.ShowDialog();
                // The selection is read before Dispose, since the controls are disposed together
                // with the form.
                string selText = this.sheetList.Text;
                SelectForm.Dispose();
                return selText;
            }
        }
    }
}
