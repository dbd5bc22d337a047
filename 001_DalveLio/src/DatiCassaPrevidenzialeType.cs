/*
 * Models a social security fund block. Each property wraps one private field for XmlSerializer,
 * with unqualified element form.
 * Amounts are set as decimals through the XmlIgnore members named ...Value and written as
 * the text element beside them, with a '.' separator and the decimals the format asks for.
 */
namespace DalveLio
{
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// Mixes always-written members with optional ones. AlCassa, ImportoContributoCassa and
    /// AliquotaIVA have no Specified flag, so they are written on every serialization and show
    /// "0.00" if never set. ImponibileCassa, Ritenuta and Natura are written only while their flags
    /// are true.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiCassaPrevidenzialeType {
        
        private TipoCassaType tipoCassaField;
        
        /// <summary>
        /// Backing value for AlCassa and AlCassaValue. It keeps full precision; only the string
        /// property rounds.
        /// </summary>
        private decimal alCassaField;
        
        private decimal importoContributoCassaField;
        
        private decimal imponibileCassaField;
        
        private bool imponibileCassaFieldSpecified;
        
        private decimal aliquotaIVAField;
        
        private RitenutaType ritenutaField;
        
        private bool ritenutaFieldSpecified;
        
        private NaturaType naturaField;
        
        private bool naturaFieldSpecified;
        
        private string riferimentoAmministrazioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TipoCassaType TipoCassa {
            get {
                return this.tipoCassaField;
            }
            set {
                this.tipoCassaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AlCassa {
            get {
                // Rounds to two decimals on output: AlCassaValue = 4.567m gives "4.57". Reading
                // that back sets AlCassaValue to 4.57, so digits past the second are lost in a
                // round trip.
                return this.alCassaField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                // Parses with the invariant culture, so "4.57" gives 4.57m. A null or malformed
                // value throws here, and XmlSerializer.Deserialize reports that as an
                // InvalidOperationException.
                this.alCassaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal AlCassaValue {
            get {
                return this.alCassaField;
            }
            set {
                this.alCassaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportoContributoCassa {
            get {
                // Same two-decimal output as AlCassa. A contribution never assigned is written as
                // "0.00" rather than left out, since nothing here marks it optional.
                return this.importoContributoCassaField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.importoContributoCassaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImportoContributoCassaValue {
            get {
                return this.importoContributoCassaField;
            }
            set {
                this.importoContributoCassaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImponibileCassa {
            get {
                // This getter returns a string even when ImponibileCassaSpecified is false. The
                // flag, not this getter, keeps the element out of the output.
                return this.imponibileCassaField.ToString("0.00", CultureInfo.InvariantCulture);
            }
            set {
                this.imponibileCassaField = decimal.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal ImponibileCassaValue {
            get {
                return this.imponibileCassaField;
            }
            set {
                this.imponibileCassaField = value;
            }
        }
        
        /// <summary>
        /// Defaults to false: set it to true along with ImponibileCassaValue, or the amount is not
        /// written. After reading, true means the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImponibileCassaSpecified {
            get {
                return this.imponibileCassaFieldSpecified;
            }
            set {
                this.imponibileCassaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AliquotaIVA {
            get {
                // 22m is written as "22.00" and 0m as "0.00". Both are emitted, because this
                // member has no Specified flag.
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
        /// Written only while RitenutaSpecified is true. On input, XmlSerializer sets that flag
        /// when it finds a Ritenuta element.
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
        /// Paired with NaturaSpecified in the same way as Ritenuta. While the flag is false, the
        /// stored Natura value is ignored on output, whatever it holds.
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
        /// Being a string, it needs no Specified flag: a null value leaves the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RiferimentoAmministrazione {
            get {
                return this.riferimentoAmministrazioneField;
            }
            set {
                this.riferimentoAmministrazioneField = value;
            }
        }
    }
}
