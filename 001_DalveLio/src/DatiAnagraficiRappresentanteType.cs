/*
 * Models the fiscal representative's identity. Each property wraps one private field for
 * XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Identity block with the same three members as the buyer's. Elements come out in declaration
    /// order: IdFiscaleIVA, CodiceFiscale, Anagrafica.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiAnagraficiRappresentanteType {
        
        /// <summary>
        /// Null unless assigned; while null, the IdFiscaleIVA element is left out of the output.
        /// </summary>
        private IdFiscaleType idFiscaleIVAField;
        
        private string codiceFiscaleField;
        
        private AnagraficaType anagraficaField;
        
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
        /// Free text written unchanged: no length or character check is made here, and a null value
        /// produces no element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
            }
        }
        
        /// <summary>
        /// Carries the representative's name as a nested AnagraficaType element, written after
        /// CodiceFiscale.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AnagraficaType Anagrafica {
            get {
                return this.anagraficaField;
            }
            set {
                this.anagraficaField = value;
            }
        }
    }
}
