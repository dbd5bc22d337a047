/*
 * Splits an address into street, street number, postal code, city, province and nation, all as
 * text; unlike ILocation it keeps the street number separate.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("79B708CD-052A-4339-816A-E11FE3E55817")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IReturnedAddress
    {
        string Address { get; set; }
        string StreetNumber { get; set; }
        string PostalCode { get; set; }
        string City { get; set; }
        string Province { get; set; }
        string Nation { get; set; }
    }
}
