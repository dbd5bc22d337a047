/*
 * Defines the root of an electronic invoice, with its header, its transmission data and a fiscal
 * id, for XmlSerializer, beside three string and exception helpers. FatturaElettronicaType holds
 * one header and the array of bodies; the header holds the transmission data and the parties, and
 * DatiTrasmissioneType names the transmitter through IdFiscaleType. Each property wraps one
 * private field, with unqualified element form. The helpers cut a string into fixed-size pieces,
 * gather the messages of an AggregateException and strip the characters XML 1.0 forbids.
 */
namespace DalveLio
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal static class Extensions
    {
        /// <summary>
        /// Cuts value into pieces of size characters from the front, so only the last piece can be
        /// shorter. For "abcdefg" and 3 the loop takes "abc" and "def" and leaves "g" to add after
        /// it. For "abc" the loop never runs, since 3 &gt; 3 fails, and the result is just "abc".
        /// value must not be null, because rest.Length is read at once.
        /// </summary>
        public static string[] Split(this string value, int size)
        {
            var rest = value;
            var list = new List<string>();
            while (rest.Length > size)
            {
                list.Add(rest.Substring(0, size));
                rest = rest.Substring(size, rest.Length - size);
            }
            // Adding the remainder after the loop means the result always has at least one
            // element, an empty string for empty input.
            list.Add(rest);

            return list.ToArray();
        }

        /// <summary>
        /// Joins the Message of each direct inner exception, each followed by a line break, and
        /// gives an empty string when there are none. Nested aggregates are not flattened: an inner
        /// AggregateException adds just its own Message.
        /// </summary>
        public static string CompositeMessage(this AggregateException aex)
        {
            var sb = new StringBuilder();
            foreach (Exception ex in aex.InnerExceptions)
                sb.AppendLine(ex.Message);
            return sb.ToString();
        }

        /// <summary>
        /// Drops the characters that XML 1.0 does not allow (control characters other than tab,
        /// line feed and carriage return, lone surrogates, U+FFFE and U+FFFF); a null or empty
        /// string comes back as it is.
        /// </summary>
        public static string RemoveInvalidXmlChars(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                // XmlConvert.IsXmlChar rejects each half of a surrogate pair on its own. So a
                // well-formed pair is copied here as two chars, and i skips the low half. Without
                // this branch every character above U+FFFF, such as an emoji, would be lost.
                if (char.IsHighSurrogate(value[i]) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
                    sb.Append(value[i]).Append(value[++i]);
                else if (System.Xml.XmlConvert.IsXmlChar(value[i]))
                    sb.Append(value[i]);
            }
            return sb.ToString();
        }
    }

    [System.SerializableAttribute()]
    public class FatturaElettronicaType {
        
        private FatturaElettronicaHeaderType fatturaElettronicaHeaderField;
        
        private FatturaElettronicaBodyType[] fatturaElettronicaBodyField;
        
        private VersioneSchemaType versione11Field;
        
        private FormatoTrasmissioneType versioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FatturaElettronicaHeaderType FatturaElettronicaHeader {
            get {
                return this.fatturaElettronicaHeaderField;
            }
            set {
                this.fatturaElettronicaHeaderField = value;
            }
        }
        
        /// <summary>
        /// Naming the XmlElement on the array makes each body its own FatturaElettronicaBody
        /// element directly under the root, with no wrapping element; a null array writes no body
        /// at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FatturaElettronicaBody", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FatturaElettronicaBodyType[] FatturaElettronicaBody {
            get {
                return this.fatturaElettronicaBodyField;
            }
            set {
                this.fatturaElettronicaBodyField = value;
            }
        }
        
        /// <summary>
        /// This property and versione below both map to the attribute versione, one typed by schema
        /// version and one by transmission format. XmlSerializer refuses two members with the same
        /// attribute name in one type, so the serializer must be built with overrides that ignore
        /// one of them.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("versione")]
        public VersioneSchemaType versione11 {
            get {
                return this.versione11Field;
            }
            set {
                this.versione11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FormatoTrasmissioneType versione {
            get {
                return this.versioneField;
            }
            set {
                this.versioneField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    public class FatturaElettronicaHeaderType {
        
        private DatiTrasmissioneType datiTrasmissioneField;
        
        private CedentePrestatoreType cedentePrestatoreField;
        
        private RappresentanteFiscaleType rappresentanteFiscaleField;
        
        private CessionarioCommittenteType cessionarioCommittenteField;
        
        private TerzoIntermediarioSoggettoEmittenteType terzoIntermediarioOSoggettoEmittenteField;
        
        private SoggettoEmittenteType soggettoEmittenteField;
        
        private bool soggettoEmittenteFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiTrasmissioneType DatiTrasmissione {
            get {
                return this.datiTrasmissioneField;
            }
            set {
                this.datiTrasmissioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CedentePrestatoreType CedentePrestatore {
            get {
                return this.cedentePrestatoreField;
            }
            set {
                this.cedentePrestatoreField = value;
            }
        }
        
        /// <summary>
        /// Class-typed members such as this one are left out of the XML when null, so a block that
        /// is not set does not appear.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RappresentanteFiscaleType RappresentanteFiscale {
            get {
                return this.rappresentanteFiscaleField;
            }
            set {
                this.rappresentanteFiscaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CessionarioCommittenteType CessionarioCommittente {
            get {
                return this.cessionarioCommittenteField;
            }
            set {
                this.cessionarioCommittenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TerzoIntermediarioSoggettoEmittenteType TerzoIntermediarioOSoggettoEmittente {
            get {
                return this.terzoIntermediarioOSoggettoEmittenteField;
            }
            set {
                this.terzoIntermediarioOSoggettoEmittenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoggettoEmittenteType SoggettoEmittente {
            get {
                return this.soggettoEmittenteField;
            }
            set {
                this.soggettoEmittenteField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer writes SoggettoEmittente only while this is true, and sets it to true when
        /// it reads the element. The enum field always holds a value, so without this flag the
        /// element would always appear, its default included.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SoggettoEmittenteSpecified {
            get {
                return this.soggettoEmittenteFieldSpecified;
            }
            set {
                this.soggettoEmittenteFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    public class DatiTrasmissioneType {
        
        private IdFiscaleType idTrasmittenteField;
        
        private string progressivoInvioField;
        
        private FormatoTrasmissioneType formatoTrasmissioneField;
        
        private string codiceDestinatarioField;
        
        private ContattiTrasmittenteType contattiTrasmittenteField;
        
        private string pecDestinatarioField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdFiscaleType IdTrasmittente {
            get {
                return this.idTrasmittenteField;
            }
            set {
                this.idTrasmittenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string ProgressivoInvio {
            get {
                return this.progressivoInvioField;
            }
            set {
                this.progressivoInvioField = value;
            }
        }
        
        /// <summary>
        /// Unlike the string and class members around it, this enum is always written; a value
        /// never set is written as the enum's zero value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FormatoTrasmissioneType FormatoTrasmissione {
            get {
                return this.formatoTrasmissioneField;
            }
            set {
                this.formatoTrasmissioneField = value;
            }
        }
        
        /// <summary>
        /// Both this and PECDestinatario are plain strings that are omitted when null; this class
        /// does not check one against the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodiceDestinatario {
            get {
                return this.codiceDestinatarioField;
            }
            set {
                this.codiceDestinatarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContattiTrasmittenteType ContattiTrasmittente {
            get {
                return this.contattiTrasmittenteField;
            }
            set {
                this.contattiTrasmittenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PECDestinatario {
            get {
                return this.pecDestinatarioField;
            }
            set {
                this.pecDestinatarioField = value;
            }
        }
    }

    /// <summary>
    /// A fiscal identity as a country code plus a code, used here for the transmitter; both are
    /// plain strings with no format check in this class.
    /// </summary>
    [System.SerializableAttribute()]
    public class IdFiscaleType {
        
        private string idPaeseField;
        
        private string idCodiceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IdPaese {
            get {
                return this.idPaeseField;
            }
            set {
                this.idPaeseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IdCodice {
            get {
                return this.idCodiceField;
            }
            set {
                this.idCodiceField = value;
            }
        }
    }
}
