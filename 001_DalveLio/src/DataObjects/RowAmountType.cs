/*
 * Row amount kinds exposed to COM; values start at 1, so zero names no member.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
  [Guid("2A95C048-7310-40CD-A632-D884541A1752")]
  [ComVisible(true)]
  public enum RowAmountType
  {
    [DispId(0)]
    NetAmount=1,
    [DispId(1)]
    DocumentedCharges=2,
    [DispId(2)]
    Advance=3
  }
}
