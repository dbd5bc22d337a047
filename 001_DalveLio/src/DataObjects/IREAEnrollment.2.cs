/*
 * Dual COM interface for a register enrolment: office, number and liquidation state as strings,
 * paid-up capital as CURRENCY. An interface sets no values, so the defaults its comments state
 * must come from whatever implements it.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("60FE87F6-3B5F-4798-81EF-6F41AD560141")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IREAEnrollment
    {
        string Office { get; set; }

        string REANumber { get; set; }

        /// <summary>
        /// Capitale Sociale, default: 0.00
        /// </summary>
        decimal PaidUpCapital { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Stato Della Liquidazione, default: LN
        /// </summary>
        string LiquidationState { get; set; }
    }
}
