/*
 * One VAT summary line: rate, code and descriptions, taxable and rounding amounts, tax amount, and
 * a list of extra charges attached to it. CalculateTotalCharges adds up those charges, while the
 * other amounts are stored as given and never recomputed from one another. COM callers add a
 * charge by passing its fields and read the charges back as an array copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("9E868623-42C2-421B-90DE-6A6BA4297A14"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(ISummary)),
        ProgId("DalveLio.DataObjects.Summary")
    ]
    public class Summary : ISummary
    {
        /// <summary>
        /// Created in the constructor, so Charges is never null. Charges keep insertion order.
        /// </summary>
        private List<Charge> charges;

        public Summary()
        {
            this.charges = new List<Charge>();
        }

        public decimal TaxRate { get; set; }

        public string TaxCode { get; set; }

        public string TaxDescription { get; set; }

        public String TaxDescriptionPersonalizzata { get; set; }

        public decimal TaxableAmount { get; set; }

        /// <summary>
        /// RoundingTaxableAmount is kept apart from TaxableAmount; this class never adds one into
        /// the other.
        /// </summary>
        public decimal RoundingTaxableAmount { get; set; }

        public decimal TaxAmount { get; set; }

        public IEnumerable<Charge> Charges
        {
            get { return charges; }
        }

        public void AddCharge(Charge charge)
        {
            this.charges.Add(charge);
        }

        /// <summary>
        /// Sums Amount over all charges in order: charges of 10.50 and 4.50 give 15.00, and no
        /// charges give 0. Negative amounts reduce the total, and a sum beyond decimal range throws
        /// OverflowException.
        /// </summary>
        public decimal CalculateTotalCharges()
        {
            decimal amount = 0;
            foreach (Charge item in charges)
            {
                amount = amount + item.Amount;
            }
            return amount;
        }

        #region - Implementation of ISummary -
        
        decimal ISummary.TaxRate
        {
            set
            {
                this.TaxRate = value;
            }
            get
            {
                return this.TaxRate;
            }
        }

        string ISummary.TaxCode
        {
            set
            {
                this.TaxCode = value;
            }
            get
            {
                return this.TaxCode;
            }
        }

        string ISummary.TaxDescription
        {
            set
            {
                this.TaxDescription = value;
            }
            get
            {
                return this.TaxDescription;
            }
        }


         string ISummary.TaxDescriptionPersonalizzata
        {
            set
            {
                this.TaxDescriptionPersonalizzata = value;
            }
            get
            {
                return this.TaxDescriptionPersonalizzata;
            }
        }


        decimal ISummary.TaxableAmount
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

        decimal ISummary.RoundingTaxableAmount
        {
            set
            {
                this.RoundingTaxableAmount = value;
            }
            get
            {
                return this.RoundingTaxableAmount;
            }
        }

        decimal ISummary.TaxAmount
        {
            set
            {
                this.TaxAmount = value;
            }
            get
            {
                return this.TaxAmount;
            }
        }


        /// <summary>
        /// Builds the Charge from plain arguments for COM callers, setting its type through the
        /// constructor, then appends it through AddCharge, so it counts in CalculateTotalCharges.
        /// </summary>
        void ISummary.AddCharge(ChargeType chargeType, string code, string description, decimal amount, decimal taxRate, string taxCode)
        {
            this.AddCharge(new Charge(chargeType) { Code = code, Description = description, Amount = amount, TaxRate = taxRate, TaxCode = taxCode });
        }

        /// <summary>
        /// Each read returns a new array, so changing it does not change the summary list.
        /// </summary>
        Charge[] ISummary.Charges
        {
            get { return this.Charges.ToArray<Charge>(); }

        }

        #endregion
    }
}
