/*
 * Models the summary of one VAT rate or nature. Each property wraps one private field for
 * XmlSerializer, with unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// AliquotaIVA, ImponibileImporto and Imposta have no Specified flag, so they are always
    /// written, as 0.00 if never set. SpeseAccessorie, Arrotondamento, Natura and EsigibilitaIVA
    /// appear only when their flags are true.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiRiepilogoType {
        
        /// <summary>
        /// This field backs both AliquotaIVA and AliquotaIVAValue, so writing through one changes
        /// what the other returns.
        /// </summary>
        private decimal aliquotaIVAField;
        
        private NaturaType naturaField;
        
        private bool naturaFieldSpecified;
        
        private decimal speseAccessorieField;
        
        private bool speseAccessorieFieldSpecified;
        
        private decimal arrotondamentoField;
        
        private bool arrotondamentoFieldSpecified;
        
        private decimal imponibileImportoField;
        
        private decimal impostaField;
        
        private EsigibilitaIVAType esigibilitaIVAField;
        
        private bool esigibilitaIVAFieldSpecified;
        
        private string riferimentoNormativoField;
        
        /// <summary>
        /// The rate is written with exactly two decimals: 22 becomes 22.00 and 4.5 becomes 4.50.
        /// The setter parses invariant text, so 22,00 or empty text throws FormatException and
        /// leaves the field unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AliquotaIVA {
            get {
                return this.aliquotaIVAField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.aliquotaIVAField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal AliquotaIVAValue {
            get {
                return this.aliquotaIVAField;
            }
            set {
                this.aliquotaIVAField = value;
            }
        }
        
        /// <summary>
        /// Natura is written only while NaturaSpecified is true. XmlSerializer sets that flag on
        /// read when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NaturaType Natura {
            get {
                return this.naturaField;
            }
            set {
                this.naturaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NaturaSpecified {
            get {
                return this.naturaFieldSpecified;
            }
            set {
                this.naturaFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// This amount is written with two decimals, so 10 becomes 10.00. It is left out unless
        /// SpeseAccessorieSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SpeseAccessorie {
            get {
                return this.speseAccessorieField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.speseAccessorieField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal SpeseAccessorieValue {
            get {
                return this.speseAccessorieField;
            }
            set {
                this.speseAccessorieField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeseAccessorieSpecified {
            get {
                return this.speseAccessorieFieldSpecified;
            }
            set {
                this.speseAccessorieFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Unlike the other amounts here, rounding keeps up to eight decimals. For example, -0.005
        /// is written as -0.005, 0.2 as 0.20, and 0.000000004 as 0.00.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Arrotondamento {
            get {
                return this.arrotondamentoField.ToString("0.00######", CultureInfo.InvariantCulture);
            }
            set {
                this.arrotondamentoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ArrotondamentoValue {
            get {
                return this.arrotondamentoField;
            }
            set {
                this.arrotondamentoField = value;
            }
        }
        
        /// <summary>
        /// Setting ArrotondamentoValue alone leaves this flag false, so the rounding amount is not
        /// written until the flag is turned on.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ArrotondamentoSpecified {
            get {
                return this.arrotondamentoFieldSpecified;
            }
            set {
                this.arrotondamentoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The taxable amount is rounded to two decimals on write, so 100.456 becomes 100.46. The
        /// stored decimal keeps its full precision.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImponibileImporto {
            get {
                return this.imponibileImportoField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.imponibileImportoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImponibileImportoValue {
            get {
                return this.imponibileImportoField;
            }
            set {
                this.imponibileImportoField = value;
            }
        }
        
        /// <summary>
        /// The tax amount is stored as given. This class does not derive it from ImponibileImporto
        /// and AliquotaIVA, so the three are set independently.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Imposta {
            get {
                return this.impostaField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.impostaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImpostaValue {
            get {
                return this.impostaField;
            }
            set {
                this.impostaField = value;
            }
        }
        
        /// <summary>
        /// EsigibilitaIVA is left out unless EsigibilitaIVASpecified is true, and that flag is set
        /// to true on read when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EsigibilitaIVAType EsigibilitaIVA {
            get {
                return this.esigibilitaIVAField;
            }
            set {
                this.esigibilitaIVAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EsigibilitaIVASpecified {
            get {
                return this.esigibilitaIVAFieldSpecified;
            }
            set {
                this.esigibilitaIVAFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// This is a plain string, left out while null and written as given otherwise.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RiferimentoNormativo {
            get {
                return this.riferimentoNormativoField;
            }
            set {
                this.riferimentoNormativoField = value;
            }
        }
    }
}
