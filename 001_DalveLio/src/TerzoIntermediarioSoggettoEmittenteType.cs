/*
 * Models the third party or intermediary that issues the invoice. Each property wraps one private
 * field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class TerzoIntermediarioSoggettoEmittenteType {
        
        private DatiAnagraficiTerzoIntermediarioType datiAnagraficiField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiAnagraficiTerzoIntermediarioType DatiAnagrafici {
            get {
                return this.datiAnagraficiField;
            }
            set {
                this.datiAnagraficiField = value;
            }
        }
    }
}
