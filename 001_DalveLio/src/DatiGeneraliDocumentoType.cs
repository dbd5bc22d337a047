/*
 * Models the document's own data: type, currency, date, number, withholding, stamp duty, funds,
 * discounts, total and reasons. Each property wraps one private field for XmlSerializer, with
 * unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Data is a non-nullable DateTime with no Specified flag, so it is always written. If it is
    /// never set, it holds DateTime.MinValue and is written as 0001-01-01. Divisa and Numero are
    /// strings that are left out while null and written as given otherwise.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiGeneraliDocumentoType {
        
        private TipoDocumentoType tipoDocumentoField;
        
        private string divisaField;
        
        private System.DateTime dataField;
        
        private string numeroField;
        
        private DatiRitenutaType[] datiRitenutaField;
        
        private DatiBolloType datiBolloField;
        
        private DatiCassaPrevidenzialeType[] datiCassaPrevidenzialeField;
        
        private ScontoMaggiorazioneType[] scontoMaggiorazioneField;
        
        /// <summary>
        /// This field backs both ImportoTotaleDocumento and ImportoTotaleDocumentoValue, so writing
        /// through either one changes what the other returns.
        /// </summary>
        private decimal importoTotaleDocumentoField;
        
        /// <summary>
        /// Only ImportoTotaleDocumentoSpecified changes this flag. Neither amount setter touches
        /// it, so the flag stays false until a caller sets it.
        /// </summary>
        private bool importoTotaleDocumentoFieldSpecified;
        
        private decimal arrotondamentoField;
        
        private bool arrotondamentoFieldSpecified;
        
        /// <summary>
        /// Each string in this list becomes its own Causale element, in list order. A null list
        /// writes no Causale element.
        /// </summary>
        private List<string> causaleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TipoDocumentoType TipoDocumento {
            get {
                return this.tipoDocumentoField;
            }
            set {
                this.tipoDocumentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Divisa {
            get {
                return this.divisaField;
            }
            set {
                this.divisaField = value;
            }
        }
        
        /// <summary>
        /// DataType=date makes XmlSerializer write only the calendar date, in the form yyyy-MM-dd,
        /// and drop the time of day. When read back, the time is midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        /// <summary>
        /// Each array item is written as a separate DatiRitenuta sibling element, with no wrapping
        /// element around them. A null or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiRitenuta", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiRitenutaType[] DatiRitenuta {
            get {
                return this.datiRitenutaField;
            }
            set {
                this.datiRitenutaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiBolloType DatiBollo {
            get {
                return this.datiBolloField;
            }
            set {
                this.datiBolloField = value;
            }
        }
        
        /// <summary>
        /// This uses the same repeated-element pattern as DatiRitenuta, under the name
        /// DatiCassaPrevidenziale.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiCassaPrevidenziale", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiCassaPrevidenzialeType[] DatiCassaPrevidenziale {
            get {
                return this.datiCassaPrevidenzialeField;
            }
            set {
                this.datiCassaPrevidenzialeField = value;
            }
        }
        
        /// <summary>
        /// This is also written as repeated ScontoMaggiorazione siblings, one per array item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ScontoMaggiorazione", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ScontoMaggiorazioneType[] ScontoMaggiorazione {
            get {
                return this.scontoMaggiorazioneField;
            }
            set {
                this.scontoMaggiorazioneField = value;
            }
        }
        
        /// <summary>
        /// The total is written only while ImportoTotaleDocumentoSpecified is true. The getter
        /// rounds to exactly two decimals: 1234.5 becomes 1234.50 and 99.999 becomes 100.00. The
        /// setter parses with the invariant culture, so text such as 12,50, or empty text, throws
        /// FormatException and leaves the field unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportoTotaleDocumento {
            get {
                return this.importoTotaleDocumentoField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.importoTotaleDocumentoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        /// <summary>
        /// Setting an amount here does not set ImportoTotaleDocumentoSpecified. Without that flag,
        /// the total is left out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImportoTotaleDocumentoValue {
            get {
                return this.importoTotaleDocumentoField;
            }
            set {
                this.importoTotaleDocumentoField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer looks for a bool named after a member plus Specified. It uses that bool to
        /// decide whether to write the member, and it sets the bool to true on read when the
        /// element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImportoTotaleDocumentoSpecified {
            get {
                return this.importoTotaleDocumentoFieldSpecified;
            }
            set {
                this.importoTotaleDocumentoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The format 0.00###### keeps at least two and at most eight decimals. For example, 0.1
        /// becomes 0.10, 0.12345 stays 0.12345, and 0.123456789 rounds to 0.12345679.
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
        /// This follows the same pattern as ImportoTotaleDocumentoSpecified: Arrotondamento appears
        /// only while this flag is true, and setting ArrotondamentoValue leaves the flag as it was.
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
        
        [System.Xml.Serialization.XmlElementAttribute("Causale", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<string> Causale {
            get {
                return this.causaleField;
            }
            set {
                this.causaleField = value;
            }
        }
    }
}
