/*
 * Models an article code: its type and its value. Each property wraps one private field for
 * XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class CodiceArticoloType {
        
        private string codiceTipoField;
        
        private string codiceValoreField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceTipo {
            get {
                return this.codiceTipoField;
            }
            set {
                this.codiceTipoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceValore {
            get {
                return this.codiceValoreField;
            }
            set {
                this.codiceValoreField = value;
            }
        }
    }
}
