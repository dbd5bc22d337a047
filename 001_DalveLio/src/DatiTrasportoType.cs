/*
 * Models the transport data of an accompanying invoice. Each property wraps one private field for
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
    /// The two weights and the transport start date are optional through Specified flags. Every
    /// string member is written as given and left out while null.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiTrasportoType {
        
        private DatiAnagraficiVettoreType datiAnagraficiVettoreField;
        
        private string mezzoTrasportoField;
        
        private string causaleTrasportoField;
        
        /// <summary>
        /// NumeroColli is kept as text, so no number format, range or decimal rule applies to it.
        /// </summary>
        private string numeroColliField;
        
        private string descrizioneField;
        
        private string unitaMisuraPesoField;
        
        /// <summary>
        /// The gross and net weights each back a text element and a decimal ...Value member. The
        /// two weights are independent, and nothing compares them.
        /// </summary>
        private decimal pesoLordoField;
        
        private bool pesoLordoFieldSpecified;
        
        private decimal pesoNettoField;
        
        private bool pesoNettoFieldSpecified;
        
        private System.DateTime dataInizioTrasportoField;
        
        private bool dataInizioTrasportoFieldSpecified;
        
        private IndirizzoType indirizzoResaField;
        
        /// <summary>
        /// This is an optional nested block, written only when it is non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiAnagraficiVettoreType DatiAnagraficiVettore {
            get {
                return this.datiAnagraficiVettoreField;
            }
            set {
                this.datiAnagraficiVettoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MezzoTrasporto {
            get {
                return this.mezzoTrasportoField;
            }
            set {
                this.mezzoTrasportoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CausaleTrasporto {
            get {
                return this.causaleTrasportoField;
            }
            set {
                this.causaleTrasportoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroColli {
            get {
                return this.numeroColliField;
            }
            set {
                this.numeroColliField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnitaMisuraPeso {
            get {
                return this.unitaMisuraPesoField;
            }
            set {
                this.unitaMisuraPesoField = value;
            }
        }
        
        /// <summary>
        /// The gross weight is written with two decimals: 12.5 becomes 12.50 and 0.456 becomes
        /// 0.46. On read, invalid or empty text throws FormatException.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PesoLordo {
            get {
                return this.pesoLordoField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.pesoLordoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal PesoLordoValue {
            get {
                return this.pesoLordoField;
            }
            set {
                this.pesoLordoField = value;
            }
        }
        
        /// <summary>
        /// The gross weight is written only while this flag is true. Setting PesoLordoValue does
        /// not turn it on.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PesoLordoSpecified {
            get {
                return this.pesoLordoFieldSpecified;
            }
            set {
                this.pesoLordoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// This uses the same two-decimal format as PesoLordo. It is controlled by its own flag,
        /// PesoNettoSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PesoNetto {
            get {
                return this.pesoNettoField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.pesoNettoField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal PesoNettoValue {
            get {
                return this.pesoNettoField;
            }
            set {
                this.pesoNettoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PesoNettoSpecified {
            get {
                return this.pesoNettoFieldSpecified;
            }
            set {
                this.pesoNettoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// DataType=date keeps only the calendar date, so any time of day held in the DateTime is
        /// dropped on write.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DataInizioTrasporto {
            get {
                return this.dataInizioTrasportoField;
            }
            set {
                this.dataInizioTrasportoField = value;
            }
        }
        
        /// <summary>
        /// While this flag is false, the date is not written, even if DataInizioTrasporto holds a
        /// value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInizioTrasportoSpecified {
            get {
                return this.dataInizioTrasportoFieldSpecified;
            }
            set {
                this.dataInizioTrasportoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// This is an optional address block, written only when it is non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IndirizzoType IndirizzoResa {
            get {
                return this.indirizzoResaField;
            }
            set {
                this.indirizzoResaField = value;
            }
        }
    }
}
