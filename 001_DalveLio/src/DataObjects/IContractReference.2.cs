using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Dual COM interface for a 2.1.4 contract reference; it shares the field numbers used by
    /// IOrderPurchaseReference.
    /// </summary>
    [ComVisible(true)]
    [Guid("971DC2E5-1C25-461B-A012-06A70D3EAA1E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContractReference
    {
        /// <summary>
        /// 2.1.4.1 - IdDocumento
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// 2.1.4.2 - NumItem
        /// </summary>
        string RowNumber { get; set; }

        /// <summary>
        /// 2.1.4.4 - NumFrazione
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// 2.1.4.3 - Data
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// 2.1.4.5 - CodiceCUP - Codice Unico Di Progetto Per Investimenti Pubblici
        /// </summary>
        string CUP { get; set; }

        /// <summary>
        /// 2.1.4.6 - CodiceCIG - Codice Identificativo Gare Contratto
        /// </summary>
        string CIG { get; set; }

        /// <summary>
        /// Adds one invoice row this contract applies to; the row numbers are held as strings.
        /// </summary>
        void AddInvoiceRowNumber(string rowNumber);
    }
}
