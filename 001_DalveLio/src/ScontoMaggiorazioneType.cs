/*
 * Models a discount or increase, as a percentage or an amount. Importo writes up to eight decimals
 * (1.2.1) and Importo12 two (1.2), both as the element Importo and from the same value; the
 * version overrides hide one of them. Each property wraps one private field for XmlSerializer,
 * with unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class ScontoMaggiorazioneType {
        
        private TipoScontoMaggiorazioneType tipoField;
        
        private decimal percentualeField;
        
        private bool percentualeFieldSpecified;
        
        private decimal importoField;
        
        private bool importoFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TipoScontoMaggiorazioneType Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Percentuale {
            get {
                return this.percentualeField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.percentualeField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal PercentualeValue {
            get {
                return this.percentualeField;
            }
            set {
                this.percentualeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentualeSpecified {
            get {
                return this.percentualeFieldSpecified;
            }
            set {
                this.percentualeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Importo {
            get {
                return this.importoField.ToString("0.00######", CultureInfo.InvariantCulture);
            }
            set {
                this.importoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImportoValue {
            get {
                return this.importoField;
            }
            set {
                this.importoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImportoSpecified {
            get {
                return this.importoFieldSpecified;
            }
            set {
                this.importoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Importo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Importo12 {
            get {
                return this.importoFieldSpecified ? this.importoField.ToString("0.00", CultureInfo.InvariantCulture) : null;
            }
            set {
                this.importoField = decimal.Parse(value, CultureInfo.InvariantCulture);
                this.importoFieldSpecified = true;
            }
        }
    }
}
