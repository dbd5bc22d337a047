/*
 * Models the virtual stamp duty block. Each property wraps one private field for XmlSerializer,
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
    public class DatiBolloType {
        
        private BolloVirtualeType bolloVirtualeField;
        
        private decimal importoBolloField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BolloVirtualeType BolloVirtuale {
            get {
                return this.bolloVirtualeField;
            }
            set {
                this.bolloVirtualeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportoBollo {
            get {
                return this.importoBolloField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.importoBolloField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImportoBolloValue {
            get {
                return this.importoBolloField;
            }
            set {
                this.importoBolloField = value;
            }
        }
    }
}
