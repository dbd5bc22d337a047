/*
 * Models the fiscal representative block for XmlSerializer as a VAT identifier plus company-name
 * and personal-name fields. Every property is a plain field wrapper with unqualified element form
 * and no logic.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class RappresentanteFiscaleCessionarioType {
        
        private IdFiscaleType idFiscaleIVAField;
        
        private string denominazioneField;
        
        private string nomeField;
        
        private string cognomeField;
        
        /// <summary>
        /// IdFiscaleIVA is a nested object, so it serializes as a child element with its own inner
        /// elements.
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
        
        /// <summary>
        /// Nothing here limits which name fields are filled: Denominazione, Nome and Cognome can
        /// all be set, and every non-null one is written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string Denominazione {
            get {
                return this.denominazioneField;
            }
            set {
                this.denominazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string Cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
            }
        }
    }
}
