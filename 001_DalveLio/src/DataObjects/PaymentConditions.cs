/*
 * Payment conditions exposed to COM; values start at 1, so zero names no member.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
  [ComVisible(true)]
  [Guid("F18E61F4-6DD4-4BE1-B19D-36DED87E3BE6")]
  public enum PaymentConditions
  {
    [DispId(0)]
    PayByInstalments=1,
    [DispId(1)]
    PaymentInFull=2,
    [DispId(2)]
    AdvancePayment=3
  }
}
