/*
 * Models the seller's contacts. Each property wraps one private field for XmlSerializer, with
 * unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Three independent strings with no format check: phone, fax and e-mail text are written
    /// exactly as set. Each null one produces no element, so an instance with all three null still
    /// serializes as an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    public class ContattiType {
        
        private string telefonoField;
        
        private string faxField;
        
        private string emailField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Telefono {
            get {
                return this.telefonoField;
            }
            set {
                this.telefonoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <summary>
        /// Email is the last child written; reordering these properties reorders the output
        /// elements.
        /// </summary>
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
