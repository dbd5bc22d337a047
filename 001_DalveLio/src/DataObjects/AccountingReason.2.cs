/*
 * Holds a tax-chargeability setting and a zero flag for one accounting reason. COM clients reach
 * them through explicit IAccountingReason members that read and write the same public
 * auto-properties, so both routes see one value.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BEE1C2A8-F04D-4A8D-9711-725177E5AB53")]
    [ProgId("DalveLio.DataObjects.AccountingReason")]
    [ComDefaultInterface(typeof(IAccountingReason))]
    public class AccountingReason : IAccountingReason
    {
        public AccountingReason()
        {
            // Set explicitly so that a new reason reads as None, whether it is read through the
            // class or through the COM interface.
            ChargeabilityTax = ChargeabilityTaxTypes.None;
        }

        public ChargeabilityTaxTypes ChargeabilityTax { get; set; }
        public bool ChargeabilityTaxZero { get; set; }

        ChargeabilityTaxTypes IAccountingReason.ChargeabilityTax
        {
            get 
            {
                return ChargeabilityTax;
            }
            set 
            {
                ChargeabilityTax = value;
            }
        }

        bool IAccountingReason.ChargeabilityTaxZero
        {
            get
            {
                return ChargeabilityTaxZero;
            }
            set
            {
                ChargeabilityTaxZero = value;
            }
        }
    }
}
