/*
 * Holds a company's REA enrollment: office, REA number, paid-up capital as a CURRENCY amount,
 * liquidation state and shareholder data, all text except the capital.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("60FE87F6-3B5F-4798-81EF-6F41AD560141")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IREAEnrollment
    {
        string Office { get; set; }
        string REANumber { get; set; }

        decimal PaidUpCapital { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        string LiquidationState { get; set; }
        string Shareholder { get; set; }
    }
}
