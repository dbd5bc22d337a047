using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Dual COM interface for a postal address; all fields are strings, so leading zeros in CAP are
    /// kept.
    /// </summary>
    [ComVisible(true)]
    [Guid("A9AC675D-DC2F-4E1D-A25D-8535C2C0E465")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILocation
    {
        /// <summary>
        /// 2.1.2.1.2 - Indirizzo
        /// </summary>
        string Address { get; set; }

        /// <summary>
        /// 2.1.2.1.3 - CAP
        /// </summary>
        string CAP { get; set; }

        /// <summary>
        /// 2.1.2.1.4 - Comune
        /// </summary>
        string City { get; set; }

        /// <summary>
        /// 2.1.2.1.5 - Provincia
        /// </summary>
        string Province { get; set; }

        /// <summary>
        /// 2.1.2.1.6 - Nazione
        /// </summary>
        string CountryISOCode { get; set; }
    }
}
