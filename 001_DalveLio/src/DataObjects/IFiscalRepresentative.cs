/*
 * Identifies a fiscal representative as a firm or a person, with VAT id, fiscal code and an Office
 * for its address.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("242CD091-AF8F-442D-8CF0-3A5C4395F6C3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFiscalRepresentative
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

        string Name { get; set; }

        string Surname { get; set; }
        /// <summary>
        /// Settable, so a client may assign a whole Office rather than fill an existing one.
        /// </summary>
        Office Office { get; set; }
    }
}
