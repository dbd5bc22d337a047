/*
 * Identifies an intermediary as a firm or a person, with VAT id, fiscal code and an Office.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("407193AD-EFC0-45AA-AE5B-524047FF1680")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIntermediary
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
        /// Get-only here, unlike on the carrier and fiscal representative, so a COM client fills
        /// the returned Office and cannot assign a new one.
        /// </summary>
        Office Office { get; }
    }
}
