/*
 * Declares the dual COM interface for a withholding tax entry: an amount, a percentage and a
 * payment reason.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
  [ComVisible(true)]
  [Guid("8D23AE4D-E8D3-4702-9FB2-32A58189037E")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IWithholdingTax
  {
    decimal AmountValue
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    /// <summary>
    /// The percentage also uses Currency marshaling, so it keeps at most four decimal places.
    /// </summary>
    decimal PercentageValue
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    string ReasonPayment { get; set; }
  }
}
