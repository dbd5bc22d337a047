/*
 * Holds one discount or surcharge entry: a Type text, the VAT rate it relates to and its amount.
 * IInvoice.AddDiscountIncrease attaches it to the header.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// TaxRate and Amount cross COM as CURRENCY, so 22 or 10.5 pass exactly while digits past the
    /// fourth decimal do not.
    /// </summary>
    [ComVisible(true), Guid("3656CD7D-CFE8-46BC-AB25-6AA497CD2931")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDiscountIncrease
    {
        /// <summary>
        /// Tipo
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// AliquotaIVA
        /// </summary>
        decimal TaxRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Importo
        /// </summary>
        decimal Amount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

    }
}
