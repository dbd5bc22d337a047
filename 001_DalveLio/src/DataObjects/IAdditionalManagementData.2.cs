/*
 * Dual COM interface for one typed reference entry. ReferenceNumber crosses COM as CURRENCY, an
 * integer scaled by 10,000, so 12.3456 travels as 123456.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("2B107DC6-5523-4BCF-A27A-B534BE857176")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAdditionalManagementData
    {
        string Type { get; set; }

        string ReferenceText { get; set; }

        decimal ReferenceNumber { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        DateTime ReferenceDate { get; set; }
    }
}
