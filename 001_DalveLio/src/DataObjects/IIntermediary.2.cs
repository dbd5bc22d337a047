/*
 * Dual COM interface for the intermediary's identifiers and names. Unlike the carrier's, its
 * Office is get-only, so callers fill in the object the getter returns.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("407193AD-EFC0-45AA-AE5B-524047FF1680")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIntermediary
    {
        string VatTaxId { get; set; }

        string FiscalCode { get; set; }

        string CompanyName { get; set; }

        string Name { get; set; }

        string Surname { get; set; }

        Office Office { get; }

    }
}
