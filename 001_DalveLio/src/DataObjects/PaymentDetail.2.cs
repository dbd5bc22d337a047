/*
 * Carries one payment instruction as settable values: payee, type code, due date, amount and bank
 * identifiers. It is exposed to COM through IPaymentDetail, whose members simply forward to the
 * public properties.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ProgId("DalveLio.DataObjects.PaymentDetail")]
    [ComVisible(true)]
    [Guid("E7EB69C7-1FF7-42DE-9B86-F7598F05716A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPaymentDetail))]
    public class PaymentDetail: IPaymentDetail
    {
        string IPaymentDetail.Payee { get => Payee; set => Payee = value; }
        string IPaymentDetail.TypeCode { get => TypeCode; set => TypeCode = value; }
        /// <summary>
        /// ExpirationDate is a DateTime, so if it is never set it stays DateTime.MinValue rather
        /// than being empty.
        /// </summary>
        DateTime IPaymentDetail.ExpirationDate { get => ExpirationDate; set => ExpirationDate = value; }
        decimal IPaymentDetail.Amount { get => Amount; set => Amount = value; }
        string IPaymentDetail.FinancialInstitution { get => FinancialInstitution; set => FinancialInstitution = value; }
        string IPaymentDetail.IBAN { get => IBAN; set => IBAN = value; }
        string IPaymentDetail.ABI { get => ABI; set => ABI = value; }
        string IPaymentDetail.CAB { get => CAB; set => CAB = value; }
        string IPaymentDetail.BIC { get => BIC; set => BIC = value; }

        /// <summary>
        /// All properties are unvalidated auto-properties, so the strings stay null until assigned
        /// and Amount starts at zero.
        /// </summary>
        public string Payee { get; set; }
        public string TypeCode { get; set; }
        public DateTime ExpirationDate { get; set; }
        public decimal Amount { get; set; }
        public string FinancialInstitution { get; set; }
        public string IBAN { get; set; }
        public string ABI { get; set; }
        public string CAB { get; set; }
        public string BIC { get; set; }
    }
}
