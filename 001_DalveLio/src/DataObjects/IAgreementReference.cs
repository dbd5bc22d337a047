/*
 * Describes one agreement (convenzione) the invoice refers to, by number, line, serial, date,
 * order code, CUP and CIG, all text but the date. It also lists the invoice rows it covers.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("D0AAE0A8-0F8E-4F90-8517-A986B2790F30")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAgreementReference
    {
        /// <summary>
        /// IdentificativoConvenzione
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// NumeroLineaConvenzione
        /// </summary>
        string RowNumber { get; set; }

        /// <summary>
        /// AlfanumericoConvenzione
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// CodiceCommessaConvenzione
        /// </summary>
        string ConventionOrderCode { get; set; }

        /// <summary>
        /// CodiceCUPConvenzione
        /// </summary>
        string CUP { get; set; }

        /// <summary>
        /// CodiceCIGConvenzione
        /// </summary>
        string CIG { get; set; }

        /// <summary>
        /// Takes one invoice row number per call as text, so a row whose IRowDetail.RowNumber is 3
        /// is passed as "3"; the RowNumber property above is a separate single value.
        /// </summary>
        void AddInvoiceRowNumber(string rowNumber);
    }
}
