/*
 * Collects a payment condition and an ordered list of payment details. .NET callers append through
 * AddPaymentDetail, and COM callers do the same through IPayment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using DalveLio;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPayment))]
    [ProgId("DalveLio.DataObjects.Payment")]
    [Guid("C92AF969-25FA-49C8-9123-F3608F776EBC")]
    public class Payment: IPayment
    {
        private List<PaymentDetail> paymentDetails;

        PaymentConditions IPayment.PaymentCondition { get => PaymentCondition; set => PaymentCondition = value; }

        void IPayment.AddPaymentDetail(PaymentDetail paymentDetail)
        {
            AddPaymentDetail(paymentDetail);
        }

        /// <summary>
        /// COM receives a new array copied from the list at call time, so details added later do
        /// not appear in an array already handed out.
        /// </summary>
        PaymentDetail[] IPayment.PaymentDetails { get => PaymentDetails.ToArray(); }


        public Payment()
        {
            paymentDetails = new List<PaymentDetail>();
        }

        public PaymentConditions PaymentCondition { get; set; }

        /// <summary>
        /// Appends in call order with no check, so a null or a repeated detail is stored as given.
        /// </summary>
        public void AddPaymentDetail(PaymentDetail paymentDetail)
        {
            paymentDetails.Add(paymentDetail);
        }

        public IEnumerable<PaymentDetail> PaymentDetails { get => paymentDetails;}

    }
}
