/*
 * Models the seller's fiscal representative. Each property wraps one private field for
 * XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class RappresentanteFiscaleType {
        
        private DatiAnagraficiRappresentanteType datiAnagraficiField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiAnagraficiRappresentanteType DatiAnagrafici {
            get {
                return this.datiAnagraficiField;
            }
            set {
                this.datiAnagraficiField = value;
            }
        }
    }
}
