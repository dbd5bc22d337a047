/*
 * Dual COM interface holding the price currency's acronym and, as a plain int marshaled as a
 * 32-bit COM long, how many decimals prices use.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("76F43F19-FA3A-4CA0-9C8E-C7D2319D7F0D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICurrency
    {
        /// <summary>
        /// 2.1.1.1.2 - BlocchiPrezzi.Divisa
        /// </summary>
        string Acronym { get; set; }

        /// <summary>
        /// 2.1.1.1.4 - BlocchiPrezzi.NoDecPrezzo
        /// </summary>
        int PriceDecimalsNumber { get; set; }
    }
}
