/*
 * Represents one discount or surcharge on a detail line as a plain .NET object with no COM
 * exposure. Its kind is fixed when the object is built. Code, description, amount, percentage and
 * VAT code can change afterwards, and no member computes or checks anything.
 */
namespace DalveLio.DataObjects
{
    /// <summary>
    /// Rappresenta uno sconto o una maggiorazione per riga di dettaglio
    /// </summary>
    public class Charge
    {
        /// <summary>
        /// Inizializza una nuova istanza di <see cref="Charge"/>
        /// </summary>
        /// <param name="chargeType">Ottiene o imposta il tipo di sconto o maggiorazione.</param>
        public Charge(ChargeType chargeType)
        {
            // Only the constructor sets ChargeType, because its setter is private, so a Charge
            // never changes kind after construction.
            this.ChargeType = chargeType;
        }

        /// <summary>
        /// Ottiene il tipo di sconto o maggiorazione
        /// </summary>
        /// <value>Tipo di sconto o maggiorazione.</value>
        public ChargeType ChargeType
        {
            get;
            private set;
        }

        /// <summary>
        /// Ottiene o imposta il codice dello sconto o della maggiorazione
        /// </summary>
        /// <value>Codice dello sconto o della maggiorazione.</value>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta descrizione dello sconto o della maggiorazione
        /// </summary>
        /// <value>Descrizione dello sconto o della maggiorazione.</value>
        public string Description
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
            // Amount and TaxRate are stored independently; neither is derived from the other, so
            // both may be set at once.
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

        /// <summary>
        /// Ottiene o imposta il codice IVA da applicare allo sconto o alla maggiorazione
        /// </summary>
        /// <value>Codice IVA da applicare allo sconto o alla maggiorazione.</value>
        public string TaxCode
        {
            // TaxCode is a string code kept separate from the TaxRate percentage; nothing ties the
            // two together.
            get;
            set;
        }
    }
}
