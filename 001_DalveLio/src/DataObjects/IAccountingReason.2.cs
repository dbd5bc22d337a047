/*
 * Dual COM interface pairing the tax chargeability choice, whose zero value is None, with a
 * separate boolean flag.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("A7096566-A3C6-4BDC-AA94-92FA7783C1B9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAccountingReason
    {
        ChargeabilityTaxTypes ChargeabilityTax { get; set; }

        bool ChargeabilityTaxZero { get; set; }
    }
}
