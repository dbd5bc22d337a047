/*
 * Dual COM interface for the fiscal representative's identifiers and names, matching the carrier's
 * fields minus the licence number; its Office object can be replaced through the setter.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("242CD091-AF8F-442D-8CF0-3A5C4395F6C3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFiscalRepresentative
    {
        string VatTaxId { get; set; }

        string FiscalCode { get; set; }

        string CompanyName { get; set; }

        string Name { get; set; }

        string Surname { get; set; }

        Office Office { get; set; }
    }
}
