/*
 * Linked invoice reference built on RelatedDocumentReference. Its ILinkedInvoiceReference members
 * expose only the inherited number, serial and date to COM; row number, CUP, CIG and the invoice
 * row list remain reachable through the .NET class.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CF9BB390-2F0A-47B0-8C7B-6DDBBF2C21D1")]
    [ProgId("DalveLio.DataObjects.LinkedInvoiceReference")]
    [ComDefaultInterface(typeof(ILinkedInvoiceReference))]
    public class LinkedInvoiceReference : RelatedDocumentReference, ILinkedInvoiceReference
    {
        #region COM

        string ILinkedInvoiceReference.Number
        {
            get
            {
                return Number;
            }
            set
            {
                Number = value;
            }
        }

        string ILinkedInvoiceReference.Serial
        {
            get
            {
                return Serial;
            }
            set
            {
                Serial = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue through both
        /// routes.
        /// </summary>
        DateTime ILinkedInvoiceReference.Date
        {
            get
            {
                return Date;
            }
            set
            {
                Date = value;
            }
        }

        #endregion
    }
}
