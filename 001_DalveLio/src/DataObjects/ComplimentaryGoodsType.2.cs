/*
 * Three COM-visible modes numbered from 1, so a default 0 matches none of OnlyTaxable, Full or
 * Free.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("692FCBD6-25C6-4985-8188-17A8C44BEEAA")]
    public enum ComplimentaryGoodsType
    {
        [DispId(0)]
        OnlyTaxable = 1,

        [DispId(1)]
        Full = 2,

        [DispId(2)]
        Free = 3,
    }
}
