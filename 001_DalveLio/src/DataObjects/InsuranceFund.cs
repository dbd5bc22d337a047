/*
 * Describes one insurance fund entry on the invoice: fund code, rate, contribution amount, taxable
 * amount, the VAT rate and code applied, and whether it is subject to withholding. The public
 * properties are the only storage, and the COM region just forwards to them.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("A51B0645-59E8-4E4B-B24D-3CF50E0B81C4"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IInsuranceFund)),
        ProgId("DalveLio.DataObjects.InsuranceFund")
    ]
    public class InsuranceFund : IInsuranceFund
    {

        /// <summary>
        /// Code holds the internal fund code as given. No translation through an InsuranceFundType
        /// coding match happens in this class.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// All amounts are stored as entered and default to zero. Nothing here derives
        /// ContributionAmount from FundRate and TaxableAmount, so a caller that sets one must keep
        /// the others consistent itself.
        /// </summary>
        public Decimal FundRate { get; set; }
        public Decimal ContributionAmount { get; set; }
        public Decimal TaxableAmount { get; set; }
        public Decimal VATRate { get; set; }
        public String VATCode { get; set; }
        /// <summary>
        /// Withholding stays false when COM callers never set it.
        /// </summary>
        public bool Withholding { get; set; }
        #region - COM Interface Methods -

        string IInsuranceFund.Code
        {
            set
            {
                this.Code = value;
            }
            get
            {
                return this.Code;
            }
        }

        decimal IInsuranceFund.FundRate
        {
            set
            {
                this.FundRate = value;
            }
            get
            {
                return this.FundRate;
            }
        }

        decimal IInsuranceFund.ContributionAmount
        {
            set
            {
                this.ContributionAmount = value;
            }
            get
            {
                return this.ContributionAmount;
            }
        }

        decimal IInsuranceFund.TaxableAmount
        {
            set
            {
                this.TaxableAmount = value;
            }
            get
            {
                return this.TaxableAmount;
            }
        }

        bool IInsuranceFund.Withholding
        {
            set
            {
                this.Withholding = value;
            }
            get
            {
                return this.Withholding;
            }
        }

        decimal IInsuranceFund.VATRate
        {
            set
            {
                this.VATRate = value;
            }
            get
            {
                return this.VATRate;
            }
        }

        string IInsuranceFund.VATCode
        {
            set
            {
                this.VATCode = value;
            }
            get
            {
                return this.VATCode;
            }
        }

        #endregion
    }
}
