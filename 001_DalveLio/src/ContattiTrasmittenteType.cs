/*
 * Holds the transmitter's phone and email for XmlSerializer; each is written as an unqualified
 * child element and left out when null.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class ContattiTrasmittenteType {
        
        private string telefonoField;
        
        private string emailField;
        
        /// <summary>
        /// Telefono is typed as normalizedString while Email uses the default string type; neither
        /// setter checks its value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string Telefono {
            get {
                return this.telefonoField;
            }
            set {
                this.telefonoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
}
