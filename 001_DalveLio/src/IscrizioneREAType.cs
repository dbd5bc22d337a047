/*
 * Models the seller's enrolment in the companies register. Each property wraps one private field
 * for XmlSerializer, with unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class IscrizioneREAType {
        
        /// <summary>
        /// Ufficio and NumeroREA are plain strings, and a null one is left out of the XML.
        /// </summary>
        private string ufficioField;
        
        private string numeroREAField;
        
        /// <summary>
        /// Holds 0 until set, and is written only when CapitaleSocialeSpecified is true.
        /// </summary>
        private decimal capitaleSocialeField;
        
        /// <summary>
        /// Setting CapitaleSocialeValue does not touch this flag, so code that fills in the capital
        /// must also set CapitaleSocialeSpecified to true, or the element stays out.
        /// </summary>
        private bool capitaleSocialeFieldSpecified;
        
        private SocioUnicoType socioUnicoField;
        
        /// <summary>
        /// Same pattern for the enum: SocioUnico is written only when this flag is true, and the
        /// serializer sets the flag to true when it reads the element.
        /// </summary>
        private bool socioUnicoFieldSpecified;
        
        /// <summary>
        /// Has no Specified flag, so StatoLiquidazione is always written, with the enum's default
        /// value when it was never set.
        /// </summary>
        private StatoLiquidazioneType statoLiquidazioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ufficio {
            get {
                return this.ufficioField;
            }
            set {
                this.ufficioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroREA {
            get {
                return this.numeroREAField;
            }
            set {
                this.numeroREAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CapitaleSociale {
            get {
                // Two decimals, rounded where needed: 50000m gives "50000.00" and 10000.556m gives
                // "10000.56".
                return this.capitaleSocialeField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                // Read with NumberStyles.Number and the invariant culture: "10000.5" gives
                // 10000.5, a comma is taken as a group separator, and non-numeric text throws.
                this.capitaleSocialeField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal CapitaleSocialeValue {
            get {
                // Returns the unrounded decimal. The text and this property share one field, so
                // setting either one replaces the value of the other.
                return this.capitaleSocialeField;
            }
            set {
                this.capitaleSocialeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapitaleSocialeSpecified {
            get {
                return this.capitaleSocialeFieldSpecified;
            }
            set {
                this.capitaleSocialeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SocioUnicoType SocioUnico {
            get {
                return this.socioUnicoField;
            }
            set {
                this.socioUnicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SocioUnicoSpecified {
            get {
                return this.socioUnicoFieldSpecified;
            }
            set {
                this.socioUnicoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Declared last, so StatoLiquidazione is written after the other register elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StatoLiquidazioneType StatoLiquidazione {
            get {
                return this.statoLiquidazioneField;
            }
            set {
                this.statoLiquidazioneField = value;
            }
        }
    }
}
