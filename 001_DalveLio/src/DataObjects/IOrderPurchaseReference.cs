/*
 * Refers to a purchase order by number, line, serial and date, with order, CUP and CIG codes.
 * AddInvoiceRowNumber names, as text, each invoice row the order covers.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("F2D0C9ED-2A59-4D84-836D-E0573D23ABAF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOrderPurchaseReference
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
