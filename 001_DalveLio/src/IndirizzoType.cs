/*
 * Models an address: registered office, permanent establishment or place of delivery. Each
 * property wraps one private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class IndirizzoType {
        
        /// <summary>
        /// Every field is a string left null until set, and XmlSerializer writes no element for a
        /// null one, so any part of the address can be left out by not setting it.
        /// </summary>
        private string indirizzoField;
        
        /// <summary>
        /// A string, so whatever text is given is written exactly as it stands.
        /// </summary>
        private string numeroCivicoField;
        
        /// <summary>
        /// Kept as a string, so leading zeros survive. Nothing checks its length or that it holds
        /// only digits.
        /// </summary>
        private string cAPField;
        
        private string comuneField;
        
        /// <summary>
        /// Provincia, like the other fields, is written as given, with no case conversion or length
        /// check.
        /// </summary>
        private string provinciaField;
        
        private string nazioneField;
        
        /// <summary>
        /// Element order in the XML follows the order of the properties in this class, so
        /// reordering them changes the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                this.indirizzoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroCivico {
            get {
                return this.numeroCivicoField;
            }
            set {
                this.numeroCivicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAP {
            get {
                return this.cAPField;
            }
            set {
                this.cAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Comune {
            get {
                return this.comuneField;
            }
            set {
                this.comuneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Provincia {
            get {
                return this.provinciaField;
            }
            set {
                this.provinciaField = value;
            }
        }
        
        /// <summary>
        /// Nazione is written as given, with no check of its format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Nazione {
            get {
                return this.nazioneField;
            }
            set {
                this.nazioneField = value;
            }
        }
    }
}
