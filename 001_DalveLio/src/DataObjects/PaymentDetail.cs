/*
 * One instalment of a payment: payee, type code, due date, amount and bank coordinates. The
 * explicit IPaymentDetail members come first and forward to the auto-properties at the end of the
 * class, so COM writes and .NET reads touch the same values.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("E7EB69C7-1FF7-42DE-9B86-F7598F05716A"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IPaymentDetail)),
        ProgId("DalveLio.DataObjects.PaymentDetail")
    ]
    public class PaymentDetail : IPaymentDetail
    {
        #region - Codice interessato dalla realizzazione dell'interfaccia -

        string IPaymentDetail.Payee
        {
            set
            {
                this.Payee =value;
            }
            get
            {
                return this.Payee;
            }
        }

        /// <summary>
        /// TypeCode is kept as given; no mapping or check is applied here.
        /// </summary>
        string IPaymentDetail.TypeCode
        {
            set
            {
                this.TypeCode = value;
            }
            get
            {
                return this.TypeCode;
            }
        }

        /// <summary>
        /// An unset ExpirationDate stays at DateTime.MinValue, because the property is a plain
        /// DateTime.
        /// </summary>
        DateTime IPaymentDetail.ExpirationDate
        {
            set
            {
                this.ExpirationDate = value;
            }
            get
            {
                return this.ExpirationDate;
            }
        }

        /// <summary>
        /// Amount is a decimal, so sums over instalments stay exact. It is not compared with any
        /// invoice total here.
        /// </summary>
        decimal IPaymentDetail.Amount
        {
            set
            {
                this.Amount = value;
            }
            get
            {
                return this.Amount;
            }
        }

        string IPaymentDetail.FinancialInstitution
        {
            set
            {
                this.FinancialInstitution = value;
            }
            get
            {
                return this.FinancialInstitution;
            }
        }

        /// <summary>
        /// IBAN, ABI, CAB and BIC are independent strings. None is checked or derived from another,
        /// so a caller may fill any subset.
        /// </summary>
        string IPaymentDetail.IBAN
        {
            set
            {
                this.IBAN = value;
            }
            get
            {
                return this.IBAN;
            }
        }

        string IPaymentDetail.ABI
        {
            set
            {
                this.ABI = value;
            }
            get
            {
                return this.ABI;
            }
        }

        string IPaymentDetail.CAB
        {
            set
            {
                this.CAB = value;
            }
            get
            {
                return this.CAB;
            }
        }

        string IPaymentDetail.BIC
        {
            set
            {
                this.BIC = value;
            }
            get
            {
                return this.BIC;
            }
        }
        #endregion

        /// <summary>
        /// The auto-properties are the only storage. Strings stay null and Amount zero when COM
        /// callers skip them.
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
