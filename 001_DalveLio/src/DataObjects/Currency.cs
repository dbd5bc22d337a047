/*
 * Holds a currency acronym and a price decimal count for a COM client. The explicit ICurrency
 * members forward to the public properties, so COM reads go through the same getter rule as .NET
 * reads.
 */
namespace DalveLio.DataObjects
{
    using System.Runtime.InteropServices;

    [Guid("004AEDB9-EA03-4F62-B04B-1006451A3580")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ICurrency))]
    [ProgId("DalveLio.DataObjects.Currency")]
    [ComVisible(true)]
    public class Currency : ICurrency
    {
        #region ICurrency Members

        string ICurrency.Acronym
        {
            get
            {
                return this.Acronym;
            }
            set
            {
                this.Acronym = value;
            }
        }

        int ICurrency.PriceDecimalsNumber
        {
            get
            {
                return this.PriceDecimalsNumber;
            }
            set
            {
                this.PriceDecimalsNumber = value;
            }
        }

        #endregion

        /// <summary>
        /// Ottiene o imposta la sigla della valuta
        /// </summary>
        /// <value>Sigla della valuta.</value>
        public string Acronym
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field that holds the value exactly as set; only the getter adjusts it.
        /// </summary>
        private int priceDecimalsNumber;

        /// <summary>
        /// Ottiene o imposta il numero di cifre decimali gestite per la valuta
        /// </summary>
        /// <value>Numero di cifre decimali.</value>
        public int PriceDecimalsNumber
        {
            get 
            {
                // A stored 1 is the only value raised, to 2; 0, negatives and values of 2 or more
                // come back unchanged. Example: set 1 reads 2, set 0 reads 0, set 4 reads 4.
                if (this.priceDecimalsNumber > 0 && this.priceDecimalsNumber < 2)
                    return 2;
                return priceDecimalsNumber;
            }
            set 
            {
                this.priceDecimalsNumber=value;
            }
        }
    }
}
