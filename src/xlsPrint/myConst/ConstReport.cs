/*
 * Shared constants for report templates: sheet names, regex patterns for placeholder fields, cell
 * spacing, XML namespace names and page-number placeholders.
 */
namespace xlsPrint.myConst
{
    public static class ConstReport
    {
        public const string MyReport = "Report";
        public const string MyReportName = "reportSheetName";
        /// <summary>
        /// Matches a square-bracketed field name of 1 to 30 word characters or CJK ideographs, such
        /// as [amount]; PatternFieldB matches the same names in braces, and PatternFieldChild needs
        /// a digit and a dot first, as in [1.amount].
        /// </summary>
        public const string PatternField = @"\[[\w\u4e00-\u9fa5]{1,30}\]";
        public const string PatternFieldB = @"\{[\w\u4e00-\u9fa5]{1,30}\}";
        public const string PatternFieldChild = @"\[\d\.[\w\u4e00-\u9fa5]{1,30}\]";
    }
    public static class ConstTable
    {
        //单元格距离mm
        public const float CellSapce = 0F;
    }
    public static class ConstXmlns
    {
        public const string xmlns = "xmlns";
        public const string MyNameSpaceA = "mySet";
        public const string MyNameSpaceV = "urn:FastEasyPrint";
        public const string DefaultNs = "root";
    }

    public static class PrintPage
    {
        public const string xh = "行号";
        public const string page = "{页码}";
        public const string pageCount = "{总页数}";
    }
}
