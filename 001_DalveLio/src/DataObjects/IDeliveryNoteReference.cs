/*
 * Points to a delivery note by number, serial and date; unlike the other references it has no CUP
 * or CIG and takes rows through AddRowNumber.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("31157D90-01CA-4597-B8FD-882355A7AFE3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDeliveryNoteReference
    {
        string Number { get; set; }

        string Serial { get; set; }

        DateTime Date { get; set; }

        void AddRowNumber(string rowNumber);
    }
}
