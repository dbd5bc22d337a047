using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Dual COM interface for a 2.1.5 agreement reference; member order defines the vtable layout,
    /// so append only.
    /// </summary>
    [ComVisible(true)]
    [Guid("D0AAE0A8-0F8E-4F90-8517-A986B2790F30")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAgreementReference
    {
        /// <summary>
        /// 2.1.5.1 - IdDocumento
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// 2.1.5.2 - NumItem
        /// </summary>
        string RowNumber { get; set; }

        /// <summary>
        /// 2.1.5.4 - NumFrazione
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// 2.1.5.3 - Data
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// 2.1.5.5 - CodiceCUP - Codice Unico Di Progetto Per Investimenti Pubblici
        /// </summary>
        string CUP { get; set; }

        /// <summary>
        /// 2.1.5.6 - CodiceCIG - Codice Identificativo Gare Contratto
        /// </summary>
        string CIG { get; set; }

        /// <summary>
        /// Adds one invoice row this reference applies to; the row numbers are held as strings.
        /// </summary>
        void AddInvoiceRowNumber(string rowNumber);
    }
}
