/*
 * Row detail kinds exposed to COM, valued 1 to 5 while their DispIds run 0 to 4; zero names no
 * member.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{ 
  [ComVisible(true)]
  [Guid("0C3727FB-9147-4C5B-9BB5-B74B584F0CAF")]
  public enum RowDetailTypes
  {
    [DispId(0)]
    GoodsAndServices=1,
    [DispId(1)]
    Descriptive=2,
    [DispId(2)]
    Comment=3,
    [DispId(3)]
    Forfait=4,
    [DispId(4)]
    OutOfStock=5
  }
}
