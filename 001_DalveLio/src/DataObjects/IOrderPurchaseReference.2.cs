using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Dual COM interface for an order reference; its field numbers repeat the 2.1.4 numbers used
    /// by IContractReference.
    /// </summary>
    [ComVisible(true)]
    [Guid("F2D0C9ED-2A59-4D84-836D-E0573D23ABAF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOrderPurchaseReference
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
        /// Adds one invoice row this order applies to; the row numbers are held as strings.
        /// </summary>
        void AddInvoiceRowNumber(string rowNumber);
    }
}
