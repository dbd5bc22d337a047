/*
 * Holds the VAT chargeability choice for the document and a flag marking it as zero, both readable
 * and writable from COM.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("A7096566-A3C6-4BDC-AA94-92FA7783C1B9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAccountingReason
    {
        ChargeabilityTaxTypes ChargeabilityTax { get; set; }
        bool ChargeabilityTaxZero { get; set; }
    }
}
