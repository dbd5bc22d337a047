/*
 * Models the seller's identity, professional register and fiscal regime. Each property wraps one
 * private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Adds NumeroIscrizioneAlbo, DataIscrizioneAlbo and RegimeFiscale to the IdFiscaleIVA,
    /// CodiceFiscale and Anagrafica trio. Reference members drop out when null, the date depends on
    /// its Specified flag, and RegimeFiscale has no flag at all.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiAnagraficiCedenteType {
        
        private IdFiscaleType idFiscaleIVAField;
        
        private string codiceFiscaleField;
        
        private AnagraficaType anagraficaField;
        
        private string numeroIscrizioneAlboField;
        
        /// <summary>
        /// Starts at DateTime.MinValue and reaches the output only while
        /// dataIscrizioneAlboFieldSpecified is true.
        /// </summary>
        private System.DateTime dataIscrizioneAlboField;
        
        private bool dataIscrizioneAlboFieldSpecified;
        
        private RegimeFiscaleType regimeFiscaleField;
        
        /// <summary>
        /// Written first. Nothing here requires IdFiscaleIVA or CodiceFiscale to be set, nor that
        /// only one of them is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdFiscaleType IdFiscaleIVA {
            get {
                return this.idFiscaleIVAField;
            }
            set {
                this.idFiscaleIVAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AnagraficaType Anagrafica {
            get {
                return this.anagraficaField;
            }
            set {
                this.anagraficaField = value;
            }
        }
        
        /// <summary>
        /// Plain text with no check on its form; a null value produces no element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroIscrizioneAlbo {
            get {
                return this.numeroIscrizioneAlboField;
            }
            set {
                this.numeroIscrizioneAlboField = value;
            }
        }
        
        /// <summary>
        /// DataType "date" writes yyyy-MM-dd and drops the time, so a value set at 15:30 reads back
        /// as midnight of the same day.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DataIscrizioneAlbo {
            get {
                return this.dataIscrizioneAlboField;
            }
            set {
                this.dataIscrizioneAlboField = value;
            }
        }
        
        /// <summary>
        /// Must be set to true along with DataIscrizioneAlbo for the date to be written. After
        /// deserialization, false means the element was absent from the input.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataIscrizioneAlboSpecified {
            get {
                return this.dataIscrizioneAlboFieldSpecified;
            }
            set {
                this.dataIscrizioneAlboFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Declared last, so it is written after the register data. With no RegimeFiscaleSpecified
        /// member, XmlSerializer has no flag by which to skip it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RegimeFiscaleType RegimeFiscale {
            get {
                return this.regimeFiscaleField;
            }
            set {
                this.regimeFiscaleField = value;
            }
        }
    }
}
