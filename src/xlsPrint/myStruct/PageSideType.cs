namespace xlsPrint.myStruct
{
    /// <summary>
    /// 页眉页脚
    /// </summary>
    public struct PageSideType
    {
        public HeaderFooterValue left, center, right;
        /// <summary>
        /// 上右空白      左下
        /// </summary>
        public int Margin;
        public string tempText;
    }
}
