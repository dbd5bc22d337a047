/*
 * Dual COM interface for the carrier: tax identifiers, company and personal names, licence number,
 * and a settable Office object the caller can replace whole.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("832EF5EC-4BDA-4DD3-9696-A648D3A017BE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICarrier
    {
        string VatTaxId { get; set; }

        string FiscalCode { get; set; }

        string CompanyName { get; set; }

        string Name { get; set; }

        string Surname { get; set; }

        string DrivingLicenseNumber { get; set; }

        Office Office { get; set; }
    }
}
