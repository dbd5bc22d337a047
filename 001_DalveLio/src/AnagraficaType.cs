/*
 * Models a name: a company name, or a first name and a surname, and the EORI code. Each property
 * wraps one private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Nothing here checks which of Denominazione, Nome and Cognome are filled. All four members
    /// are strings, and XmlSerializer writes only those that are not null, so choosing a company
    /// name or a personal name is left to the caller.
    /// </summary>
    [System.SerializableAttribute()]
    public class AnagraficaType {
        
        private string denominazioneField;
        
        private string nomeField;
        
        private string cognomeField;
        
        private string codEORIField;
        
        /// <summary>
        /// Declared first, so it is written first; moving the properties changes the order of the
        /// elements in the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Denominazione {
            get {
                return this.denominazioneField;
            }
            set {
                this.denominazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
            }
        }
        
        /// <summary>
        /// Comes last in the output. A null value writes no CodEORI element, and reading XML that
        /// lacks one leaves this null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodEORI {
            get {
                return this.codEORIField;
            }
            set {
                this.codEORIField = value;
            }
        }
    }
}
