/*
 * Dual COM interface for one delivery-note reference, with its number, serial and date as plain
 * settable properties.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("31157D90-01CA-4597-B8FD-882355A7AFE3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeliveryNoteReference
    {
        /// <summary>
        /// 2.1.3.1 - IdDocumento
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// 2.1.3.3 - NumFrazione
        /// </summary>
        string Serial { get; set; }

        /// <summary>
        /// 2.1.3.2 - Data
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// Row numbers accumulate through repeated calls, one string per call; the interface
        /// exposes no member to read or remove them.
        /// </summary>
        void AddRowNumber(string rowNumber);
    }
}
