/*
 * Models a delivery note reference. Each property wraps one private field for XmlSerializer, with
 * unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// NumeroDDT drops out when null, but DataDDT has no Specified flag. It is written on every
    /// serialization, and a date never assigned goes out as 0001-01-01.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiDDTType {
        
        private string numeroDDTField;
        
        private System.DateTime dataDDTField;
        
        private string[] riferimentoNumeroLineaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroDDT {
            get {
                return this.numeroDDTField;
            }
            set {
                this.numeroDDTField = value;
            }
        }
        
        /// <summary>
        /// DataType "date" keeps only the day part on output; a value read back is at midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DataDDT {
            get {
                return this.dataDDTField;
            }
            set {
                this.dataDDTField = value;
            }
        }
        
        /// <summary>
        /// Each array item becomes its own RiferimentoNumeroLinea element directly under this
        /// block, with no wrapper element. A null array writes none, and on input the repeated
        /// elements are gathered into the array in document order.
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
    }
}
