/*
 * COM callers pass the numeric values 1 to 6, not the DispIds 0 to 5. Because no member is 0,
 * default(ChargeType) matches no member, and code reading an unassigned field must allow for that.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Defines all the possibly kind of other charges and adjustments: Tipo di altro contributo e altre rettifiche
	/// </summary>
    [Guid("04E95DED-2A57-4949-87C2-8963E77688CB")]
    [ComVisible(true)]
    public enum ChargeType
    {
        [DispId(0)]
        AdditionalCharges = 1,
        [DispId(1)]
        TransportCharges = 2,
        [DispId(2)]
        CollectionCharges = 3,
        [DispId(3)]
        StampDutyFree = 4,
        [DispId(4)]
        StampDutyArt15 = 5,
        [DispId(5)]
        DocumentedCharges = 6,
    }
}
