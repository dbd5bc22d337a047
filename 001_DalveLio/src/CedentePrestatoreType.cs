/*
 * Models the seller or provider block of an electronic invoice as a plain object that
 * XmlSerializer maps to and from XML. Each property wraps one private field with no logic. Every
 * element uses the unqualified form, so child elements carry no namespace prefix of their own.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Serializable data holder. XmlSerializer leaves out any reference property that is null, so
    /// only the blocks a caller fills appear in the output.
    /// </summary>
    [System.SerializableAttribute()]
    public class CedentePrestatoreType {
        
        private DatiAnagraficiCedenteType datiAnagraficiField;
        
        /// <summary>
        /// Sede and StabileOrganizzazione share the IndirizzoType shape, so one address type serves
        /// both elements; assigning the same instance to both writes its content twice.
        /// </summary>
        private IndirizzoType sedeField;
        
        private IndirizzoType stabileOrganizzazioneField;
        
        private IscrizioneREAType iscrizioneREAField;
        
        private ContattiType contattiField;
        
        private string riferimentoAmministrazioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiAnagraficiCedenteType DatiAnagrafici {
            get {
                return this.datiAnagraficiField;
            }
            set {
                this.datiAnagraficiField = value;
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IscrizioneREAType IscrizioneREA {
            get {
                return this.iscrizioneREAField;
            }
            set {
                this.iscrizioneREAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContattiType Contatti {
            get {
                return this.contattiField;
            }
            set {
                this.contattiField = value;
            }
        }
        
        /// <summary>
        /// The normalizedString setting only tells the serializer the XSD type; the setter itself
        /// neither trims nor checks the text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string RiferimentoAmministrazione {
            get {
                return this.riferimentoAmministrazioneField;
            }
            set {
                this.riferimentoAmministrazioneField = value;
            }
        }
    }
}
