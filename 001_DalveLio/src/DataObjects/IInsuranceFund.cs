/*
 * Describes one pension fund entry: fund code, fund rate, contribution, taxable base, VAT rate and
 * code, and a withholding flag; IInvoice.AddInsuranceFund attaches each entry.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("36822FE3-B9B2-40C9-ADD9-95FE208C6E44")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInsuranceFund
    {
        string Code { get; set; }

        /// <summary>
        /// All four amounts are CURRENCY on the COM side, four decimal places at most.
        /// </summary>
        decimal FundRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal ContributionAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal TaxableAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal VATRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        string VATCode { get; set; }

        bool Withholding { get; set; }
    }
}
