/*
 * Models one payment: payee, method, due date, amount and bank coordinates. Each property wraps
 * one private field for XmlSerializer, with unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// XmlSerializer builds instances through the implicit public parameterless constructor, so
    /// adding a constructor with parameters also needs an explicit parameterless one.
    /// </summary>
    [System.SerializableAttribute()]
    public class DettaglioPagamentoType {
        
        /// <summary>
        /// Reference-typed fields stay null until set, and XmlSerializer writes no element for a
        /// null string, so an unset payee is simply left out.
        /// </summary>
        private string beneficiarioField;
        
        private ModalitaPagamentoType modalitaPagamentoField;
        
        /// <summary>
        /// Holds DateTime.MinValue until set, and the value reaches the XML only when
        /// DataScadenzaPagamentoSpecified is true.
        /// </summary>
        private System.DateTime dataScadenzaPagamentoField;
        
        /// <summary>
        /// A value-typed field is always written unless a flag like this one exists. The serializer
        /// pairs this flag with DataScadenzaPagamento by name and sets it to true when it reads the
        /// element back.
        /// </summary>
        private bool dataScadenzaPagamentoFieldSpecified;
        
        /// <summary>
        /// Has no Specified flag, so the amount element is always written, as "0.00" when nothing
        /// was assigned.
        /// </summary>
        private decimal importoPagamentoField;
        
        private string istitutoFinanziarioField;
        
        private string iBANField;
        
        private string aBIField;
        
        private string cABField;
        
        private string bICField;
        
        private string codicePagamentoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Beneficiario {
            get {
                return this.beneficiarioField;
            }
            set {
                this.beneficiarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ModalitaPagamentoType ModalitaPagamento {
            get {
                return this.modalitaPagamentoField;
            }
            set {
                this.modalitaPagamentoField = value;
            }
        }
        
        /// <summary>
        /// DataType "date" writes only the calendar part, as yyyy-MM-dd, and drops the time of day.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DataScadenzaPagamento {
            get {
                return this.dataScadenzaPagamentoField;
            }
            set {
                this.dataScadenzaPagamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataScadenzaPagamentoSpecified {
            get {
                return this.dataScadenzaPagamentoFieldSpecified;
            }
            set {
                this.dataScadenzaPagamentoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportoPagamento {
            get {
                // Always two decimals, rounded where needed: 1234.5m gives "1234.50", 7m gives
                // "7.00" and 0.126m gives "0.13", so the text can differ from
                // ImportoPagamentoValue.
                return this.importoPagamentoField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                // Parsing uses NumberStyles.Number, so a comma counts as a group separator and
                // "1,5" reads as 15. Null, empty or non-numeric text throws, which makes
                // deserialization fail.
                this.importoPagamentoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImportoPagamentoValue {
            get {
                // Returns the stored decimal unrounded. Setting it changes what ImportoPagamento
                // writes, since both share one field.
                return this.importoPagamentoField;
            }
            set {
                this.importoPagamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IstitutoFinanziario {
            get {
                return this.istitutoFinanziarioField;
            }
            set {
                this.istitutoFinanziarioField = value;
            }
        }
        
        /// <summary>
        /// IBAN, ABI, CAB and BIC are stored and written as given, with no check of length or
        /// characters. As strings they keep any leading zeros.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IBAN {
            get {
                return this.iBANField;
            }
            set {
                this.iBANField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ABI {
            get {
                return this.aBIField;
            }
            set {
                this.aBIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAB {
            get {
                return this.cABField;
            }
            set {
                this.cABField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BIC {
            get {
                return this.bICField;
            }
            set {
                this.bICField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodicePagamento {
            get {
                return this.codicePagamentoField;
            }
            set {
                this.codicePagamentoField = value;
            }
        }
    }
}
