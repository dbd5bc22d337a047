/*
 * Reference to an earlier document tied to a purchase e-invoice, exposed to COM through
 * IReceivingReference. Each interface member forwards to a member inherited from
 * RelatedDocumentReference. The values and the invoice row numbers therefore live in the base
 * class, and the other reference classes built on the same base keep their data the same way.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Questa classe raccoglie dati relativi a documenti precedenti collegati all’e-Fattura di
    /// acquisto. Questi dati saranno disponibili successivamente (dopo la registrazione
    /// dell’e-Fattura) sulla base dati Employer.
    /// </summary>
    [Guid("7d45c8a2-9edb-434e-a8db-76093cf71251")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IReceivingReference))]
    [ProgId("DalveLio.DataObjects.ReceivingReference")]
    [ComVisible(true)]
    public class ReceivingReference : RelatedDocumentReference, IReceivingReference
    {
        #region IReceivingReference Members

        /// <summary>
        /// Number and RowNumber are strings, so no numeric format or range is checked on this path.
        /// </summary>
        string IReceivingReference.Number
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

        string IReceivingReference.RowNumber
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

        string IReceivingReference.Serial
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

        DateTime IReceivingReference.Date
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

        /// <summary>
        /// ConventionOrderCode, CUP and CIG pass through unchanged as plain strings.
        /// </summary>
        string IReceivingReference.ConventionOrderCode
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

        string IReceivingReference.CUP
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

        string IReceivingReference.CIG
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
        /// Hands each row number to the inherited AddInvoiceRowNumber; several calls add several
        /// rows, and the base class decides how duplicates are handled.
        /// </summary>
        void IReceivingReference.AddInvoiceRowNumber(string rowNumber)
        {
            this.AddInvoiceRowNumber(rowNumber);
        }
        #endregion
    }
}
