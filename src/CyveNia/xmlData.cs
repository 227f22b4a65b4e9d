/*
 * Reads and writes the XML files kept under kqInit.DataPath: grid column definitions, holiday
 * templates, holiday names and holiday data grouped per year. The constructor builds the four file
 * paths and loads the column file into the static GridColsXml. GetMainColHeader then fills
 * DefineMainColHeader and ColNameHeaderDict, which GetSheetColHeaders reads, so it has to run
 * first. Each holiday method loads its file afresh on every call, and each save rebuilds the
 * affected elements and writes the whole file through SaveXml. The two Check methods collect one
 * message per failing row and return what FunctionsClass.ShowErrForm gives for that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

namespace CyveNia
{
    class xmlData
    {
        public static xmlData MainXml;

        /// <summary>
        /// Each path is a plain concatenation, so DataPath needs its trailing separator for the
        /// files to land inside that folder.
        /// </summary>
        public string xml_GridCols;
        public string xml_HolidayTemplateName;
        public string xml_HolidayDataName;
        public string xml_HdNamesDataName;

        /// <summary>
        /// Maps placeholder tokens such as "{bh}" to header text. It stays null until
        /// GetMainColHeader runs.
        /// </summary>
        public static Dictionary<string, string> ColNameHeaderDict;
        /// <summary>
        /// Static, so all instances share one tree, and constructing another xmlData reloads it.
        /// </summary>
        public static XElement GridColsXml;

        public xmlData()
        {
            xml_GridCols = kqInit.DataPath + "GridCols.xml";

            xml_HolidayTemplateName = kqInit.DataPath + "HolidayTemplate.xml";
            xml_HolidayDataName = kqInit.DataPath + "HolidayData.xml";
            xml_HdNamesDataName = kqInit.DataPath + "HolidayNames.xml";

            // XElement.Load throws on a missing or malformed file, so construction fails with it.
            LoadGridColsXml();

        }

        public void LoadGridColsXml()
        {
            GridColsXml = XElement.Load(xml_GridCols);
        }

        /// <summary>
        /// xml的基础函数
        /// </summary>
        public static bool SaveXml(XElement xml, string xmlFileName)
        {
            // On any failure a message box is shown and false is returned. Both save methods in
            // this class discard the result, so the box is the only sign of a failed write.
            bool ret = false;
            try
            {
                xml.Save(xmlFileName);
                ret = true;
            }
            catch (Exception err)
            {
                MessageBox.Show("出现错误:" + err.Message);
            }
            return ret;
        }

        public void GetMainColHeader()
        {
            // Requires a MainColHeader element. For each header, a missing or empty child makes
            // GetElementValue return null or "", and the current DefineMainColHeader value is kept
            // as the default.
            XElement grid = GridColsXml.Element("MainColHeader");
            string tempValue;

            tempValue = xmlFunction.GetElementValue(grid.Element("bh"));
            DefineMainColHeader.Col_bh = string.IsNullOrEmpty(tempValue) ? DefineMainColHeader.Col_bh : tempValue;
            tempValue = xmlFunction.GetElementValue(grid.Element("xm"));
            DefineMainColHeader.Col_xm = string.IsNullOrEmpty(tempValue) ? DefineMainColHeader.Col_xm : tempValue;
            tempValue = xmlFunction.GetElementValue(grid.Element("dw"));
            DefineMainColHeader.Col_dw = string.IsNullOrEmpty(tempValue) ? DefineMainColHeader.Col_dw : tempValue;
            tempValue = xmlFunction.GetElementValue(grid.Element("datetime"));
            DefineMainColHeader.Col_dateTime = string.IsNullOrEmpty(tempValue) ? DefineMainColHeader.Col_dateTime : tempValue;
            tempValue = xmlFunction.GetElementValue(grid.Element("date"));
            DefineMainColHeader.Col_date = string.IsNullOrEmpty(tempValue) ? DefineMainColHeader.Col_date : tempValue;
            tempValue = xmlFunction.GetElementValue(grid.Element("time"));
            DefineMainColHeader.Col_time = string.IsNullOrEmpty(tempValue) ? DefineMainColHeader.Col_time : tempValue;

            // A new dictionary on each call lets repeated calls succeed; adding the same keys into
            // the old one would throw on duplicates.
            ColNameHeaderDict = new Dictionary<string, string>();
            ColNameHeaderDict.Add("{bh}", DefineMainColHeader.Col_bh);
            ColNameHeaderDict.Add("{xm}", DefineMainColHeader.Col_xm);
            ColNameHeaderDict.Add("{dw}", DefineMainColHeader.Col_dw);
            ColNameHeaderDict.Add("{datetime}", DefineMainColHeader.Col_dateTime);
            ColNameHeaderDict.Add("{date}", DefineMainColHeader.Col_date);
            ColNameHeaderDict.Add("{time}", DefineMainColHeader.Col_time);
        }

        public List<string> GetSheetsName(int theType)
        {
            List<string> nameLst = new List<string>();
            XElement sheets = GridColsXml.Element("sheets");
            // Sheets are matched by comparing their type attribute text with theType.ToString();
            // an element without that attribute makes .Value throw. Names come back in document
            // order, and a sheet with no name element adds null.
            foreach (XElement x1 in from x in sheets.Elements() where x.Attribute("type").Value == theType.ToString() select x)
            {
                nameLst.Add(xmlFunction.GetElementValue(x1.Element("name")));
            }
            return nameLst;
        }

        /// <summary>
        /// index counts only sheets of the given type, in the same document order as GetSheetsName,
        /// so a position in that list selects the matching sheet here. The result is null when
        /// index is past the last sheet or cols is empty.
        /// </summary>
        public string[] GetSheetColHeaders(int theType, int index)
        {
            string[] strArr = null;

            XElement sheets = GridColsXml.Element("sheets");
            int n = 0;
            foreach (XElement x1 in from x in sheets.Elements() where x.Attribute("type").Value == theType.ToString() select x)
            {
                if (n == index)
                {
                    string cols = xmlFunction.GetElementValue(x1.Element("cols"));
                    if (cols != "")
                    {
                        // Commas split the list and empty pieces are dropped. Known tokens are
                        // swapped for header text and anything else is kept as written; for
                        // example, "{bh},{xm},备注" gives the Col_bh text, the Col_xm text and "备注".
                        // ColNameHeaderDict must already be filled.
                        strArr = cols.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        for(int i=0; i<strArr.Length; i++)
                        {
                            if (ColNameHeaderDict.ContainsKey(strArr[i]))
                            {
                                strArr[i] = ColNameHeaderDict[strArr[i]];
                            }
                        }
                    }
                }
                n++;
            }
            return strArr;
        }

        //================= 节日相关=============================

        /// <summary>
        /// 从xml里加载节假日模板数据
        /// </summary>
        /// <returns>模板数据</returns>
        public List<HolidayTemplateData> GetHolidayTemplateData()
        {
            // Each call reloads the file with no caching, so edits on disk show up on the next
            // call.
            XElement grid = XElement.Load(xml_HolidayTemplateName);
            List<HolidayTemplateData> retLst = new List<HolidayTemplateData>();
            bool nongliYn;
            foreach (XElement x1 in grid.Elements())
            {
                // Convert.ToInt32 returns 0 for a null string, so a missing NongLiYn element reads
                // as false. Non-numeric text throws FormatException.
                nongliYn = ((Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("NongLiYn"))) > 0) ? true : false);
                HolidayTemplateData dtd = new HolidayTemplateData();

                dtd.Name = xmlFunction.GetElementValue(x1.Element("Name"));
                dtd.NongLiYn = nongliYn;
                // Missing month or day elements likewise read as 0.
                dtd.StartMon = Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("StartMon")));
                dtd.StartDay = Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("StartDay")));
                dtd.EndMon = Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("EndMon")));
                dtd.EndDay = Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("EndDay")));

                retLst.Add(dtd);
            }
            return retLst;
        }

        /// <summary>
        /// 从文件加载节假日名称数据
        /// </summary>
        /// <returns>节假日名称的数据</returns>
        public List<HdNamesData> GetHdNamesData()
        {
            bool nongliYn;
            XElement grid = XElement.Load(xml_HdNamesDataName);
            List<HdNamesData> retLst = new List<HdNamesData>();
            foreach (XElement x1 in grid.Elements())
            {
                nongliYn = ((Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("NongLiYn"))) > 0) ? true : false);
                HdNamesData dtd = new HdNamesData();
                dtd.NongLiYn = nongliYn;
                dtd.Name = xmlFunction.GetElementValue(x1.Element("Name"));
                dtd.Mon = Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("Mon")));
                dtd.Day = Convert.ToInt32(xmlFunction.GetElementValue(x1.Element("Day")));

                retLst.Add(dtd);
            }
            return retLst;
        }

        /// <summary>
        /// 从xml里加载节假日数据
        /// </summary>
        /// <param name="theYear">年份</param>
        /// <returns>节假日数据</returns>
        public List<HolidayData> GetHolidayData(int theYear)
        {
            XElement grid = XElement.Load(xml_HolidayDataName);
            // Each year lives in its own child element, for example "year_2024".
            string xmlEl1 = "year_" + theYear.ToString();
            XElement yearData = grid.Element(xmlEl1);
            // A year with no element gives null rather than an empty list; an existing but empty
            // year element gives an empty list.
            if (yearData != null)
            {
                List<HolidayData> retLst = new List<HolidayData>();
                foreach (XElement x1 in yearData.Elements())
                {
                    HolidayData dtd = new HolidayData();

                    dtd.Name = xmlFunction.GetElementValue(x1.Element("Name"));
                    // The child names hsd, hed, lsd, led and txd1 to txd3 match the names
                    // SaveHolidayData writes, so the two methods round-trip each field.
                    dtd.HolidayStartDate = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("hsd")));
                    dtd.HolidayEndDate = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("hed")));
                    dtd.LegalStartDate = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("lsd")));
                    dtd.LegalEndDate = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("led")));
                    dtd.TiaoXiuDate1 = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("txd1")));
                    dtd.TiaoXiuDate2 = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("txd2")));
                    dtd.TiaoXiuDate3 = FunctionsClass.GetDateFromString(xmlFunction.GetElementValue(x1.Element("txd3")));

                    retLst.Add(dtd);
                }
                return retLst;
            }
            return null;
        }

        /// <summary>
        /// 保存节假日数据
        /// </summary>
        /// <param name="theYear">年份</param>
        /// <param name="dataLst">数据</param>
        public void SaveHolidayData(int theYear, List<HolidayData> dataLst)
        {
            // Only the chosen year's element is replaced; other years in the file are kept.
            // RemoveAll clears both the children and the attributes of an existing year.
            XElement grid = XElement.Load(xml_HolidayDataName);
            string xmlEl1 = "year_" + theYear.ToString();
            XElement yearData = grid.Element(xmlEl1);
            if (yearData == null)
            {
                grid.Add(new XElement(xmlEl1));
                yearData = grid.Element(xmlEl1);
            }
            else
            {
                yearData.RemoveAll();
            }
            // Row 0 holds the element names and row 1 holds the values, which are overwritten for
            // each record. The days field has no column, so it is not stored.
            string[,] strArr = new string[2, 8] { { "Name", "hsd", "hed", "lsd", "led", "txd1", "txd2", "txd3" }, { "", "", "", "", "", "", "", "" } };
            foreach (HolidayData data in dataLst)
            {
                strArr[1, 0] = data.Name;
                strArr[1, 1] = FunctionsClass.GetStringFromDate(data.HolidayStartDate);
                strArr[1, 2] = FunctionsClass.GetStringFromDate(data.HolidayEndDate);
                strArr[1, 3] = FunctionsClass.GetStringFromDate(data.LegalStartDate);
                strArr[1, 4] = FunctionsClass.GetStringFromDate(data.LegalEndDate);
                strArr[1, 5] = FunctionsClass.GetStringFromDate(data.TiaoXiuDate1);
                strArr[1, 6] = FunctionsClass.GetStringFromDate(data.TiaoXiuDate2);
                strArr[1, 7] = FunctionsClass.GetStringFromDate(data.TiaoXiuDate3);

                // The reader iterates all children of the year, so the "row" name itself is never
                // checked when loading.
                XElement x1 = new XElement("row");
                for (int c = 0; c < 8; c++)
                {
                    x1.Add(new XElement(strArr[0, c], strArr[1, c]));
                }
                yearData.Add(x1);
            }
            SaveXml(grid, xml_HolidayDataName);
        }

        /// <summary>
        /// 检查输入数据
        /// </summary>
        /// <param name="dataLst">用户的输入数据</param>
        /// <param name="currentYear">当前选中的年份</param>
        /// <returns>错误信息</returns>
        public bool CheckHolidayData(List<HolidayData> dataLst, int currentYear)
        {
            // Rows are reported 1-based. Every problem in a row is appended to one message, and
            // the message is kept only if something was added after the title. Name must be
            // non-null, since Trim is called on it.
            List<string> errLst = new List<string>();
            string errMsg;
            string errTitle;

            for (int i = 0; i < dataLst.Count; i++)
            {
                HolidayData data = dataLst[i];
                errTitle = "第" + (i + 1).ToString() + "行: ";
                errMsg = errTitle;
                if (string.IsNullOrEmpty(data.Name.Trim()))
                {
                    errMsg += " 未输入节假日名称";
                }
                // days is a plain field that is never derived from the dates in this class, so its
                // value is whatever the caller set.
                if (data.days <= 0)
                {
                    errMsg += " 休假开始、结束日期不正确 ";
                }
                // Equal start and end dates pass, so a single-day legal holiday is allowed.
                if (data.LegalEndDate < data.LegalStartDate)
                {
                    errMsg += " 法定节假日开始、结束日期不正确 ";
                }

                // The four main dates must all fall in currentYear, so one still at its MinDate
                // default fails. A TiaoXiu date left at MinDate counts as unset and is exempt from
                // the year check.
                if ((data.HolidayStartDate.Year != currentYear) || (data.HolidayEndDate.Year != currentYear)
                    || (data.LegalStartDate.Year != currentYear) || (data.LegalEndDate.Year != currentYear)
                     || (data.TiaoXiuDate1 != FunctionsClass.MinDate && data.TiaoXiuDate1.Year != currentYear)
                     || (data.TiaoXiuDate2 != FunctionsClass.MinDate && data.TiaoXiuDate2.Year != currentYear)
                    || (data.TiaoXiuDate3 != FunctionsClass.MinDate && data.TiaoXiuDate3.Year != currentYear)
                    )
                {
                    errMsg += " 日期非本年度";
                }
                if (errMsg != errTitle)
                {
                    errLst.Add(errMsg);
                }
            }
            return FunctionsClass.ShowErrForm(errLst);
        }

        /// <summary>
        /// 自动填写数据
        /// </summary>
        /// <param name="dataLst">用于填写数据</param>
        /// <param name="currentYear">当前填写的年份</param>
        public void AutoWriteHolidayData(List<HolidayData> dataLst, int currentYear)
        {
            if (dataLst.Count > 0)
            {
                // The prompt appears only when there is data to lose. Answering No leaves the list
                // untouched, and Yes clears the caller's own list object in place.
                DialogResult dr = MessageBox.Show("自动填写将清空当前数据,是否继续?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dr == DialogResult.No)
                {
                    return;
                }
                dataLst.Clear();
            }
            // The templates are fresh copies from the file, so the month and day overwrites below
            // never reach disk.
            List<HolidayTemplateData> hdr = GetHolidayTemplateData();
            foreach (HolidayTemplateData t1 in hdr)
            {
                HolidayData newHoliday = new HolidayData();
                newHoliday.Name = t1.Name;
                // Lunar start and end are converted using currentYear as the lunar year. If a
                // conversion gives MinDate, the lunar month and day are used unchanged as
                // Gregorian values. Only month and day are taken, so a result that falls early in
                // the next Gregorian year is still built inside currentYear below.
                if (t1.NongLiYn)
                {
                    DateTime t2 = exCaldendar.NongLiToSolar(currentYear, t1.StartMon, t1.StartDay);
                    if (t2 != FunctionsClass.MinDate)
                    {
                        t1.StartMon = t2.Month;
                        t1.StartDay = t2.Day;
                    }
                    t2 = exCaldendar.NongLiToSolar(currentYear, t1.EndMon, t1.EndDay);
                    if (t2 != FunctionsClass.MinDate)
                    {
                        t1.EndMon = t2.Month;
                        t1.EndDay = t2.Day;
                    }
                }
                // Only an exact name match is recognised. The computed day replaces both start and
                // end day, while the template months stay.
                if (newHoliday.Name == "清明节")
                {
                    int qmDay = exCaldendar.GetQingMingDay(currentYear);
                    t1.StartDay = qmDay;
                    t1.EndDay = qmDay;
                }
                // new DateTime throws ArgumentOutOfRangeException for an invalid month or day, for
                // example a 0 read from a missing template element.
                newHoliday.HolidayStartDate = new DateTime(currentYear, t1.StartMon, t1.StartDay);
                newHoliday.HolidayEndDate = new DateTime(currentYear, t1.EndMon, t1.EndDay);

                // The legal range starts equal to the holiday range. The TiaoXiu dates and days
                // keep their defaults.
                newHoliday.LegalStartDate = newHoliday.HolidayStartDate;
                newHoliday.LegalEndDate = newHoliday.HolidayEndDate;

                dataLst.Add(newHoliday);
            }
        }

        /// <summary>
        /// 保存节假日名称数据
        /// </summary>
        /// <param name="DataLst">数据</param>
        public void SaveHdNamesData(List<HdNamesData> DataLst)
        {
            // RemoveAll empties the root, attributes included, so the file ends up holding exactly
            // DataLst.
            XElement hndXml = XElement.Load(xml_HdNamesDataName);
            hndXml.RemoveAll();

            foreach (HdNamesData hnd in DataLst)
            {
                XElement x1 = new XElement("row");
                // Written as 1 or 0, which the reader's "> 0" test turns back into the flag.
                int nongLiYn = hnd.NongLiYn == true ? 1 : 0;
                x1.Add(
                    new XElement("Name", hnd.Name),
                    new XElement("Mon", hnd.Mon),
                    new XElement("Day", hnd.Day),
                    new XElement("NongLiYn", nongLiYn)
                );
                hndXml.Add(x1);
            }
            SaveXml(hndXml, xml_HdNamesDataName);
        }

        /// <summary>
        /// Same row-message scheme as CheckHolidayData. With no year known, 29 February is
        /// accepted, and day 31 is rejected only for months 4, 6, 9 and 11.
        /// </summary>
        public bool CheckHdNamesData(List<HdNamesData> DataLst)
        {
            List<string> errLst = new List<string>();
            string errMsg;
            string errTitle;
            for (int i = 0; i < DataLst.Count; i++)
            {
                HdNamesData data = DataLst[i];
                errTitle = "第" + (i + 1).ToString() + "行: ";
                errMsg = errTitle;
                if (string.IsNullOrEmpty(data.Name.Trim()))
                {
                    errMsg += " 未输入节假日名称";
                }
                if (data.Mon < 1 || data.Mon > 12)
                {
                    errMsg += " 月份不正确";
                }
                if (data.Day > 29 && data.Mon == 2)
                {
                    errMsg += " 2月没有 " + data.Day.ToString();
                }
                else if (data.Day == 31)
                {
                    if (data.Mon == 4 || data.Mon == 6 || data.Mon == 9 || data.Mon == 11)
                    {
                        errMsg += " " + data.Mon.ToString() + "月没有 " + data.Day.ToString();
                    }
                }
                if (errMsg != errTitle)
                {
                    errLst.Add(errMsg);
                }
            }
            return FunctionsClass.ShowErrForm(errLst);
        }

        /// <summary>
        /// Month and day are lunar when NongLiYn is set; AutoWriteHolidayData overwrites them in
        /// place with Gregorian values.
        /// </summary>
        public class HolidayTemplateData
        {
            public string Name;
            public bool NongLiYn;
            public int StartMon;
            public int StartDay;
            public int EndMon;
            public int EndDay;

            public HolidayTemplateData() { }

            public HolidayTemplateData(string _name, int _startMon, int _startDay, int _endMon, int _endDay, bool _nongLiYn = false)
            {
                Name = _name;
                StartMon = _startMon;
                StartDay = _startDay;
                EndMon = _endMon;
                EndDay = _endDay;
                NongLiYn = _nongLiYn;
            }
        }
        public class HolidayData
        {
            public string Name;
            /// <summary>
            /// MinDate marks a date as unset, and CheckHolidayData relies on that for the TiaoXiu
            /// dates.
            /// </summary>
            public DateTime HolidayStartDate = FunctionsClass.MinDate;
            public DateTime HolidayEndDate = FunctionsClass.MinDate;
            public DateTime LegalStartDate = FunctionsClass.MinDate;
            public DateTime LegalEndDate = FunctionsClass.MinDate;
            public DateTime TiaoXiuDate1 = FunctionsClass.MinDate;
            public DateTime TiaoXiuDate2 = FunctionsClass.MinDate;
            public DateTime TiaoXiuDate3 = FunctionsClass.MinDate;

            /// <summary>
            /// Neither read from nor written to the XML in this file.
            /// </summary>
            public int days;

            public HolidayData() { }
        }

        /// <summary>
        /// One named date per row of the names file; Mon and Day are lunar when NongLiYn is set.
        /// </summary>
        public class HdNamesData
        {
            public string Name;
            public bool NongLiYn;
            public int Mon;
            public int Day;

            public HdNamesData() { }
        }
    }

    static class xmlFunction
    {
        /// <summary>
        /// 取得XElement的值，可处理没有该元素的情况
        /// </summary>
        /// <param name="el">XElement</param>
        /// <returns>值</returns>
        public static string GetElementValue(this XElement el)
        {
            if (el != null)
                return el.Value;
            return null;
        }
    }
}
