/*
 * Models a related document: purchase order, contract, agreement, receipt or linked invoice. Each
 * property wraps one private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Every member is optional: strings and the array are left out when null, and Data appears
    /// only while DataSpecified is true. RiferimentoNumeroLinea is written first because it is
    /// declared first.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiDocumentiCorrelatiType {
        
        /// <summary>
        /// Line numbers are held as strings and are not checked or normalised, so "01" and "1" are
        /// kept as different entries.
        /// </summary>
        private string[] riferimentoNumeroLineaField;
        
        private string idDocumentoField;
        
        private System.DateTime dataField;
        
        private bool dataFieldSpecified;
        
        private string numItemField;
        
        private string codiceCommessaConvenzioneField;
        
        private string codiceCUPField;
        
        private string codiceCIGField;
        
        /// <summary>
        /// Unwrapped repeated element: an array of three items produces three sibling
        /// RiferimentoNumeroLinea elements, and an empty or null array produces none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RiferimentoNumeroLinea", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] RiferimentoNumeroLinea {
            get {
                return this.riferimentoNumeroLineaField;
            }
            set {
                this.riferimentoNumeroLineaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IdDocumento {
            get {
                return this.idDocumentoField;
            }
            set {
                this.idDocumentoField = value;
            }
        }
        
        /// <summary>
        /// Written as a date-only element. Unless DataSpecified is true, the value is not written,
        /// whatever it holds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer sets this when it reads a Data element. When the object is filled in code,
        /// assign Data and then set this to true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataSpecified {
            get {
                return this.dataFieldSpecified;
            }
            set {
                this.dataFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Text rather than a number, so no range or format is enforced on it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumItem {
            get {
                return this.numItemField;
            }
            set {
                this.numItemField = value;
            }
        }
        
        /// <summary>
        /// CodiceCommessaConvenzione, CodiceCUP and CodiceCIG are independent strings. Each null
        /// one is skipped, and none is checked against the others.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceCommessaConvenzione {
            get {
                return this.codiceCommessaConvenzioneField;
            }
            set {
                this.codiceCommessaConvenzioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceCUP {
            get {
                return this.codiceCUPField;
            }
            set {
                this.codiceCUPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceCIG {
            get {
                return this.codiceCIGField;
            }
            set {
                this.codiceCIGField = value;
            }
        }
    }
}
