/*
 * Models a withholding tax block. CausalePagamento and CausalePagamento12 both write the element
 * CausalePagamento with the code list of their version; the version overrides hide the one that
 * does not apply. Each property wraps one private field for XmlSerializer, with unqualified
 * element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class DatiRitenutaType {
        
        private TipoRitenutaType tipoRitenutaField;
        
        private decimal importoRitenutaField;
        
        private decimal aliquotaRitenutaField;
        
        private CausalePagamentoType causalePagamentoField;
        
        private CausalePagamentoType12 causalePagamento12Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TipoRitenutaType TipoRitenuta {
            get {
                return this.tipoRitenutaField;
            }
            set {
                this.tipoRitenutaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportoRitenuta {
            get {
                return this.importoRitenutaField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.importoRitenutaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImportoRitenutaValue {
            get {
                return this.importoRitenutaField;
            }
            set {
                this.importoRitenutaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AliquotaRitenuta {
            get {
                return this.aliquotaRitenutaField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.aliquotaRitenutaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal AliquotaRitenutaValue {
            get {
                return this.aliquotaRitenutaField;
            }
            set {
                this.aliquotaRitenutaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CausalePagamentoType CausalePagamento {
            get {
                return this.causalePagamentoField;
            }
            set {
                this.causalePagamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CausalePagamento", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CausalePagamentoType12 CausalePagamento12 {
            get {
                return this.causalePagamento12Field;
            }
            set {
                this.causalePagamento12Field = value;
            }
        }
    }
}
