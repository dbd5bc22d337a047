/*
 * Reference to an earlier purchase order, made creatable from COM. All data lives in
 * RelatedDocumentReference, and the explicit IOrderPurchaseReference members forward to it, so
 * values set from COM are the ones the base class holds.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Precedenti documenti
    /// </summary>
    [
        ComVisible(true),
        Guid("77320C61-D5C8-4657-B146-30EC0A3E92CA"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IOrderPurchaseReference)),
        ProgId("DalveLio.DataObjects.OrderPurchaseReference")
    ]
    public class OrderPurchaseReference : RelatedDocumentReference, IOrderPurchaseReference
    {
        #region - Soststituisce il codice di RelatedDocumentReference dove era cablato - 

        string IOrderPurchaseReference.Number
        {
            set
            {
                this.Number = value;
            }
            get
            {
                return this.Number;
            }
        }

        /// <summary>
        /// RowNumber is a single string kept beside the list filled by AddInvoiceRowNumber. This
        /// class sets each independently and never copies one into the other.
        /// </summary>
        string IOrderPurchaseReference.RowNumber
        {
            set
            {
                this.RowNumber = value;
            }
            get
            {
                return this.RowNumber;
            }
        }

        string IOrderPurchaseReference.Serial
        {
            set
            {
                this.Serial = value;
            }
            get
            {
                return this.Serial;
            }
        }

        /// <summary>
        /// An unset Date stays at DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        DateTime IOrderPurchaseReference.Date
        {
            set
            {
                this.Date = value;
            }
            get
            {
                return this.Date;
            }
        }

        string IOrderPurchaseReference.ConventionOrderCode
        {
            set
            {
                this.ConventionOrderCode = value;
            }
            get
            {
                return this.ConventionOrderCode;
            }
        }

        /// <summary>
        /// CUP and CIG pass through as text with no format check here.
        /// </summary>
        string IOrderPurchaseReference.CUP
        {
            set
            {
                this.CUP = value;  
            }
            get
            {
                return this.CUP;
            }
        }

        string IOrderPurchaseReference.CIG
        {
            set
            {
                this.CIG = value;   
            }
            get
            {
                return this.CIG;
            }
        }

        /// <summary>
        /// Forwards to the base class AddInvoiceRowNumber. Each call passes a single row number, so
        /// a reference covering several rows needs one call per row.
        /// </summary>
        void IOrderPurchaseReference.AddInvoiceRowNumber(string rowNumber)
        {
            this.AddInvoiceRowNumber(rowNumber);
        }

        #endregion
    }
}
