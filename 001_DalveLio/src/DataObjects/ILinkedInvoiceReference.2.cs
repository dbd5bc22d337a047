/*
 * Dual COM interface identifying one earlier invoice by number, serial and date. Unlike the
 * order-purchase reference, it carries no row numbers, CUP or CIG.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("9D7EEE54-CE35-4B17-BD5B-4CD143D806E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILinkedInvoiceReference
    {
        /// <summary>
        /// 2.1.6.1 - IdDocumento
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// 2.1.6.3 - NumFrazione
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// 2.1.6.2 - Data
        /// </summary>
        DateTime Date { get; set; }
    }
}
