/*
 * Groups a payment condition with its ordered list of payment details and exposes both to COM.
 * Details are only appended, and the COM view returns them as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("C92AF969-25FA-49C8-9123-F3608F776EBC"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IPayment)),
        ProgId("DalveLio.DataObjects.Payment")
    ]
    public class Payment : IPayment
    {
        /// <summary>
        /// Created in the constructor, so PaymentDetails is never null. Details keep insertion
        /// order.
        /// </summary>
        private List<PaymentDetail> paymentDetails;

        public Payment()
        {
            paymentDetails = new List<PaymentDetail>();
        }

        public PaymentConditions PaymentCondition { get; set; }

        public void AddPaymentDetail(PaymentDetail paymentDetail)
        {
            this.paymentDetails.Add(paymentDetail);
        }

        public IEnumerable<PaymentDetail> PaymentDetails
        {
            get { return paymentDetails; }
        }

        #region - Methods for COM interface -

        PaymentConditions IPayment.PaymentCondition
        {
            get
            {
                return this.PaymentCondition;
            }
            set
            {
                this.PaymentCondition = value;
            }
        }

        void IPayment.AddPaymentDetail(PaymentDetail paymentDetail)
        {
            this.AddPaymentDetail(paymentDetail);
        }

        /// <summary>
        /// ToArray builds a new array on each read, so changing the array leaves the payment
        /// unchanged. The PaymentDetail objects inside are the same instances the payment holds.
        /// </summary>
        PaymentDetail[] IPayment.PaymentDetails
        {
            get
            {
                return this.PaymentDetails.ToArray<PaymentDetail>();
            }

        }
        #endregion
    }
}
