/*
 * Holds a tax rate, code and description with taxable, rounding and tax amounts, plus a list of
 * charges. Charges arrive either as built Charge objects through AddCharge or as plain values
 * through ISummary.AddCharge, which constructs the Charge. CalculateTotalCharges then adds up
 * their amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ProgId("DalveLio.DataObjects.Summary")]
    [Guid("9E868623-42C2-421B-90DE-6A6BA4297A14")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISummary))]
    public class Summary : ISummary
    {
        decimal ISummary.TaxRate { get => TaxRate; set => TaxRate = value; }
        string ISummary.TaxCode { get => TaxCode; set => TaxCode = value; }
        string ISummary.TaxDescription { get => TaxDescription; set => TaxDescription = value; }
        decimal ISummary.TaxableAmount { get => TaxableAmount; set => TaxableAmount = value; }
        decimal ISummary.RoundingTaxableAmount { get => RoundingTaxableAmount; set => RoundingTaxableAmount = value; }
        decimal ISummary.TaxAmount { get => TaxAmount; set => TaxAmount = value; }

        /// <summary>
        /// The charge type goes to the Charge constructor, and the initializer sets the other five
        /// values after the constructor runs.
        /// </summary>
        void ISummary.AddCharge(ChargeType chargeType, string code, string description, decimal amount, decimal taxRate, string taxCode)
        {
            AddCharge(new Charge(chargeType)
            {
                Code = code,
                Description = description,
                Amount = amount,
                TaxRate = taxRate,
                TaxCode = taxCode
            });
        }

        /// <summary>
        /// COM gets a copy of the list made at call time, not the live list.
        /// </summary>
        Charge[] ISummary.Charges { get => Charges.ToArray(); }

        private List<Charge> charges;

        public Summary()
        {
            charges = new List<Charge>();
        }

        public decimal TaxRate { get; set; }
        public string TaxCode { get; set; }
        public string TaxDescription { get; set; }
        public decimal TaxableAmount { get; set; }
        public decimal RoundingTaxableAmount { get; set; }
        public decimal TaxAmount { get; set; }

        public IEnumerable<Charge> Charges
        {
            get { return charges; }
        }

        public void AddCharge(Charge charge)
        {
            charges.Add(charge);
        }

        /// <summary>
        /// Adds the Amount of every charge in insertion order, starting from zero. With no charges
        /// the result is 0, and charges of 10.50 and 4.25 give 14.75. Decimal addition throws
        /// OverflowException if the sum leaves the decimal range.
        /// </summary>
        public decimal CalculateTotalCharges()
        {
            decimal res = 0;
            foreach (var charge in charges)
            {
                res += charge.Amount;
            }
            return res;
        }
    }
}
