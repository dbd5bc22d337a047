/*
 * Models additional management data of a line: a type with a text, a number and a date. Each
 * property wraps one private field for XmlSerializer, with unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Each of the three values is optional on output. TipoDato and RiferimentoTesto are left out
    /// when null. The number and the date are value types with no null, so each is written only
    /// while its Specified flag is true.
    /// </summary>
    [System.SerializableAttribute()]
    public class AltriDatiGestionaliType {
        
        private string tipoDatoField;
        
        private string riferimentoTestoField;
        
        /// <summary>
        /// RiferimentoNumero and RiferimentoNumeroValue both read and write this one value, so
        /// setting either changes what the other returns. It starts at zero.
        /// </summary>
        private decimal riferimentoNumeroField;
        
        /// <summary>
        /// XmlSerializer reads this through RiferimentoNumeroSpecified. While it is false, the
        /// RiferimentoNumero element is skipped even if the number is non-zero.
        /// </summary>
        private bool riferimentoNumeroFieldSpecified;
        
        private System.DateTime riferimentoDataField;
        
        private bool riferimentoDataFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TipoDato {
            get {
                return this.tipoDatoField;
            }
            set {
                this.tipoDatoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RiferimentoTesto {
            get {
                return this.riferimentoTestoField;
            }
            set {
                this.riferimentoTestoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RiferimentoNumero {
            get {
                // Writes at least two and at most eight decimals: 5m gives "5.00", 12.345m gives
                // "12.345", and 1.123456789m is rounded to "1.12345679".
                return this.riferimentoNumeroField.ToString("0.00######", CultureInfo.InvariantCulture);
            }
            set {
                // Parses with the invariant culture. A null value throws ArgumentNullException and
                // text such as "abc" throws FormatException, so a malformed element stops
                // deserialization.
                this.riferimentoNumeroField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal RiferimentoNumeroValue {
            get {
                return this.riferimentoNumeroField;
            }
            set {
                this.riferimentoNumeroField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer sets this to true when it reads a RiferimentoNumero element. When the
        /// object is filled in code, set it to true after RiferimentoNumeroValue, or the number is
        /// not written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RiferimentoNumeroSpecified {
            get {
                return this.riferimentoNumeroFieldSpecified;
            }
            set {
                this.riferimentoNumeroFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// DataType "date" makes XmlSerializer write only yyyy-MM-dd. Any time part is dropped, so
        /// a value read back is at midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime RiferimentoData {
            get {
                return this.riferimentoDataField;
            }
            set {
                this.riferimentoDataField = value;
            }
        }
        
        /// <summary>
        /// Works like RiferimentoNumeroSpecified. Left false, the date is not written, and a date
        /// never assigned stays at DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RiferimentoDataSpecified {
            get {
                return this.riferimentoDataFieldSpecified;
            }
            set {
                this.riferimentoDataFieldSpecified = value;
            }
        }
    }
}
