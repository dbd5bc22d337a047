/*
 * Models the payment conditions and their details. Each property wraps one private field for
 * XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// This pairs one conditions value with its list of details. A null or empty DettaglioPagamento
    /// array writes no detail elements.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiPagamentoType {
        
        private CondizioniPagamentoType condizioniPagamentoField;
        
        private DettaglioPagamentoType[] dettaglioPagamentoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CondizioniPagamentoType CondizioniPagamento {
            get {
                return this.condizioniPagamentoField;
            }
            set {
                this.condizioniPagamentoField = value;
            }
        }
        
        /// <summary>
        /// Each array item is written as a separate DettaglioPagamento sibling, in array order,
        /// directly under this block.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DettaglioPagamento", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DettaglioPagamentoType[] DettaglioPagamento {
            get {
                return this.dettaglioPagamentoField;
            }
            set {
                this.dettaglioPagamentoField = value;
            }
        }
    }
}
