/*
 * Names the document currency by its ISO 4217 code, such as EUR, and how many decimals prices
 * carry; IInvoice.Currency is get-only, so clients set these in place.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("76F43F19-FA3A-4CA0-9C8E-C7D2319D7F0D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICurrency
    {
        /// <summary>
        /// Codice ISO 4217
        /// </summary>
        string Acronym { get; set; }

        /// <summary>
        /// Numero decimali prezzi
        /// </summary>
        int PriceDecimalsNumber { get; set; }
    }
}
