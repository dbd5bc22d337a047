/*
 * None takes 0 and is also the default, so a field that was never assigned reads as None. The
 * numbers 1 to 3 are what COM callers pass for the other kinds.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// The 4 kind of tax chargeability, this can be defined once both on the Invoice or at RowDetail level
	/// Tipo di esigibilità dell'IVA
	/// </summary>
    [Guid("15E2CF67-ABFE-4AA3-841F-59828AE4F531")]
    [ComVisible(true)]
    public enum ChargeabilityTaxTypes
    {
        [DispId(0)]
        None = 0,
        [DispId(1)]
        Immediate = 1,
        [DispId(2)]
        Deferred = 2,
        [DispId(3)]
        SplitPayment = 3
    }
}
