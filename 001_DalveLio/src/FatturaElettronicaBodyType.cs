/*
 * Models one invoice body: general data, goods and services, and payment data. Each property wraps
 * one private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Each of the three children is left out of the XML when its reference is null, since none of
    /// them is marked nullable.
    /// </summary>
    [System.SerializableAttribute()]
    public class FatturaElettronicaBodyType {
        
        private DatiGeneraliType datiGeneraliField;
        
        private DatiBeniServiziType datiBeniServiziField;
        
        /// <summary>
        /// A null array writes no DatiPagamento elements at all, and an empty one writes none
        /// either.
        /// </summary>
        private DatiPagamentoType[] datiPagamentoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiGeneraliType DatiGenerali {
            get {
                return this.datiGeneraliField;
            }
            set {
                this.datiGeneraliField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiBeniServiziType DatiBeniServizi {
            get {
                return this.datiBeniServiziField;
            }
            set {
                this.datiBeniServiziField = value;
            }
        }
        
        /// <summary>
        /// Naming the element on an array makes each item a sibling DatiPagamento element directly
        /// inside the body, in array order, with no wrapper. Reading collects those elements back
        /// into the array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiPagamento", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiPagamentoType[] DatiPagamento {
            get {
                return this.datiPagamentoField;
            }
            set {
                this.datiPagamentoField = value;
            }
        }
    }
}
