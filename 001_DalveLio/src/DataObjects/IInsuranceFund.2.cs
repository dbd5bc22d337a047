/*
 * Dual COM interface for one insurance-fund line: a code, four amounts marshaled as CURRENCY, a
 * VAT code string and a withholding flag.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("36822FE3-B9B2-40C9-ADD9-95FE208C6E44")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInsuranceFund
    {
        string Code { get; set; }

        /// <summary>
        /// Rates and amounts alike are fixed-point CURRENCY on the COM side with four decimals, so
        /// a rate of 4.00 passes as the integer 40000.
        /// </summary>
        decimal FundRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal ContributionAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal TaxableAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal VATRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        string VATCode { get; set; }

        bool Withholding { get; set; }
    }
}
