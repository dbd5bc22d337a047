/*
 * Records one traceability batch for a row: its code, the quantity from it as a CURRENCY amount,
 * and an expiry date, matching the arguments of IRowDetail.AddBatchDetailDate.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("B219C112-CB56-4F42-9F2D-68EC8F40C326")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBatchDetail
    {
        string Code { get; set; }

        decimal Quantity { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        DateTime ExpiryDate { get; set; }
    }
}
