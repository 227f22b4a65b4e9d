/*
 * Two plain value structs: one pairs names and short codes with display text and a Color, the
 * other holds a worker's name and identifiers.
 */
using System.Drawing;

namespace CyveNia
{
    internal struct KqXiangMuStruct
    {
        public string kqName;
        public short kqCode;
        public string ShowTxt;
        public short cqLb;
        public Color kqColor;
    }
    internal struct WorkerInfoStruct
    {
        public string xm;
        public string kqBh;
        public short dwId;
        public int workerId;
    }
}
