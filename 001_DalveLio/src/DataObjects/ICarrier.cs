/*
 * Identifies the carrier of the goods either as a firm or as a named person, with VAT id, fiscal
 * code, a driving licence number and an Office for its location.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Doveva essere vettore
    /// </summary>
    [ComVisible(true), Guid("832EF5EC-4BDA-4DD3-9696-A648D3A017BE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICarrier
    {
        /// <summary>
        /// PartitaIVA
        /// </summary>
        string VatTaxId { get; set; }

        /// <summary>
        /// CodiceFiscale
        /// </summary>
        string FiscalCode { get; set; }

        /// <summary>
        /// Denominazione
        /// </summary>
        string CompanyName { get; set; }

        /// <summary>
        /// Name and Surname serve a carrier who is a person, and CompanyName serves one that is a
        /// firm.
        /// </summary>
        string Name { get; set; }

        string Surname { get; set; }

        string DrivingLicenseNumber { get; set; }

        Office Office { get; set; }
    }
}
