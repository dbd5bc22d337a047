/*
 * Reference to an invoice linked to this document, exposed to COM through ILinkedInvoiceReference.
 * Every interface member forwards to a member inherited from RelatedDocumentReference, so a linked
 * invoice carries the same number, serial, date, row and code fields as the other reference kinds.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Classe rappresenta le informazioni relative alle fatture collegate a un riferimento.
    /// </summary>
    [Guid("CF9BB390-2F0A-47B0-8C7B-6DDBBF2C21D1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ILinkedInvoiceReference))]
    [ProgId("DalveLio.DataObjects.LinkedInvoiceReference")]
    [ComVisible(true)]
    public class LinkedInvoiceReference : RelatedDocumentReference, ILinkedInvoiceReference
    {
        #region ILinkedInvoiceReference Members

        /// <summary>
        /// Number and Serial stay strings, so a value such as a prefixed invoice number is stored
        /// untouched.
        /// </summary>
        string ILinkedInvoiceReference.Number
        {
            get
            {
                return this.Number;
            }
            set
            {
                this.Number = value;
            }
        }

        string ILinkedInvoiceReference.Serial
        {
            get
            {
                return this.Serial;
            }
            set
            {
                this.Serial = value;
            }
        }

        DateTime ILinkedInvoiceReference.Date
        {
            get
            {
                return this.Date;
            }
            set
            {
                this.Date = value;
            }
        }

        string ILinkedInvoiceReference.RowNumber
        {
            get
            {
                return this.RowNumber;
            }
            set
            {
                this.RowNumber = value;
            }
        }

        string ILinkedInvoiceReference.ConventionOrderCode
        {
            get
            {
                return this.ConventionOrderCode;
            }
            set
            {
                this.ConventionOrderCode = value;
            }
        }

        /// <summary>
        /// CUP and CIG pass through as opaque strings without checks.
        /// </summary>
        string ILinkedInvoiceReference.CUP
        {
            get
            {
                return this.CUP;
            }
            set
            {
                this.CUP = value;
            }
        }

        string ILinkedInvoiceReference.CIG
        {
            get
            {
                return this.CIG;
            }
            set
            {
                this.CIG = value;
            }
        }

        /// <summary>
        /// Adds one row number per call through the inherited AddInvoiceRowNumber, so a linked
        /// invoice can point at several rows.
        /// </summary>
        void ILinkedInvoiceReference.AddInvoiceRowNumber(string rowNumber)
        {
            this.AddInvoiceRowNumber(rowNumber);
        }
        #endregion
    }
}
