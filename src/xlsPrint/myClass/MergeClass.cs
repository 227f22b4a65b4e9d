/*
 * Holds a merge type with counts of cells merged across and down.
 */
using xlsPrint.myEnum;

namespace xlsPrint.myClass
{
    public class MergeClass
    {
        public MergeType Merge;
        public int MergeAcross ;
        public int MergeDown ;
    }
}
