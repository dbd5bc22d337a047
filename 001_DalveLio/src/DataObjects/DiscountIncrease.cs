/*
 * Carries one discount or surcharge for a COM client as a type, an amount and a percentage. The
 * explicit IDiscountIncrease members forward every read and write to the public auto-properties,
 * so both views share the same values and nothing is calculated here.
 */
namespace DalveLio.DataObjects
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Rappresenta uno sconto o una maggiorazione impostati sulle righe di dettaglio
    /// </summary>
    [Guid("B2719DD5-929B-491D-B051-EFB394F677BD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDiscountIncrease))]
    [ProgId("DalveLio.DataObjects.DiscountIncrease")]
    [ComVisible(true)]
    public class DiscountIncrease : IDiscountIncrease
    {
        #region IDiscountIncrease Members

        /// <summary>
        /// Type is free text; any string, including null, is stored as given.
        /// </summary>
        string IDiscountIncrease.Type
        {
            get
            {
                return this.Type;
            }
            set
            {
                this.Type = value;
            }
        }

        /// <summary>
        /// Amount and TaxRate are independent: setting one never derives or clears the other, so a
        /// caller that fills both must keep them consistent.
        /// </summary>
        decimal IDiscountIncrease.Amount
        {
            get
            {
                return this.Amount;
            }
            set
            {
                this.Amount = value;
            }
        }

        decimal IDiscountIncrease.TaxRate
        {
            get
            {
                return this.TaxRate;
            }
            set
            {
                this.TaxRate = value;
            }
        }

        #endregion

        /// <summary>
        /// Ottiene o imposta il tipo di sconto o maggiorazione
        /// </summary>
        /// <value>Tipo di sconto o maggiorazione.</value>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’ammontare dello sconto o della maggiorazione
        /// </summary>
        /// <value>Ammontare dello sconto o della maggiorazione.</value>
        public decimal Amount
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’ammontare dello sconto o della maggiorazione espressa in percentuale
        /// </summary>
        /// <value>Ammontare dello sconto o della maggiorazione espressa in percentuale.</value>
        public decimal TaxRate
        {
            get;
            set;
        }
    }
}
