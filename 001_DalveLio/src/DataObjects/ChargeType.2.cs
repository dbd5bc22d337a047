/*
 * Charge kinds exposed to COM, valued 1 to 6 with dispatch ids 0 to 5; a zero-initialised field
 * holds 0, which names no member.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("04E95DED-2A57-4949-87C2-8963E77688CB")]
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
