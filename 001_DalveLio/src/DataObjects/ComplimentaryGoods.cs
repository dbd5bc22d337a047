/*
 * Describes goods that are returned or not invoiced, for a COM client, as a code, a kind and a
 * description. The explicit IComplimentaryGoods members forward every access to the public
 * auto-properties, so COM and .NET code share one set of values with no checks.
 */
namespace DalveLio.DataObjects
{
    using System.Runtime.InteropServices;

    [Guid("DB625F43-CFA5-4230-A737-A45B15932B56")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IComplimentaryGoods))]
    [ProgId("DalveLio.DataObjects.ComplimentaryGoods")]
    [ComVisible(true)]
    public class ComplimentaryGoods : IComplimentaryGoods
    {
        #region IComplimentaryGoods Members

        string IComplimentaryGoods.Code
        {
            get
            {
                return this.Code;
            }
            set
            {
                this.Code = value;
            }
        }

        /// <summary>
        /// The kind is stored as given; a value outside the defined ComplimentaryGoodsType members
        /// is not rejected.
        /// </summary>
        ComplimentaryGoodsType IComplimentaryGoods.Type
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

        string IComplimentaryGoods.Description
        {
            get
            {
                return this.Description;
            }
            set
            {
                this.Description = value;
            }
        }

        #endregion

        /// <summary>
        /// Ottiene o imposta il codice relativo al materiale reso o non facciale
        /// </summary>
        /// <value>Codice materiale.</value>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta la natura del materiale reso o non fatturabile
        /// </summary>
        /// <value>Natura del materiale.</value>
        public ComplimentaryGoodsType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta una descrizione del materiale reso o non facciale
        /// </summary>
        /// <value>Descrizione materiale.</value>
        public string Description
        {
            // Code and Description are free text; either may be null or empty.
            get;
            set;
        }
    }
}
