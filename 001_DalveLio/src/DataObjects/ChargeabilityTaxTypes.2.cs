using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// None is the zero default, so an unset property reads as not specified rather than immediate.
    /// </summary>
    [ComVisible(true)]
    [Guid("15E2CF67-ABFE-4AA3-841F-59828AE4F531")]
    public enum ChargeabilityTaxTypes
    {
        /// <summary>
        /// Non specificato (valore predefinito)
        /// </summary>
        [DispId(0)]
        None = 0,

        /// <summary>
        /// Esigibilita' immediata
        /// </summary>
        [DispId(1)]
        Immediate = 1,

        /// <summary>
        /// Esigibilita' differita
        /// </summary>
        [DispId(2)]
        Deferred = 2,
        
        /// <summary>
        /// Scissione dei pagamenti (Ex 'iva in base a esigibilita')
        /// </summary>
        [DispId(3)]
        SplitPayment = 3
    }
}
