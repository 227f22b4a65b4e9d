namespace xlsPrint.myEnum
{
    /// <summary>
    /// 单元格类型
    /// </summary>
    public enum CellDataType 
    { 
        /// <summary>单元格为字符串</summary> 
        CellString, 
        /// <summary>单元格为数字</summary> 
        CellNumber,
        /// <summary>单元格为日期时间</summary>     
        CellDate
    }
    /// <summary>
    /// 单元格合并方式
    /// </summary>
    public enum MergeType { 
        /// <summary>
        ///不合并
        /// </summary>
        MergeNo, 
        /// <summary>
        /// 合并起始格
        /// </summary>
        MergeYes_Main,
        /// <summary>
        /// 合并剩余格
        /// </summary>
        MergeYes_other
    }
    /// <summary>
    /// 页面分割类型
    /// </summary>
    public enum PageSplitType { 
        //不分割
        SplitNone,
        //自动分割
        SplitAuto,  
        //手工水平
        SplitHorizontal, 
        //手工垂直
        SplitVertical 
    }
    /// <summary>
    /// 数据对象类型
    /// </summary>
    public enum MyDataSourceLb
    {
        //xml表格
        Table,
        //Grid
        Grid
    }
    /// <summary>
    /// 报表操作类型
    /// </summary>
    public enum MyReportLb
    {
        /// <summary>
        /// 单条记录
        /// </summary>
        SingleRecord,
        /// <summary>
        /// 一张表单的多条记录
        /// </summary>
        OneTableMultiRecord,
        /// <summary>
        /// 单条记录+多条记录表单
        /// </summary>
        SingleMulti
    }
    /// <summary>
    /// 页眉页脚显示位置
    /// </summary>
    public enum vAlignment
    { vTop = 1, Vcenter = 2, vBottom = 3 }
}
