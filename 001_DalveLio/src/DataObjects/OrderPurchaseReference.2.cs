/*
 * Presents a purchase-order reference to COM through IOrderPurchaseReference. The data and the
 * row-number handling live in the inherited RelatedDocumentReference, and every interface member
 * here only forwards to it.
 */
using System;
using System.Runtime.InteropServices;
using DalveLio;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IOrderPurchaseReference))]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.OrderPurchaseReference")]
    [Guid("77320C61-D5C8-4657-B146-30EC0A3E92CA")]

    public class OrderPurchaseReference : RelatedDocumentReference, IOrderPurchaseReference
    {
        string IOrderPurchaseReference.Number { get => Number; set => Number = value; }

        string IOrderPurchaseReference.RowNumber { get => RowNumber; set => RowNumber = value; }
        string IOrderPurchaseReference.Serial { get => Serial; set => Serial = value; }

        DateTime IOrderPurchaseReference.Date { get => Date; set => Date = value; }

        string IOrderPurchaseReference.CUP { get => CUP; set => CUP = value; }

        string IOrderPurchaseReference.CIG { get => CIG; set => CIG = value; }

        /// <summary>
        /// Forwards to the inherited AddInvoiceRowNumber, so a row number added from COM ends up in
        /// the same place as one added from .NET code.
        /// </summary>
        void IOrderPurchaseReference.AddInvoiceRowNumber(string rowNumber)
        {
            AddInvoiceRowNumber(rowNumber);
        }

    }
}
