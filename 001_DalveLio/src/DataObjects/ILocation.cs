/*
 * Holds a postal address as street, CAP, city, province and country ISO code, all as text, so a
 * code with leading zeros such as 00100 survives.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("A9AC675D-DC2F-4E1D-A25D-8535C2C0E465")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILocation
    {
        string Address { get; set; }
        string CAP { get; set; }
        string City { get; set; }
        string Province { get; set; }

        string CountryISOCode { get; set; }
    }
}
