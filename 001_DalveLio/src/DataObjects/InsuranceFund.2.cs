/*
 * Holds one insurance fund entry as plain values and exposes the same values to COM clients
 * through IInsuranceFund. Each interface member reads or writes the matching public auto-property,
 * so a value set through either view is seen through the other.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComDefaultInterface(typeof(IInsuranceFund))]
    [Guid("A51B0645-59E8-4E4B-B24D-3CF50E0B81C4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.InsuranceFund")]
    [ComVisible(true)]
    public class InsuranceFund : IInsuranceFund
    {
        public string Code { get; set; }
        public decimal FundRate { get; set; }
        public decimal ContributionAmount { get; set; }
        public decimal TaxableAmount { get; set; }
        public decimal VATRate { get; set; }
        public string VATCode { get; set; }
        public Boolean Withholding { get; set; }

        /// <summary>
        /// COM sees only these explicit implementations, because ClassInterfaceType.None generates
        /// no class interface. They forward to the public properties and keep no storage of their
        /// own.
        /// </summary>
        string IInsuranceFund.Code { get => Code; set => Code = value; }
        Decimal IInsuranceFund.FundRate { get => FundRate; set => FundRate = value; }
        Decimal IInsuranceFund.ContributionAmount { get => ContributionAmount; set => ContributionAmount = value; }
        Decimal IInsuranceFund.TaxableAmount { get => TaxableAmount; set => TaxableAmount = value; }
        Boolean IInsuranceFund.Withholding { get => Withholding; set => Withholding = value; }
        Decimal IInsuranceFund.VATRate { get => VATRate; set => VATRate = value; }
        String IInsuranceFund.VATCode { get => VATCode; set => VATCode = value; }
    }
}
