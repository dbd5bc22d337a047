/*
 * Models the buyer block. StabileOrganizzazione and RappresentanteFiscale exist from version 1.2
 * on; the 1.1 overrides hide them. Each property wraps one private field for XmlSerializer, with
 * unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Holds four child blocks, written in the order the properties are declared: DatiAnagrafici,
    /// Sede, StabileOrganizzazione, RappresentanteFiscale. Moving a property here moves its element
    /// in the output.
    /// </summary>
    [System.SerializableAttribute()]
    public class CessionarioCommittenteType {
        
        private DatiAnagraficiCessionarioType datiAnagraficiField;
        
        private IndirizzoType sedeField;
        
        private IndirizzoType stabileOrganizzazioneField;
        
        private RappresentanteFiscaleCessionarioType rappresentanteFiscaleField;
        
        /// <summary>
        /// DatiAnagraficiCessionarioType is a class, so a null value leaves the element out.
        /// Nothing in this class requires it to be set before serialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiAnagraficiCessionarioType DatiAnagrafici {
            get {
                return this.datiAnagraficiField;
            }
            set {
                this.datiAnagraficiField = value;
            }
        }
        
        /// <summary>
        /// Sede and StabileOrganizzazione share IndirizzoType. In the XML only the element name
        /// tells the two addresses apart, and on input each element fills its own property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IndirizzoType Sede {
            get {
                return this.sedeField;
            }
            set {
                this.sedeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IndirizzoType StabileOrganizzazione {
            get {
                return this.stabileOrganizzazioneField;
            }
            set {
                this.stabileOrganizzazioneField = value;
            }
        }
        
        /// <summary>
        /// Declared last, so RappresentanteFiscale is written after both addresses.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RappresentanteFiscaleCessionarioType RappresentanteFiscale {
            get {
                return this.rappresentanteFiscaleField;
            }
            set {
                this.rappresentanteFiscaleField = value;
            }
        }
    }
}
