/*
 * Holds the VAT chargeability settings of an invoice for a COM client: the kind of chargeability
 * and a flag saying the tax is not chargeable. The explicit IAccountingReason members forward to
 * the public auto-properties. The constructor fixes the starting kind.
 */
namespace DalveLio.DataObjects
{
    using System.Runtime.InteropServices;

    [Guid("BEE1C2A8-F04D-4A8D-9711-725177E5AB53")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAccountingReason))]
    [ProgId("DalveLio.DataObjects.AccountingReason")]
    [ComVisible(true)]
    public class AccountingReason : IAccountingReason
    {
        #region IAccountingReason Members

        ChargeabilityTaxTypes IAccountingReason.ChargeabilityTax
        {
            get
            {
                return this.ChargeabilityTax;
            }
            set
            {
                this.ChargeabilityTax = value;
            }
        }

        /// <summary>
        /// ChargeabilityTaxZero is independent of ChargeabilityTax; nothing here keeps the two
        /// consistent.
        /// </summary>
        bool IAccountingReason.ChargeabilityTaxZero
        {
            get
            {
                return this.ChargeabilityTaxZero;
            }
            set
            {
                this.ChargeabilityTaxZero = value;
            }
        }

        #endregion

        /// <summary>
        /// Inizializza una nuova istanza di <see cref="AccountingReason"/>
        /// </summary>
        public AccountingReason()
        {
            // Sets ChargeabilityTaxTypes.None explicitly, so a new object reports None until a
            // caller picks a kind, whatever numeric value None has.
            this.ChargeabilityTax = ChargeabilityTaxTypes.None;
        }

        #region IAccountingReason Members

        /// <summary>
        /// Ottiene o imposta la tipologia di esigibilità dell’IVA applicata nella fattura
        /// </summary>
        /// <value>Tipologia di esigibilità dell’IVA.</value>
        public ChargeabilityTaxTypes ChargeabilityTax
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta la condizione che indica che l’Imposta non è esigibile
        /// </summary>
        /// <value>
        /// Condizione che indica che l’Imposta non è esigibile.
        /// </value>
        public bool ChargeabilityTaxZero
        {
            get;
            set;
        }

        #endregion
    }
}
