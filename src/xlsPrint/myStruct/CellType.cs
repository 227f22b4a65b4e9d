using xlsPrint.myEnum;

namespace xlsPrint.myStruct 
{
    /// <summary>
    /// 单元格类型
    /// </summary>
    public struct CellType
    {
        public string Text, StyleId,Formula;
        public CellDataType DataType;//单元格文字类型
        /// <summary>
        /// Index of the merge group this cell belongs to.
        /// </summary>
        public int MergeIndex;//合并格序号
    }
}
