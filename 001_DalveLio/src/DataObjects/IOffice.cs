/*
 * Wraps a Location; every party reaches its address through an Office.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("1C47ED2C-B105-4D55-A223-685696E13807")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOffice
    {
        Location Location { get; set; }
    }
}
