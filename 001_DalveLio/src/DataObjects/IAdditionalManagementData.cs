/*
 * Carries one free-form administrative entry as a type, a text, a number and a date, the same four
 * values the AddAdditionalManagementData methods on rows and on GARSAVO document data take.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// ReferenceNumber crosses COM as CURRENCY, a 64-bit integer scaled by 10,000, so it keeps at
    /// most four decimal places and 2.123456 cannot arrive intact.
    /// </summary>
    [ComVisible(true), Guid("2B107DC6-5523-4BCF-A27A-B534BE857176")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAdditionalManagementData
    {
        /// <summary>
        /// Riferimento normativo(e che comunque non rientrano fra quelli previsti dal formato FatturaPA).
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// Testo Riferimento
        /// </summary>
        string ReferenceText { get; set; }

        /// <summary>
        /// Numero Riferimento
        /// </summary>
        decimal ReferenceNumber { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Data Riferimento
        /// </summary>
        DateTime ReferenceDate { get; set; }

    }
}
