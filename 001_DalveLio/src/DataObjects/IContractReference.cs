/*
 * Refers the invoice to a contract with the same fields as the agreement, order and receiving
 * references, and ties it to invoice rows through AddInvoiceRowNumber.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("971DC2E5-1C25-461B-A012-06A70D3EAA1E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContractReference
    {
        string Number { get; set; }

        string RowNumber { get; set; }

        string Serial { get; set; }

        DateTime Date { get; set; }

        string ConventionOrderCode { get; set; }

        string CUP { get; set; }

        string CIG { get; set; }

        void AddInvoiceRowNumber(string rowNumber);
    }


}
