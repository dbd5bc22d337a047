/*
 * Describes one charge with a code, description, amount, tax rate and tax code; its ChargeType is
 * fixed by the constructor and cannot change afterwards.
 */
namespace DalveLio.DataObjects
{   
    public class Charge
    {
        public Charge(ChargeType chargeType)
        {
            this.ChargeType = chargeType;
        }

        public ChargeType ChargeType { get; private set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public decimal Amount { get; set; }

        public decimal TaxRate { get; set; }

        public string TaxCode { get; set; }
    }
}
