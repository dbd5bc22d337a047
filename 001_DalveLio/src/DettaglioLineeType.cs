/*
 * Models one detail line. PriceDecimalNumber and QuantityDecimalNumber set how many decimals
 * PrezzoUnitario and Quantita are written with. Each property wraps one private field for
 * XmlSerializer, with unqualified element form.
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
    /// PrezzoTotale and AliquotaIVA use fixed formats and are always written. Quantita has a
    /// Specified flag but PrezzoUnitario does not, so a unit price is written even when it is zero.
    /// </summary>
    [System.SerializableAttribute()]
    public class DettaglioLineeType {
        
        /// <summary>
        /// NumeroLinea is plain text. Nothing here assigns line numbers or checks that they are
        /// unique.
        /// </summary>
        private string numeroLineaField;
        
        private TipoCessionePrestazioneType tipoCessionePrestazioneField;
        
        private bool tipoCessionePrestazioneFieldSpecified;
        
        /// <summary>
        /// The lists CodiceArticolo, ScontoMaggiorazione and AltriDatiGestionali each write one
        /// element per item, in list order, with no wrapper. A null list writes nothing.
        /// </summary>
        private List<CodiceArticoloType> codiceArticoloField;
        
        private string descrizioneField;
        
        /// <summary>
        /// This field backs both Quantita and QuantitaValue. The text form is produced only when
        /// the getter runs.
        /// </summary>
        private decimal quantitaField;
        
        private bool quantitaFieldSpecified;
        
        private string unitaMisuraField;
        
        private System.DateTime dataInizioPeriodoField;
        
        private bool dataInizioPeriodoFieldSpecified;
        
        private System.DateTime dataFinePeriodoField;
        
        private bool dataFinePeriodoFieldSpecified;
        
        private decimal prezzoUnitarioField;
        
        private List<ScontoMaggiorazioneType> scontoMaggiorazioneField;
        
        private decimal prezzoTotaleField;
        
        private decimal aliquotaIVAField;
        
        private RitenutaType ritenutaField;
        
        private bool ritenutaFieldSpecified;
        
        private NaturaType naturaField;
        
        private bool naturaFieldSpecified;
        
        private string riferimentoAmministrazioneField;
        
        private List<AltriDatiGestionaliType> altriDatiGestionaliField;
        
        /// <summary>
        /// Both decimal counts start at 2 on every new instance, including instances XmlSerializer
        /// creates on read. They are XmlIgnore, so they never come from the XML.
        /// </summary>
        private int priceDecimalNumberField = 2;
        
        private int quantityDecimalNumberField = 2;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroLinea {
            get {
                return this.numeroLineaField;
            }
            set {
                this.numeroLineaField = value;
            }
        }
        
        /// <summary>
        /// TipoCessionePrestazione appears only while TipoCessionePrestazioneSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TipoCessionePrestazioneType TipoCessionePrestazione {
            get {
                return this.tipoCessionePrestazioneField;
            }
            set {
                this.tipoCessionePrestazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoCessionePrestazioneSpecified {
            get {
                return this.tipoCessionePrestazioneFieldSpecified;
            }
            set {
                this.tipoCessionePrestazioneFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CodiceArticolo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<CodiceArticoloType> CodiceArticolo {
            get {
                return this.codiceArticoloField;
            }
            set {
                this.codiceArticoloField = value;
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
        
        /// <summary>
        /// The format is rebuilt on every read from QuantityDecimalNumber. With a count of 3 the
        /// format is 0.000, so 1.5 becomes 1.500 and 2.34567 becomes 2.346. A negative count makes
        /// the string constructor throw ArgumentOutOfRangeException. The quantity is written only
        /// while QuantitaSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Quantita {
            get {
                return this.quantitaField.ToString("0." + new string('0', this.quantityDecimalNumberField), CultureInfo.InvariantCulture);
            }
            set {
                this.quantitaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal QuantitaValue {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer sets this flag to true on read when Quantita is present. Setting
        /// QuantitaValue or Quantita does not change it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitaSpecified {
            get {
                return this.quantitaFieldSpecified;
            }
            set {
                this.quantitaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnitaMisura {
            get {
                return this.unitaMisuraField;
            }
            set {
                this.unitaMisuraField = value;
            }
        }
        
        /// <summary>
        /// Only the date part is written. Each period date is optional through its own flag, and
        /// the start and end dates are not compared.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DataInizioPeriodo {
            get {
                return this.dataInizioPeriodoField;
            }
            set {
                this.dataInizioPeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInizioPeriodoSpecified {
            get {
                return this.dataInizioPeriodoFieldSpecified;
            }
            set {
                this.dataInizioPeriodoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DataFinePeriodo {
            get {
                return this.dataFinePeriodoField;
            }
            set {
                this.dataFinePeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataFinePeriodoSpecified {
            get {
                return this.dataFinePeriodoFieldSpecified;
            }
            set {
                this.dataFinePeriodoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// With the default count of 2, 12.3456 becomes 12.35. With PriceDecimalNumber set to 4 it
        /// becomes 12.3456, and 5 becomes 5.0000. Set the count before serializing, because it is
        /// read only when this getter runs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PrezzoUnitario {
            get {
                return this.prezzoUnitarioField.ToString("0." + new string('0', this.priceDecimalNumberField), CultureInfo.InvariantCulture);
            }
            set {
                this.prezzoUnitarioField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal PrezzoUnitarioValue {
            get {
                return this.prezzoUnitarioField;
            }
            set {
                this.prezzoUnitarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ScontoMaggiorazione", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ScontoMaggiorazioneType> ScontoMaggiorazione {
            get {
                return this.scontoMaggiorazioneField;
            }
            set {
                this.scontoMaggiorazioneField = value;
            }
        }
        
        /// <summary>
        /// PrezzoTotale uses the fixed format 0.00######, independent of PriceDecimalNumber: 10
        /// becomes 10.00 and 10.125 stays 10.125. Nothing here computes it from Quantita and
        /// PrezzoUnitario.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PrezzoTotale {
            get {
                return this.prezzoTotaleField.ToString("0.00######", CultureInfo.InvariantCulture);
            }
            set {
                this.prezzoTotaleField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal PrezzoTotaleValue {
            get {
                return this.prezzoTotaleField;
            }
            set {
                this.prezzoTotaleField = value;
            }
        }
        
        /// <summary>
        /// The rate is always written with two decimals, so a line left at zero is written as 0.00.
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
        /// Ritenuta is left out unless RitenutaSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RitenutaType Ritenuta {
            get {
                return this.ritenutaField;
            }
            set {
                this.ritenutaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RitenutaSpecified {
            get {
                return this.ritenutaFieldSpecified;
            }
            set {
                this.ritenutaFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Natura is optional through NaturaSpecified. It is set independently of the AliquotaIVA
        /// value.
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RiferimentoAmministrazione {
            get {
                return this.riferimentoAmministrazioneField;
            }
            set {
                this.riferimentoAmministrazioneField = value;
            }
        }
        
        /// <summary>
        /// Each item becomes its own AltriDatiGestionali element. A null list writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AltriDatiGestionali", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<AltriDatiGestionaliType> AltriDatiGestionali {
            get {
                return this.altriDatiGestionaliField;
            }
            set {
                this.altriDatiGestionaliField = value;
            }
        }
        
        /// <summary>
        /// This count is not serialized. A line read from XML therefore formats PrezzoUnitario with
        /// 2 decimals until the count is changed, whatever precision the source text had.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int PriceDecimalNumber {
            get {
                return this.priceDecimalNumberField;
            }
            set {
                this.priceDecimalNumberField = value;
            }
        }
        
        /// <summary>
        /// This plays the same role as PriceDecimalNumber, but for Quantita, and it also starts at
        /// 2.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int QuantityDecimalNumber {
            get {
                return this.quantityDecimalNumberField;
            }
            set {
                this.quantityDecimalNumberField = value;
            }
        }
    }
}
