/*
 * Holds one additional management entry: a type, a text, and an optional number and date. .NET
 * code sees the optional values as nullable. The COM interface uses plain decimal and DateTime,
 * which cannot express null, so its getters return fixed sentinels for unset values and its
 * setters always mark the value as present.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Rappresenta le informazioni aggigiuntive di gestione dell’ordine.
    /// </summary>
    [Guid("67B175F8-2604-49F7-83CC-FEFC919D4B56")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAdditionalManagementData))]
    [ProgId("DalveLio.DataObjects.AdditionalManagementData")]
    [ComVisible(true)]
    public class AdditionalManagementData : IAdditionalManagementData
    {
        #region IAdditionalManagementData Members

        /// <summary>
        /// Reset dei dati.
        /// </summary>
        public AdditionalManagementData()
        {
            // Both optional values start unset, so until a setter runs, COM reads return the
            // sentinels below.
            this.ReferenceNumber = null;
            this.ReferenceDate = null;
        }

        string IAdditionalManagementData.Type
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

        string IAdditionalManagementData.ReferenceText
        {
            get
            {
                return this.ReferenceText;
            }
            set
            {
                this.ReferenceText = value;
            }
        }

        decimal IAdditionalManagementData.ReferenceNumber
        {
            get
            {
                // Unset reads as int.MinValue, which becomes the decimal -2147483648; a COM caller
                // detects a missing number by comparing against it, and a stored -2147483648 looks
                // identical.
                if (this.ReferenceNumber.HasValue)
                {
                    return this.ReferenceNumber.Value;
                }
                else
                {
                    return int.MinValue;
                }
            }
            set
            {
                // Any COM assignment sets HasValue, even for 0, so a COM caller cannot clear the
                // number back to null.
                this.ReferenceNumber = value;
            }
        }

        DateTime IAdditionalManagementData.ReferenceDate
        {
            get
            {
                if (this.ReferenceDate.HasValue)
                {
                    return this.ReferenceDate.Value;
                }
                else
                {
                    // Follows the same rule for the date: unset reads as DateTime.MaxValue, and
                    // any COM assignment makes the date present.
                    return DateTime.MaxValue;
                }
            }
            set
            {
                this.ReferenceDate = value;
            }
        }
        #endregion

        /// <summary>
        /// Ottiene o imposta il tipo di informazione aggiuntiva
        /// </summary>
        /// <value>Tipo di informazione aggiuntiva</value>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’informazione aggiuntiva in formato testo. 
        /// </summary>
        /// <value>Informazione aggiuntiva in formato testo.</value>
        public string ReferenceText
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’informazione aggiuntiva in formato numerico. 
        /// </summary>
        /// <value>Informazione aggiuntiva in formato numerico.</value>
        public decimal? ReferenceNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta l’informazione aggiuntiva in formato data
        /// </summary>
        /// <value>Informazione aggiuntiva in formato data.</value>
        public DateTime? ReferenceDate
        {
            get;
            set;
        }
    }
}
