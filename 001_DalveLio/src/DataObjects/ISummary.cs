/*
 * Declares the dual COM interface for a tax summary: the rate, the taxable and rounding amounts,
 * the tax amount, the code and description, and a list of charges. Charges has no setter, so
 * callers using this interface can add entries only through AddCharge.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
  [Guid("6A11061E-60BA-4812-8179-F3AC1BF5A51B")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface ISummary
  {
    /// <summary>
    /// Currency marshaling sends the value as a 64-bit integer scaled by 10,000, so only four
    /// decimal places cross COM.
    /// </summary>
    decimal TaxRate
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    decimal TaxableAmount
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    decimal RoundingTaxableAmount
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    decimal TaxAmount
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    string TaxCode { get; set; }

    string TaxDescription { get; set; }

    Charge[] Charges { get; }

    void AddCharge(ChargeType chargeType, string code, string description, [MarshalAs(UnmanagedType.Currency)] decimal amount, [MarshalAs(UnmanagedType.Currency)] decimal taxRate, string taxCode);
  }
}
