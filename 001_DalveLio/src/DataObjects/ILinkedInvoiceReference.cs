/*
 * Points to a linked invoice by number, serial, date and line, with order, CUP and CIG codes, and
 * lists the rows it concerns through AddInvoiceRowNumber.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("9D7EEE54-CE35-4B17-BD5B-4CD143D806E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILinkedInvoiceReference
    {
        string Number { get; set; }

        string Serial { get; set; }

        DateTime Date { get; set; }

        string RowNumber { get; set; }

        string ConventionOrderCode { get; set; }

        string CUP { get; set; }

        string CIG { get; set; }

        void AddInvoiceRowNumber(string rowNumber);
    }

}
