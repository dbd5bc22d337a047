/*
 * Refers to a receiving document by number, line, serial and date, with order, CUP and CIG codes,
 * and names the rows it covers through AddInvoiceRowNumber.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("6d4ed1df-92b1-413f-ad42-5982e3232696")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IReceivingReference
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
