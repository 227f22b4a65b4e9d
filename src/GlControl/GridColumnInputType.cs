/*
 * Fixed codes 0 through 10 name the input kinds a grid column can take, from numeric and percent
 * to text, combo, bool and date forms.
 */
using System;

namespace GlControl
{
    public enum GridColumnInputType
    {
        intCol = 0,
        Single = 1,
        Double = 2,
        Decimal = 3,
        PercentCol = 4,
        TextColumm = 5,
        comboCol = 6,
        BoolCol = 7,
        DateColumn = 8,
        yyyymmColumn = 9,
        hhmmColumn = 10
    }
}
