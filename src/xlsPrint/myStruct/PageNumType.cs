namespace xlsPrint.myStruct
{
    public struct PageNumType
    {
        //开始页
        public int StartPage;
        
        //结束页
        public int EndPage;
        
        //打印全部
        public bool AllPage;
        /// <summary>
        /// 全部页数
        /// </summary>
        public int CountPage;
    }
}
