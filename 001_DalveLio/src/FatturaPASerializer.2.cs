/*
 * Turns a domain Invoice into a FatturaElettronica object graph and then into XML text. The result
 * is either a public-administration or private SdI file (SDI11 or SDI12 layout) or an EFattura
 * variant that adds B2B codes. Each public Serialize entry point records the format, the SdI
 * version and the B2B flag in instance fields, then runs the shared SerializeToXml. That method
 * fills the header and body, validates the object, serializes it with a version-specific
 * XmlSerializer cached per process, checks the text against the schema and optionally encrypts it.
 * Codes from the invoice are translated through caller-registered coding matches, looked up by
 * area (PA or B2B), coding type and source code. A missing required match raises an Exception with
 * an Italian message.
 */
namespace DalveLio
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using DalveLio.DataObjects;

    /// <summary>
    /// Exposed to COM through IFatturaPASerializer only. No class interface is generated, so COM
    /// clients see the interface members, and the explicit implementations below forward to the
    /// public methods. An instance keeps registered codings and coding matches across calls, plus
    /// per-call format state that every Serialize call overwrites.
    /// </summary>
    [ComVisible(true)]
    [Guid("465F4765-DAED-4501-8B21-595A17689B0D")]
    [ComDefaultInterface(typeof(IFatturaPASerializer))]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.FatturaPASerializer")]
    public class FatturaPASerializer : IFatturaPASerializer
    {
        /// <summary>
        /// Upper bound for one AltriDatiGestionali text. It is passed to Split when text is
        /// chunked, and AddSerialNumbers uses it to pack serial codes, e.g. serial chunks never
        /// grow past 60 characters when appending another code.
        /// </summary>
        private const int AltriDatiGestionaliRiferimentoTestoSize = 60;
        /// <summary>
        /// Descrizione values longer than this are cut to their first 1000 characters by
        /// AddDescrizione.
        /// </summary>
        private const int RowDetailDescriptionSize = 1000;
        /// <summary>
        /// Added as the first Causale line for EFattura output when xmlEFatturaVersion is TS0100.
        /// AddEFatturaIdentity picks between this and the TS0110 constant.
        /// </summary>
        private const string EFatturaIdentity0100 = "Formato #TS0100#";
        private const string EFatturaIdentity0101 = "Formato #TS0101#";
        /// <summary>
        /// Prefix of the Causale line built by AddEFatturaRecipientId, e.g. recipient code "ABC"
        /// gives "Recipient #ABC#".
        /// </summary>
        private const string EFatturaRecipientLabel = "Recipient #";
        /// <summary>
        /// Written as CodiceDestinatario for EFattura TS0100 output. The TS0110 variant uses
        /// EFatturaIPACode11 instead.
        /// </summary>
        private const string EFatturaIPACode10 = "TEAMSY";
        private const string EFatturaIPACode11 = "TEAMSYS";
        /// <summary>
        /// Area keys for coding-match lookups. PA matches decode codes into schema enums (regime,
        /// document type, nature, fund, payment). B2B matches supply the extra EFattura
        /// descriptions.
        /// </summary>
        private const string AreaPA = "PA";
        private const string AreaB2B = "B2B";
        /// <summary>
        /// Code of the B2B AdditionalCharges coding looked up in the plain codings list for
        /// DocumentedCharges rows in EFattura output.
        /// </summary>
        private const string CodiceAltreSpeseAccessorie = "SP99";
        /// <summary>
        /// Seven-zero recipient code. For SDI12 it replaces an empty recipient code, and an
        /// explicit value equal to it is handled the same way, letting PECDestinatario carry the
        /// address.
        /// </summary>
        private const string SDICodeNull = "0000000";

        /// <summary>
        /// Codings registered through AddCoding. In this class they are read only for the SP99
        /// additional-charge lookup in AddDettaglioLinea.
        /// </summary>
        private List<Coding> codings;
        /// <summary>
        /// Source-to-destination code translations. The TryDecode helpers and the EFattura B2B
        /// lookups take the first match for area, coding type and code.
        /// </summary>
        private CodingMatches codingMatches;
        /// <summary>
        /// Holds validation messages for the last SerializeToXml call. They are cleared at its
        /// start and exposed through ValidationMessages.
        /// </summary>
        private FatturaPAValidator fatturaPAValidator;
        /// <summary>
        /// Per-call state set by the public Serialize methods before SerializeToXml runs. Helpers
        /// read these fields instead of parameters, so they only describe the call in progress.
        /// </summary>
        private XmlFormatType xmlFormatType;
        private XmlSdIVersion xmlSdIVersion;
        private XmlEFatturaVersion xmlEFatturaVersion;
        /// <summary>
        /// Running DettaglioLinee number. AddDettaglioLinee resets it to 0 and raises it to the
        /// highest RowNumber seen. AddNote and AddCharge then increment it so extra lines are
        /// numbered after the real rows.
        /// </summary>
        private long lineNumber;
        /// <summary>
        /// True for the private-recipient and EFattura paths and false for the PA path.
        /// GetFormatoTrasmissione uses it to choose FPR12 over FPA12 under SDI12.
        /// </summary>
        private bool isB2B;
        /// <summary>
        /// Performs the Encrypt/Decrypt used when Encryption is true. It is created once per
        /// serializer.
        /// </summary>
        private InvoiceFileEncryption invoiceFileEncryption;

        /// <summary>
        /// XmlSerializers built with overrides, one per SdI version for every instance: the
        /// framework does not reuse the assembly it generates for each of them.
        /// </summary>
        private static readonly Hashtable serializers = Hashtable.Synchronized(new Hashtable());

        #region IFatturaPASerializer public methods
        /// <summary>
        /// COM entry point. It forwards unchanged to the public AddCoding.
        /// </summary>
        void IFatturaPASerializer.AddCoding(string area, CodingTypes codingType, string code, string description)
        {
            this.AddCoding(area, codingType, code, description);
        }

        /// <summary>
        /// COM entry point. It builds the match with CodingMatches.CreateCodingMatch, exactly like
        /// the public overload.
        /// </summary>
        void IFatturaPASerializer.AddCodingMatch(string area, CodingTypes codingType, string code, string destinationCode, string description)
        {
            this.AddCodingMatch(CodingMatches.CreateCodingMatch(area, codingType, code, destinationCode, description));
        }

        /// <summary>
        /// Runs the PA serialization. An AggregateException is flattened into a plain Exception
        /// carrying CompositeMessage, so the COM caller gets one message string. Other exceptions
        /// pass through unchanged.
        /// </summary>
        string IFatturaPASerializer.SerializeToXmlSdIPA(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            string result = string.Empty;
            try
            {
                result = this.SerializeToXmlSdIPA(invoice, xmlSdIVersion);
            }
            catch (AggregateException e)
            {
                // Only the composite message is kept; the AggregateException itself is not
                // attached as inner exception.
                throw new Exception(e.CompositeMessage());
            }

            return result;
        }
        
        /// <summary>
        /// Same wrapping as the PA entry point, but for the private-recipient (B2B) SdI path.
        /// </summary>
        string IFatturaPASerializer.SerializeToXmlSdIPR(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            string result = string.Empty;
            try
            {
                result = this.SerializeToXmlSdIPR(invoice, xmlSdIVersion);
            }
            catch (AggregateException e)
            {
                throw new Exception(e.CompositeMessage());
            }

            return result;
        }

        /// <summary>
        /// Same wrapping for the EFattura path, which also needs the EFattura layout version.
        /// </summary>
        string IFatturaPASerializer.SerializeToXmlEFattura(Invoice invoice, XmlSdIVersion xmlSdIVersion, XmlEFatturaVersion xmlEFatturaVersion)
        {
            string result = string.Empty;
            try
            {
                result = this.SerializeToXmlEFattura(invoice, xmlSdIVersion, xmlEFatturaVersion);
            }
            catch (AggregateException e)
            {
                throw new Exception(e.CompositeMessage());
            }

            return result;
        }

        /// <summary>
        /// Materializes the validator's messages into an array, the form a COM client can consume.
        /// </summary>
        string[] IFatturaPASerializer.ValidationMessages
        {
            get
            {
                return this.ValidationMessages.ToArray();
            }
        }

        /// <summary>
        /// COM entry point for BuildFileName, which throws when country, tax identifiers or
        /// progressive number are missing.
        /// </summary>
        string IFatturaPASerializer.BuildFileName(Invoice invoice)
        {
            return this.BuildFileName(invoice);
        }

        bool IFatturaPASerializer.Encryption
        {
            get
            {
                return this.Encryption;
            }

            set
            {
                this.Encryption = value;
            }
        }
        #endregion IFatturaPASerializer public methods

        /// <summary>
        /// Starts with no codings or matches, so every TryDecode fails until the caller registers
        /// them. Encryption is on by default.
        /// </summary>
        public FatturaPASerializer()
        {
            this.codings = new List<Coding>();
            this.codingMatches = new CodingMatches();
            this.fatturaPAValidator = new FatturaPAValidator();
            this.lineNumber = 0;
            this.isB2B = false;
            // Output is encrypted unless the caller sets Encryption to false before serializing.
            this.Encryption = true;
            this.invoiceFileEncryption = new InvoiceFileEncryption();
        }

        /// <summary>
        /// Appends without checking for duplicates. Lookups later use FirstOrDefault, so the
        /// earliest matching coding wins.
        /// </summary>
        public void AddCoding(string area, CodingTypes codingType, string code, string description)
        {
            this.codings.Add(new Coding(codingType) { Area = area, Code = code, Description = description });
        }

        /// <summary>
        /// Public overload. CreateCodingMatch chooses the concrete CodingMatch subtype that the
        /// TryDecode helpers later cast to.
        /// </summary>
        public void AddCodingMatch(string area, CodingTypes codingType, string code, string destinationCode, string description)
        {
            this.AddCodingMatch(CodingMatches.CreateCodingMatch(area, codingType, code, destinationCode, description));
        }

        private void AddCodingMatch(CodingMatch codingMatch)
        {
            this.codingMatches.Add(codingMatch);
        }

        /// <summary>
        /// Translates a PA-area fiscal-regime code through the first matching coding match. The out
        /// value starts as RF01 only because out parameters must be assigned; callers use it only
        /// when true is returned. The method returns false when no match exists or the match cannot
        /// parse its destination code. The cast assumes matches of type FiscalRegime are
        /// FiscalRegimeCodingMatch instances; any other subtype raises InvalidCastException.
        /// </summary>
        private bool TryDecodeFiscalRegime(string area, string code, out RegimeFiscaleType regimeFiscale)
        {
             regimeFiscale = RegimeFiscaleType.RF01;
            CodingMatch codingMatch = this.codingMatches.Find(area, CodingTypes.FiscalRegime, code).FirstOrDefault();
            if (codingMatch != null &&
                ((FiscalRegimeCodingMatch)codingMatch).TryParseRegimeFiscaleType(out regimeFiscale))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same pattern as TryDecodeFiscalRegime, for document types. TD01 is only the placeholder
        /// for the out parameter.
        /// </summary>
        private bool TryDecodeDocumentType(string area, string code, out TipoDocumentoType tipoDocumento)
        {
            tipoDocumento = TipoDocumentoType.TD01;
            CodingMatch codingMatch = this.codingMatches.Find(area, CodingTypes.DocumentType, code).FirstOrDefault();
            if (codingMatch != null &&
                ((DocumentTypeCodingMatch)codingMatch).TryParseDocumentType(out tipoDocumento))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same pattern, for insurance fund (cassa) types. TC01 is a placeholder, not a fallback
        /// the callers rely on.
        /// </summary>
        private bool TryDecodeInsuranceFund(string area, string code, out TipoCassaType tipoCassa)
        {
            tipoCassa = TipoCassaType.TC01;
            CodingMatch codingMatch = this.codingMatches.Find(area, CodingTypes.InsuranceFundType, code).FirstOrDefault();
            if (codingMatch != null &&
                ((InsuranceFundTypeCodingMatch)codingMatch).TryParseTipoCassaType(out tipoCassa))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same pattern, for VAT nature. Callers differ on a false result: some throw, while others
        /// (AddCharge, summary and row natures) leave Natura unspecified.
        /// </summary>
        private bool TryDecodeVATNature(string area, string code, out NaturaType natura)
        {
            natura = NaturaType.N1;
            CodingMatch codingMatch = this.codingMatches.Find(area, CodingTypes.VATNature, code).FirstOrDefault();
            if (codingMatch != null &&
                ((VATNatureCodingMatch)codingMatch).TryParseNaturaType(out natura))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same pattern, for payment methods. AddDatiPagamento throws when this returns false.
        /// </summary>
        private bool TryDecodePaymentMethod(string area, string code, out ModalitaPagamentoType modalitaPagamento)
        {
            modalitaPagamento = ModalitaPagamentoType.MP01;
            CodingMatch codingMatch = this.codingMatches.Find(area, CodingTypes.PaymentMethod, code).FirstOrDefault();
            if (codingMatch != null &&
                ((PaymentMethodCodingMatch)codingMatch).TryParseModalitaPagamentoType(out modalitaPagamento))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// PA path: SdI format with isB2B false, so SDI12 output gets FormatoTrasmissione FPA12.
        /// </summary>
        public string SerializeToXmlSdIPA(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            this.xmlFormatType = XmlFormatType.SDI;
            this.xmlSdIVersion = xmlSdIVersion;
            this.isB2B = false;

            return this.SerializeToXml(invoice);
        }

        /// <summary>
        /// EFattura path: sets the EFattura version that drives CodiceDestinatario and the first
        /// Causale line. isB2B is true, so SDI12 output uses FPR12.
        /// </summary>
        public string SerializeToXmlEFattura(Invoice invoice, XmlSdIVersion xmlSdIVersion, XmlEFatturaVersion xmlEFatturaVersion)
        {
            this.xmlFormatType = XmlFormatType.EFattura;
            this.xmlSdIVersion = xmlSdIVersion;
            this.xmlEFatturaVersion = xmlEFatturaVersion;
            this.isB2B = true;

            return this.SerializeToXml(invoice);
        }

        /// <summary>
        /// Private-recipient SdI path: same as the PA path except isB2B is true, which yields FPR12
        /// under SDI12.
        /// </summary>
        public string SerializeToXmlSdIPR(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            this.xmlFormatType = XmlFormatType.SDI;
            this.xmlSdIVersion = xmlSdIVersion;
            this.isB2B = true;

            return this.SerializeToXml(invoice);
        }

        /// <summary>
        /// Read by SerializeToXml after schema validation. When false, the plain XML text is
        /// returned.
        /// </summary>
        public bool Encryption { get; set; }

        private string EncryptXmlInvoice(string xmlInvoiceToEncrypt)
        {
            return this.invoiceFileEncryption.Encrypt(xmlInvoiceToEncrypt);
        }

        /// <summary>
        /// Counterpart of EncryptXmlInvoice. Nothing in this class calls it during serialization.
        /// </summary>
        private string DecryptXmlInvoice(string encryptedXmlInvoice)
        {
            return this.invoiceFileEncryption.Decrypt(encryptedXmlInvoice);
        }

        /// <summary>
        /// Messages from the most recent SerializeToXml. They reflect both object validation and
        /// XML schema validation.
        /// </summary>
        public IEnumerable<string> ValidationMessages
        {
            get
            {
                return this.fatturaPAValidator.ValidationMessages;
            }
        }

        /// <summary>
        /// Builds the transmission file name from the transmitter's country code, its VAT id (or
        /// fiscal code when the VAT id is empty) and the sending progressive number. For example,
        /// country "IT", VAT id "12345" and progressive "00001" give "IT12345_00001.xml". Each
        /// missing piece throws an Exception with an Italian message instead of producing a partial
        /// name.
        /// </summary>
        public string BuildFileName(Invoice invoice)
        {
            // Country is checked first because it is the name prefix. A null Transmitter, Office
            // or Location would instead fail with a NullReferenceException.
            if (string.IsNullOrEmpty(invoice.Transmitter.Office.Location.CountryISOCode))
            {
                throw new Exception("Il campo sigla nazione non può essere nullo");
            }

            StringBuilder fileName = new StringBuilder(invoice.Transmitter.Office.Location.CountryISOCode);
            // The VAT id takes precedence; the fiscal code is used only when the VAT id is null or
            // empty.
            if (!string.IsNullOrEmpty(invoice.Transmitter.VatTaxId))
            {
                fileName.Append(invoice.Transmitter.VatTaxId);
            }
            else if (!string.IsNullOrEmpty(invoice.Transmitter.FiscalCode))
            {
                fileName.Append(invoice.Transmitter.FiscalCode);
            }
            else
            {
                throw new Exception("Il campo partita IVA e Codice fiscale non possono essere entrambi nulli");
            }

            // The underscore and ".xml" extension are appended only together with a non-empty
            // progressive number.
            if (!string.IsNullOrEmpty(invoice.SendingProgressiveNumber))
            {
                fileName.Append("_" + invoice.SendingProgressiveNumber + ".xml");
            }
            else
            {
                throw new Exception("Il progressivo di invio non può essere nullo");
            }

            return fileName.ToString();
        }

        /// <summary>
        /// Core pipeline shared by all entry points, relying on the fields set just before it is
        /// called. Order matters: the object graph must exist before validation, serialization
        /// needs the cached version-specific serializer, and schema validation runs on the
        /// unencrypted text before optional encryption.
        /// </summary>
        private string SerializeToXml(Invoice invoice)
        {
            // Building happens before messages are cleared, so if a Fill step throws,
            // ValidationMessages still holds the previous call's messages.
            FatturaElettronicaType fatturaElettronicaType = this.CreateFatturaElettronicaType(invoice);

            this.fatturaPAValidator.ClearValidationMessages();
            this.fatturaPAValidator.Validate(fatturaElettronicaType);
            
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Cache lookup keyed only by SdI version. The overrides depend on nothing else, so
                // one serializer per version serves every instance. A missing key yields null from
                // the Hashtable indexer.
                XmlSerializer serializer = (XmlSerializer)serializers[this.xmlSdIVersion];
                if (serializer == null)
                {
                    // Overriding
                    XmlAttributeOverrides xmlAttributeOverrides = this.GetOverriddenAttributesByVersion();

                    // The overrides swap namespace and root, and hide the version attribute that
                    // does not belong to this version.
                    serializer = new XmlSerializer(fatturaElettronicaType.GetType(), xmlAttributeOverrides);
                    // Two threads may both miss and build a serializer. The synchronized Hashtable
                    // keeps the store consistent and the last one written stays.
                    serializers[this.xmlSdIVersion] = serializer;
                }

                // UTF8Encoding(false) writes no byte-order mark, so the decoded string below does
                // not start with a BOM character before the XML declaration.
                serializer.Serialize(XmlWriter.Create(memoryStream, new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) }), fatturaElettronicaType);

                // The bytes are decoded as UTF-8 to match the writer encoding, giving the XML text
                // that is validated and possibly encrypted.
                string fileBytes = Encoding.UTF8.GetString(memoryStream.ToArray());
                
                // Validates the serialized text for the current format and SdI version. Its
                // findings join ValidationMessages; the result is not checked here.
                fatturaPAValidator.ValidateXmlAgainstSchema(fileBytes, xmlFormatType, xmlSdIVersion);

                if (this.Encryption)
                {
                    fileBytes = EncryptXmlInvoice(fileBytes);
                }

                return fileBytes;
            }
        }

        /// <summary>
        /// Builds version-specific serializer overrides. SDI11 moves the root into the v1.1
        /// namespace and hides PECDestinatario, StabileOrganizzazione, RappresentanteFiscale and
        /// the versione attribute. SDI12 moves it into the v1.2 namespace and hides versione11. Any
        /// other version gets an empty override set, so the types' own attributes apply.
        /// </summary>
        private XmlAttributeOverrides GetOverriddenAttributesByVersion()
        {
            XmlAttributes xmlAttributes = null;
            XmlAttributeOverrides xmlAttributeOverrides = new XmlAttributeOverrides();
            xmlAttributes = new XmlAttributes();

            // SDIv110
            if (xmlSdIVersion == XmlSdIVersion.SDI11)
            {
                // Root element name and namespace for SDI11 output; the type namespace is
                // overridden to match.
                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlType = new XmlTypeAttribute() { Namespace = "http://www.fatturapa.gov.it/sdi/fatturapa/v1.1" };
                xmlAttributes.XmlRoot = new XmlRootAttribute() { ElementName = "FatturaElettronica", Namespace = "http://www.fatturapa.gov.it/sdi/fatturapa/v1.1", IsNullable = false };
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), xmlAttributes);

                // One XmlAttributes instance with XmlIgnore is shared by every hidden member
                // below.
                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlIgnore = true;
                xmlAttributeOverrides.Add(typeof(DatiTrasmissioneType), "PECDestinatario", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(CessionarioCommittenteType), "StabileOrganizzazione", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(CessionarioCommittenteType), "RappresentanteFiscale", xmlAttributes);


                // Hides the SDI12 version attribute so only versione11 is emitted for SDI11.
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), "versione", xmlAttributes);
            }

            // SDIv120
            else if (xmlSdIVersion == XmlSdIVersion.SDI12)
            {
                // Root element and namespace for SDI12 output.
                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlType = new XmlTypeAttribute() { Namespace = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2" };
                xmlAttributes.XmlRoot = new XmlRootAttribute() { ElementName = "FatturaElettronica", Namespace = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2", IsNullable = false };
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), xmlAttributes);

                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlIgnore = true;
                // Hides the SDI11 version attribute so only versione is emitted for SDI12.
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), "versione11", xmlAttributes);
            }

            return xmlAttributeOverrides;
        }

        /// <summary>
        /// Creates the root object, sets the version attribute that matches xmlSdIVersion, then
        /// fills header and body in that order. For versions other than SDI11 and SDI12 neither
        /// version field is set.
        /// </summary>
        private FatturaElettronicaType CreateFatturaElettronicaType(Invoice invoice)
        {
            FatturaElettronicaType fatturaElettronicaType = new FatturaElettronicaType();
            if (this.xmlSdIVersion == XmlSdIVersion.SDI11)
            {
                fatturaElettronicaType.versione11 = VersioneSchemaType.Item11;
            }
            else if (this.xmlSdIVersion == XmlSdIVersion.SDI12)
            {
                // The versione value comes from GetFormatoTrasmissione, so it reads FPA12 or FPR12
                // depending on isB2B.
                fatturaElettronicaType.versione = this.GetFormatoTrasmissione();
            }
            this.FillHeader(fatturaElettronicaType, invoice);
            this.FillBody(fatturaElettronicaType, invoice);

            return fatturaElettronicaType;
        }

        /// <summary>
        /// Pre-creates the mandatory header sub-objects so the Fill methods can assign leaf fields
        /// directly. Fiscal representative and intermediary blocks are added only when the invoice
        /// carries them.
        /// </summary>
        private void FillHeader(FatturaElettronicaType fatturaElettronicaType, Invoice invoice)
        {
            // CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA is not created here;
            // FillCessionarioCommittente creates it only when the recipient has a VAT id.
            fatturaElettronicaType.FatturaElettronicaHeader = new FatturaElettronicaHeaderType();
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione = new DatiTrasmissioneType();
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente = new IdFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore = new CedentePrestatoreType();
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici = new DatiAnagraficiCedenteType();
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA = new IdFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica = new AnagraficaType();
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede = new IndirizzoType();
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente = new CessionarioCommittenteType();
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici = new DatiAnagraficiCessionarioType();
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.Anagrafica = new AnagraficaType();
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede = new IndirizzoType();

            // FillDatiTrasmissione replaces DatiTrasmissione and IdTrasmittente with new
            // instances, so the ones made above are discarded.
            this.FillDatiTrasmissione(invoice, fatturaElettronicaType);
            this.FillCedentePrestatore(invoice, fatturaElettronicaType);
            
            // Optional header blocks: without a FiscalRepresentative or Intermediary the matching
            // elements stay null and are not written.
            if (invoice.FiscalRepresentative != null)
            {
                this.FillRappresentanteFiscale(invoice, fatturaElettronicaType);
            }

            if (invoice.Intermediary != null)
            {
                this.FillIntermediario(invoice, fatturaElettronicaType);
            }

            this.FillCessionarioCommittente(invoice, fatturaElettronicaType);
        }

        /// <summary>
        /// Fills the third-party intermediary block and marks SoggettoEmittente as TZ. The
        /// IdFiscaleIVA (country from the intermediary office, VAT id) is added only for a
        /// non-empty VAT id. The fiscal code is added only when present.
        /// </summary>
        private void FillIntermediario(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente = new TerzoIntermediarioSoggettoEmittenteType();
            fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici = new DatiAnagraficiTerzoIntermediarioType();

            if (!string.IsNullOrEmpty(invoice.Intermediary.VatTaxId))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.IdFiscaleIVA = new IdFiscaleType();
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.IdFiscaleIVA.IdPaese = invoice.Intermediary.Office.Location.CountryISOCode;
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.IdFiscaleIVA.IdCodice = invoice.Intermediary.VatTaxId;
            }

            if (!string.IsNullOrEmpty(invoice.Intermediary.FiscalCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.CodiceFiscale = invoice.Intermediary.FiscalCode;
            }

            fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.Anagrafica = new AnagraficaType();

            // A non-null CompanyName (even an empty one) wins; otherwise the personal name and
            // surname are used.
            if (invoice.Intermediary.CompanyName != null)
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.Anagrafica.Denominazione = invoice.Intermediary.CompanyName;
            }
            else
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.Anagrafica.Nome = invoice.Intermediary.Name;
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.Anagrafica.Cognome = invoice.Intermediary.Surname;
            }

            // The Specified flag is needed for the enum to be written at all.
            fatturaElettronicaType.FatturaElettronicaHeader.SoggettoEmittente = SoggettoEmittenteType.TZ;
            fatturaElettronicaType.FatturaElettronicaHeader.SoggettoEmittenteSpecified = true;
        }

        /// <summary>
        /// Fills the fiscal representative. Unlike the intermediary, IdFiscaleIVA is always written
        /// from office country and VAT id, whatever their values. The fiscal code is optional, and
        /// a null CompanyName switches to Nome/Cognome.
        /// </summary>
        private void FillRappresentanteFiscale(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale = new RappresentanteFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici = new DatiAnagraficiRappresentanteType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.IdFiscaleIVA = new IdFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica = new AnagraficaType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.IdFiscaleIVA.IdPaese = invoice.FiscalRepresentative.Office.Location.CountryISOCode;
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.IdFiscaleIVA.IdCodice = invoice.FiscalRepresentative.VatTaxId;

            if (!string.IsNullOrEmpty(invoice.FiscalRepresentative.FiscalCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.CodiceFiscale = invoice.FiscalRepresentative.FiscalCode;
            }

            if (invoice.FiscalRepresentative.CompanyName != null)
            {
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica.Denominazione = invoice.FiscalRepresentative.CompanyName;
            }
            else
            {
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica.Nome = invoice.FiscalRepresentative.Name;
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica.Cognome = invoice.FiscalRepresentative.Surname;
            }
        }

        /// <summary>
        /// Fills the seller block: tax identifiers, name, professional register, fiscal regime,
        /// address, REA data, contacts and administration reference. Regime decoding and
        /// liquidation-state parsing are the required steps and throw on failure; the other parts
        /// are optional.
        /// </summary>
        private void FillCedentePrestatore(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            // The seller's VAT country comes from Sender.CountryISOCode, while Sede.Nazione below
            // comes from the office location; the two are read separately.
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdPaese = invoice.Sender.CountryISOCode;
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdCodice = invoice.Sender.VatTaxId;

            if (!string.IsNullOrEmpty(invoice.Sender.FiscalCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.CodiceFiscale = invoice.Sender.FiscalCode;
            }

            // The name rule in detail. An empty surname means a company, using Denominazione. A
            // surname plus an empty company name, or a company name equal to "Surname Name", means
            // a person, using Nome/Cognome. Anything else uses Denominazione. For example, surname
            // "X", name "Y" and company "X Y" produce Nome Y and Cognome X.
            if (string.IsNullOrEmpty(invoice.Sender.Surname))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Denominazione = invoice.Sender.CompanyName;
            }
            else if (string.IsNullOrEmpty(invoice.Sender.CompanyName) || IsCompanyNameEqualToName(invoice))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Nome = invoice.Sender.Name;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Cognome = invoice.Sender.Surname;
            }
            else
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Denominazione = invoice.Sender.CompanyName;
            }

            // The enrolment date is written only together with a register number, and only when it
            // is not DateTime.MinValue, which serves as "no date".
            if (!string.IsNullOrEmpty(invoice.Sender.ProfessionalRegisterEnrolmentNumber))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.NumeroIscrizioneAlbo = invoice.Sender.ProfessionalRegisterEnrolmentNumber;
                if (invoice.Sender.ProfessionalRegisterEnrolmentDate != DateTime.MinValue)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.DataIscrizioneAlbo = invoice.Sender.ProfessionalRegisterEnrolmentDate;
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.DataIscrizioneAlboSpecified = true;
                }
            }

            RegimeFiscaleType regimeFiscale;
            // The fiscal regime comes from the invoice's AssetsCode, decoded through the PA area.
            // An unmatched code stops the whole serialization.
            if (this.TryDecodeFiscalRegime(AreaPA, invoice.AssetsCode, out regimeFiscale))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.RegimeFiscale = regimeFiscale;
            }
            else
            {
                throw new Exception("FillCedentePrestatore: non è stato possibile decodificare il Regime fiscale - Codice " + invoice.AssetsCode);
            }

            // Address, postal code and city are copied unconditionally; only country and province
            // are guarded against empty values.
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Indirizzo = invoice.Sender.Office.Location.Address;
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.CAP = invoice.Sender.Office.Location.CAP;
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Comune = invoice.Sender.Office.Location.City;

            // il campo nazione è obbligatorio
            if (!string.IsNullOrEmpty(invoice.Sender.Office.Location.CountryISOCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Nazione = invoice.Sender.Office.Location.CountryISOCode;
            }

            if (!string.IsNullOrEmpty(invoice.Sender.Office.Location.Province))
            {
                // Province is upper-cased, so "mi" is written as "MI".
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Provincia = invoice.Sender.Office.Location.Province.ToUpper();
            }

            // With REA data present, the share capital is always marked Specified, even when
            // PaidUpCapital is zero.
            if (invoice.Sender.REAEnrollment != null)
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA = new IscrizioneREAType();
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.Ufficio = invoice.Sender.REAEnrollment.Office;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.NumeroREA = invoice.Sender.REAEnrollment.REANumber;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.CapitaleSocialeValue = invoice.Sender.REAEnrollment.PaidUpCapital;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.CapitaleSocialeSpecified = true;

                StatoLiquidazioneType statoLiquidazione;
                // Enum.TryParse is case-sensitive here and also accepts numeric strings. A null or
                // empty state fails and throws, with "non valorizzato" in the message.
                if (Enum.TryParse<StatoLiquidazioneType>(invoice.Sender.REAEnrollment.LiquidationState, out statoLiquidazione))
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.StatoLiquidazione = statoLiquidazione;
                }
                else
                {
                    throw new Exception("FillCedentePrestatore: non è stato possibile decodificare lo stato liquidazione. Stato liquidazione " + (!string.IsNullOrEmpty(invoice.Sender.REAEnrollment.LiquidationState) ? invoice.Sender.REAEnrollment.LiquidationState : " non valorizzato"));
                }
            }

            // The Contatti block is created only if at least one of phone, fax or email is
            // present, so an all-empty contact set writes no element.
            if (!string.IsNullOrEmpty(invoice.Sender.PhoneNumber) || !string.IsNullOrEmpty(invoice.Sender.Fax) || !string.IsNullOrEmpty(invoice.Sender.Email))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti = new ContattiType();

                if (!string.IsNullOrEmpty(invoice.Sender.PhoneNumber))
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti.Telefono = invoice.Sender.PhoneNumber;
                }

                if (!string.IsNullOrEmpty(invoice.Sender.Fax))
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti.Fax = invoice.Sender.Fax;
                }

                if (!string.IsNullOrEmpty(invoice.Sender.Email))
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti.Email = invoice.Sender.Email;
                }
            }

            if (!string.IsNullOrEmpty(invoice.Sender.AdministrationReference))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.RiferimentoAmministrazione = invoice.Sender.AdministrationReference;
            }
        }

        /// <summary>
        /// True only for an exact, case-sensitive match of CompanyName with Surname, a space and
        /// Name, e.g. surname "X", name "Y" matches "X Y" but not "Y X".
        /// </summary>
        private static bool IsCompanyNameEqualToName(Invoice invoice)
        {
            string surnameName = invoice.Sender.Surname + " " + invoice.Sender.Name;
            if (surnameName == invoice.Sender.CompanyName)
                return true;
            return false;
        }

        /// <summary>
        /// Fills the buyer block. At least one of VAT id or fiscal code must be present, otherwise
        /// an Exception is thrown. Company name, first name and surname are each copied when
        /// non-empty, so both Denominazione and Nome/Cognome can be set together.
        /// </summary>
        private void FillCessionarioCommittente(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            if (string.IsNullOrEmpty(invoice.Recipient.VatTaxId) && string.IsNullOrEmpty(invoice.Recipient.FiscalCode))
            {
                throw new Exception("Attenzione, la partita IVA o il codice fiscale del Cessionario/Committente devono essere valorizzati.");
            }

            // IdFiscaleIVA is created here only for a VAT id; its country comes from
            // Recipient.CountryISOCode.
            if (!string.IsNullOrEmpty(invoice.Recipient.VatTaxId))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA = new IdFiscaleType();
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA.IdPaese = invoice.Recipient.CountryISOCode;
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA.IdCodice = invoice.Recipient.VatTaxId;
            }

            if (!string.IsNullOrEmpty(invoice.Recipient.FiscalCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.CodiceFiscale = invoice.Recipient.FiscalCode;
            }

            if (!string.IsNullOrEmpty(invoice.Recipient.CompanyName))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.Anagrafica.Denominazione = invoice.Recipient.CompanyName;
            }

            if (!string.IsNullOrEmpty(invoice.Recipient.Name))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.Anagrafica.Nome = invoice.Recipient.Name;
            }

            if (!string.IsNullOrEmpty(invoice.Recipient.Surname))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.Anagrafica.Cognome = invoice.Recipient.Surname;
            }

            // The address parts are copied as they are; province is upper-cased and country is
            // written only when non-empty.
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Indirizzo = invoice.Recipient.Office.Location.Address;
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.CAP = invoice.Recipient.Office.Location.CAP;
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Comune = invoice.Recipient.Office.Location.City;

            if (!string.IsNullOrEmpty(invoice.Recipient.Office.Location.Province))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Provincia = invoice.Recipient.Office.Location.Province.ToUpper();
            }

            if (!string.IsNullOrEmpty(invoice.Recipient.Office.Location.CountryISOCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Nazione = invoice.Recipient.Office.Location.CountryISOCode;
            }
        }

        /// <summary>
        /// Fills the transmission data: transmitter id from office country and fiscal code,
        /// progressive number, format and recipient routing. Under EFattura, CodiceDestinatario is
        /// one of two constants chosen by EFattura version. For SdI versions below SDI12 it is the
        /// raw recipient code. For SDI12 an empty code or "0000000" becomes "0000000" plus any PEC
        /// address.
        /// </summary>
        private void FillDatiTrasmissione(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione = new DatiTrasmissioneType();
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente = new IdFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente.IdPaese = invoice.Transmitter.Office.Location.CountryISOCode;
            // IdCodice uses the transmitter's fiscal code, while BuildFileName prefers its VAT id;
            // the two can therefore differ.
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente.IdCodice = invoice.Transmitter.FiscalCode;
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ProgressivoInvio = invoice.SendingProgressiveNumber;
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.FormatoTrasmissione = GetFormatoTrasmissione();
            // For EFattura versions other than TS0100 and TS0110 no CodiceDestinatario is set.
            if (xmlFormatType == XmlFormatType.EFattura)
            {
                if (xmlEFatturaVersion == XmlEFatturaVersion.TS0100)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = FatturaPASerializer.EFatturaIPACode10;
                }
                else if (xmlEFatturaVersion == XmlEFatturaVersion.TS0110)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = FatturaPASerializer.EFatturaIPACode11;
                }
            }
            else
            {
                // Relies on the XmlSdIVersion enum ordering, so SDI11 and any lower value take
                // this branch.
                if (xmlSdIVersion < XmlSdIVersion.SDI12)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = invoice.Recipient.Code;
                }
                else
                {
                    // For SDI12, an empty code and an explicit "0000000" are treated the same; the
                    // PEC address, if any, then routes the invoice.
                    if (string.IsNullOrEmpty(invoice.Recipient.Code) || invoice.Recipient.Code == SDICodeNull)
                    {
                        fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = SDICodeNull;
                        if (!string.IsNullOrEmpty(invoice.Recipient.PEC))
                        {
                            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.PECDestinatario = invoice.Recipient.PEC;
                        }
                    }
                    else
                    {
                        fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = invoice.Recipient.Code;
                    }
                }

            }

            // The transmitter contact block exists only when a phone number or email is available.
            if (!string.IsNullOrEmpty(invoice.Transmitter.PhoneNumber) || !string.IsNullOrEmpty(invoice.Transmitter.Email))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ContattiTrasmittente = new ContattiTrasmittenteType();

                if (!string.IsNullOrEmpty(invoice.Transmitter.PhoneNumber))
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ContattiTrasmittente.Telefono = invoice.Transmitter.PhoneNumber;
                }

                if (!string.IsNullOrEmpty(invoice.Transmitter.Email))
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ContattiTrasmittente.Email = invoice.Transmitter.Email;
                }
            }
        }

        /// <summary>
        /// Maps the current SdI version and isB2B onto the schema format value. SDI11 gives SDI11;
        /// SDI12 gives FPR12 when isB2B is true and FPA12 otherwise. Any other version falls back
        /// to SDI11.
        /// </summary>
        private FormatoTrasmissioneType GetFormatoTrasmissione()
        {
            FormatoTrasmissioneType result = FormatoTrasmissioneType.SDI11;
            switch (this.xmlSdIVersion)
            {
                case XmlSdIVersion.SDI11:
                    result = FormatoTrasmissioneType.SDI11;
                    break;
                case XmlSdIVersion.SDI12:
                    if (this.isB2B)
                    {
                        result = FormatoTrasmissioneType.FPR12;
                    }
                    else
                    {
                        result = FormatoTrasmissioneType.FPA12;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds the single invoice body in a fixed order. Document data comes first, then
        /// EFattura Causale lines, transport and related-document references. Rows come next, then
        /// the note line, then the accessory charge lines, summaries and payment. The order of the
        /// last steps matters: line numbers must be known before the note and charges are numbered,
        /// and summaries must come after rows because rows can add a summary to the invoice.
        /// </summary>
        private void FillBody(FatturaElettronicaType fatturaElettronicaType, Invoice invoice)
        {
            // Exactly one body per file; all Add methods write into element 0.
            fatturaElettronicaType.FatturaElettronicaBody = new FatturaElettronicaBodyType[1] { new FatturaElettronicaBodyType() };

            FatturaElettronicaBodyType body = fatturaElettronicaType.FatturaElettronicaBody[0];

            body.DatiGenerali = new DatiGeneraliType();
            body.DatiGenerali.DatiGeneraliDocumento = new DatiGeneraliDocumentoType();
            body.DatiBeniServizi = new DatiBeniServiziType();

            TipoDocumentoType documentType;
            // The document type is decoded from the PA area, and an unknown code throws before
            // anything else in the body is filled.
            if (this.TryDecodeDocumentType(AreaPA, invoice.DocumentType.Code, out documentType))
            {
                body.DatiGenerali.DatiGeneraliDocumento.TipoDocumento = documentType;
            }
            else
            {
                throw new Exception("FillBody: non è stato possibile decodificare la Tipologia documento - Codice " + invoice.DocumentType.Code);
            }

            // An empty currency acronym leaves Divisa unset.
            if (!string.IsNullOrEmpty(invoice.Currency.Acronym))
            {
                // The euro symbol is mapped to "EUR"; any other acronym is written upper-cased,
                // e.g. "usd" becomes "USD".
                if (invoice.Currency.Acronym == "€")
                {
                    body.DatiGenerali.DatiGeneraliDocumento.Divisa = "EUR";
                }
                else
                {
                    body.DatiGenerali.DatiGeneraliDocumento.Divisa = invoice.Currency.Acronym.ToUpper();
                }
            }

            body.DatiGenerali.DatiGeneraliDocumento.Data = invoice.DocumentDate;

            // Serial is appended after a slash, e.g. number "15" with serial "A" gives "15/A".
            string documentNumber = invoice.DocumentNumber;
            if (!string.IsNullOrEmpty(invoice.DocumentSerial))
            {
                documentNumber += "/" + invoice.DocumentSerial;
            }

            body.DatiGenerali.DatiGeneraliDocumento.Numero = documentNumber;

            // Any non-zero stamp duty is written as a virtual stamp with that amount.
            if (invoice.StampDuty != 0)
            {
                body.DatiGenerali.DatiGeneraliDocumento.DatiBollo = new DatiBolloType();
                body.DatiGenerali.DatiGeneraliDocumento.DatiBollo.BolloVirtuale = BolloVirtualeType.SI;
                body.DatiGenerali.DatiGeneraliDocumento.DatiBollo.ImportoBolloValue = invoice.StampDuty;
            }

            this.AddDatiCassaPrevidenziale(body, invoice);

            // The withholding block is written only for a non-zero amount. RT01 applies when the
            // sender is a natural person and RT02 otherwise.
            if (invoice.WithholdingTax.AmountValue != 0)
            {
                body.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta = new DatiRitenutaType();

                if (invoice.Sender.IsNaturalPerson())
                {
                    body.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta.TipoRitenuta = TipoRitenutaType.RT01;
                }
                else
                {
                    body.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta.TipoRitenuta = TipoRitenutaType.RT02;
                }

                body.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta.ImportoRitenutaValue = invoice.WithholdingTax.AmountValue;
                body.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta.AliquotaRitenutaValue = invoice.WithholdingTax.PercentageValue;

                CausalePagamentoType causalePagamento;
                // The payment reason must parse into CausalePagamentoType by name or number;
                // otherwise serialization stops with an Exception.
                if (Enum.TryParse<CausalePagamentoType>(invoice.WithholdingTax.ReasonPayment, out causalePagamento))
                {
                    body.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta.CausalePagamento = causalePagamento;
                }
                else
                {
                    throw new Exception("FillBody: non è stato possibile decodificare la causale pagamento. Codice causale " + (!string.IsNullOrEmpty(invoice.WithholdingTax.ReasonPayment) ? invoice.WithholdingTax.ReasonPayment : " non valorizzato"));
                }
            }

            body.DatiGenerali.DatiGeneraliDocumento.ImportoTotaleDocumentoValue = invoice.TotalAmount;
            body.DatiGenerali.DatiGeneraliDocumento.ImportoTotaleDocumentoSpecified = true;
            // seleziono esplicitamente il campo come valorizzato, in quanto questo campo è il secondo ad essere valorizzato, quindi verrà comunque serializzato ad ogni valore.
            // Il campo Arrotondamento invece viene serializzato solo se valorizzato esplicitamente.
            if (invoice.Rounding != 0)
            {
                // Zero rounding leaves the element out, because ArrotondamentoSpecified stays
                // false.
                body.DatiGenerali.DatiGeneraliDocumento.ArrotondamentoValue = invoice.Rounding;
                body.DatiGenerali.DatiGeneraliDocumento.ArrotondamentoSpecified = true;
            }

            // For EFattura the Causale list starts with the identity line and the recipient line,
            // so these always come before the document type description and the sales-type lines.
            if (this.xmlFormatType == XmlFormatType.EFattura)
            {
                body.DatiGenerali.DatiGeneraliDocumento.Causale = new List<string>();

                this.AddEFatturaIdentity(body);
                this.AddEFatturaRecipientId(body, invoice);
            }

            // Outside EFattura the Causale list is created only when the document type has a
            // description; otherwise Causale stays null.
            if (!string.IsNullOrEmpty(invoice.DocumentType.Description))
            {
                if (body.DatiGenerali.DatiGeneraliDocumento.Causale == null)
                    body.DatiGenerali.DatiGeneraliDocumento.Causale = new List<string>();

                body.DatiGenerali.DatiGeneraliDocumento.Causale.Add(invoice.DocumentType.Description);
            }

            // Each of the three sales-type coding kinds can add its own Causale lines, in the
            // order document, characteristic, fiscal treatment.
            if (this.xmlFormatType == XmlFormatType.EFattura)
            {
                this.AddEFatturaSalesType(CodingTypes.SalesTypeDocument, body, invoice);
                this.AddEFatturaSalesType(CodingTypes.SalesTypeCharacteristic, body, invoice);
                this.AddEFatturaSalesType(CodingTypes.SalesTypeFiscalTreatment, body, invoice);
            }

            // Transport data is optional. Inside it each field is copied only when set: non-empty
            // strings, a positive parcel count, non-zero weights and a start date other than
            // MinValue.
            if (invoice.Transport != null)
            {
                body.DatiGenerali.DatiTrasporto = new DatiTrasportoType();

                if (invoice.Transport.Carrier != null)
                {
                    body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore = new DatiAnagraficiVettoreType();
                    body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.IdFiscaleIVA = new IdFiscaleType();
                    body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica = new AnagraficaType();
                    // With a carrier, IdFiscaleIVA is always written from the carrier office
                    // country and VAT id; the other carrier fields are optional.
                    body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.IdFiscaleIVA.IdPaese = invoice.Transport.Carrier.Office.Location.CountryISOCode;
                    body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.IdFiscaleIVA.IdCodice = invoice.Transport.Carrier.VatTaxId;

                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.FiscalCode))
                    {
                        body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.CodiceFiscale = invoice.Transport.Carrier.FiscalCode;
                    }

                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.CompanyName))
                    {
                        body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica.Denominazione = invoice.Transport.Carrier.CompanyName;
                    }

                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.Name))
                    {
                        body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica.Nome = invoice.Transport.Carrier.Name;
                    }

                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.Surname))
                    {
                        body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica.Cognome = invoice.Transport.Carrier.Surname;
                    }

                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.DrivingLicenseNumber))
                    {
                        body.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.NumeroLicenzaGuida = invoice.Transport.Carrier.DrivingLicenseNumber;
                    }
                }

                if (!string.IsNullOrEmpty(invoice.Transport.Vehicle))
                {
                    body.DatiGenerali.DatiTrasporto.MezzoTrasporto = invoice.Transport.Vehicle;
                }

                if (!string.IsNullOrEmpty(invoice.Transport.Reason))
                {
                    body.DatiGenerali.DatiTrasporto.CausaleTrasporto = invoice.Transport.Reason;
                }

                // A parcel count of zero or less is omitted; otherwise it is written as its
                // decimal string.
                if (invoice.Transport.ItemsNumber > 0)
                {
                    body.DatiGenerali.DatiTrasporto.NumeroColli = invoice.Transport.ItemsNumber.ToString();
                }

                if (!string.IsNullOrEmpty(invoice.Transport.GoodsDescription))
                {
                    body.DatiGenerali.DatiTrasporto.Descrizione = invoice.Transport.GoodsDescription;
                }

                if (!string.IsNullOrEmpty(invoice.Transport.UnitOfMeasurement))
                {
                    body.DatiGenerali.DatiTrasporto.UnitaMisuraPeso = invoice.Transport.UnitOfMeasurement;
                }

                if (invoice.Transport.GrossWeights != 0)
                {
                    body.DatiGenerali.DatiTrasporto.PesoLordoValue = invoice.Transport.GrossWeights;
                    body.DatiGenerali.DatiTrasporto.PesoLordoSpecified = true;
                }

                if (invoice.Transport.NetWeights != 0)
                {
                    body.DatiGenerali.DatiTrasporto.PesoNettoValue = invoice.Transport.NetWeights;
                    body.DatiGenerali.DatiTrasporto.PesoNettoSpecified = true;
                }

                if (invoice.Transport.StartDate != DateTime.MinValue)
                {
                    body.DatiGenerali.DatiTrasporto.DataInizioTrasportoSpecified = true;
                    body.DatiGenerali.DatiTrasporto.DataInizioTrasporto = invoice.Transport.StartDate;
                }
            }

            // Related-document arrays are always assigned, so an invoice without references gets
            // empty arrays rather than null.
            this.AddDatiOrdineAcquisto(body, invoice);
            this.AddDatiContratto(body, invoice);
            this.AddDatiConvenzione(body, invoice);
            this.AddDatiFattureCollegate(body, invoice);
            this.AddDatiDDT(body, invoice);
            // Must run before AddNote and AddCharges: it resets lineNumber and raises it to the
            // highest row number, which those steps continue from.
            this.AddDettaglioLinee(body, invoice);
            // The note becomes one extra descriptive line numbered right after the last row.
            this.AddNote(body, invoice);
            // Charge lines follow the note, so with rows numbered up to 5 and a note, charges get
            // 7, 8 and so on.
            this.AddCharges(body, invoice);
            // Runs after the rows because a descriptive row on an invoice without summaries adds
            // one; that summary is then written here.
            this.AddDatiRiepilogo(body, invoice);
            this.AddDatiPagamento(body, invoice);
        }

        /// <summary>
        /// Writes one DatiCassaPrevidenziale per insurance fund, in enumeration order. The fund
        /// type must decode from the PA area. A zero VAT rate additionally requires a PA nature
        /// match and, for EFattura, a B2B nature match, otherwise an Exception is thrown. With no
        /// funds the array stays null.
        /// </summary>
        private void AddDatiCassaPrevidenziale(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            if (invoice.InsuranceFunds.Count() > 0)
            {
                int numDatiCassaPrevidenziale = 0;
                DatiCassaPrevidenzialeType datiCassaPrevidenziale = null;
                // The array is sized from Count() and filled by position, so InsuranceFunds is
                // enumerated more than once and must yield the same items each time.
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiCassaPrevidenziale = new DatiCassaPrevidenzialeType[invoice.InsuranceFunds.Count()];
                foreach (InsuranceFund insuranceFund in invoice.InsuranceFunds)
                {
                    datiCassaPrevidenziale = new DatiCassaPrevidenzialeType();

                    TipoCassaType tipoCassa;
                    if (this.TryDecodeInsuranceFund(AreaPA, insuranceFund.Code, out tipoCassa))
                    {
                        datiCassaPrevidenziale.TipoCassa = tipoCassa;
                    }
                    else
                    {
                        throw new Exception("AddDatiCassaPrevidenziale: non è stato possibile decodificare la Tipologia cassa - Codice " + insuranceFund.Code);
                    }

                    datiCassaPrevidenziale.AlCassaValue = insuranceFund.FundRate;
                    datiCassaPrevidenziale.ImportoContributoCassaValue = insuranceFund.ContributionAmount;
                    // The taxable base is optional: zero leaves ImponibileCassa unspecified.
                    if (insuranceFund.TaxableAmount != 0)
                    {
                        datiCassaPrevidenziale.ImponibileCassaValue = insuranceFund.TaxableAmount;
                        datiCassaPrevidenziale.ImponibileCassaSpecified = true;
                    }

                    datiCassaPrevidenziale.AliquotaIVAValue = insuranceFund.VATRate;
                    if (insuranceFund.Withholding)
                    {
                        datiCassaPrevidenziale.Ritenuta = RitenutaType.SI;
                        datiCassaPrevidenziale.RitenutaSpecified = true;
                    }

                    // Nature is required only for zero-rate funds; a positive rate never triggers
                    // the lookup.
                    if (insuranceFund.VATRate == 0)
                    {
                        NaturaType natura;
                        if (this.TryDecodeVATNature(AreaPA, insuranceFund.VATCode, out natura))
                        {
                            datiCassaPrevidenziale.Natura = natura;
                            datiCassaPrevidenziale.NaturaSpecified = true;
                        }
                        else
                        {
                            throw new Exception("AddDatiCassaPrevidenziale: non è stato possibile decodificare la Natura - Codice " + insuranceFund.VATCode);
                        }
                    }

                    if (this.xmlFormatType == XmlFormatType.EFattura && insuranceFund.VATRate == 0)
                    {
                        CodingMatch codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.VATNature, insuranceFund.VATCode).FirstOrDefault();
                        if (codingMatch != null)
                        {
                            // The B2B description is limited through
                            // CalculateEFatturaDescription(20) before being stored in
                            // RiferimentoAmministrazione.
                            datiCassaPrevidenziale.RiferimentoAmministrazione = codingMatch.CalculateEFatturaDescription(20);
                        }
                        else
                        {
                            throw new Exception("AddDatiCassaPrevidenziale: corrispondenza non trovata per settore B2B - tipologia Natura - codice " + insuranceFund.VATCode);
                        }
                    }

                    fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiCassaPrevidenziale[numDatiCassaPrevidenziale] = datiCassaPrevidenziale;
                    numDatiCassaPrevidenziale++;
                }
            }
        }

        /// <summary>
        /// Adds the EFattura identity line for TS0100 or TS0110. Any other EFattura version adds
        /// nothing. Expects Causale to have been created already by FillBody.
        /// </summary>
        private void AddEFatturaIdentity(FatturaElettronicaBodyType fatturaElettronicaBody)
        {
            if (xmlEFatturaVersion == XmlEFatturaVersion.TS0100)
            {
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(FatturaPASerializer.EFatturaIdentity0100);
            }
            else if (xmlEFatturaVersion == XmlEFatturaVersion.TS0110)
            {
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(FatturaPASerializer.EFatturaIdentity0101);
            }
        }

        /// <summary>
        /// A null or empty recipient code still adds the line, giving "Recipient ##".
        /// </summary>
        private void AddEFatturaRecipientId(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(FatturaPASerializer.EFatturaRecipientLabel + invoice.Recipient.Code + "#");
        }

        /// <summary>
        /// Looks up every B2B match of the given sales coding type keyed by the document type code.
        /// Each match with a non-empty DestinationCode adds one Causale line. No match adds nothing
        /// and does not throw.
        /// </summary>
        private void AddEFatturaSalesType(CodingTypes codingType, FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            var codingMatchs = this.codingMatches.Find(AreaB2B, codingType, invoice.DocumentType.Code);
            if (codingMatchs.Count() > 0)
            {
                foreach (CodingMatch codingMatch in codingMatchs)
                {
                    if (!string.IsNullOrEmpty(codingMatch.DestinationCode))
                    {
                        fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(codingMatch.CalculateEFatturaDescription());
                    }
                }
            }
        }

        /// <summary>
        /// Records the B2B complimentary-goods description as "Omaggio" management data, chunked
        /// like all AltriDatiGestionali text.
        /// </summary>
        private void AddEFatturaComplimentaryGoods(DettaglioLineeType dettaglioLinee, CodingMatch codingMatch)
        {
            this.AddAltriDatiGestionali(dettaglioLinee, codingMatch.CalculateEFatturaDescription(), "Omaggio");
        }

        /// <summary>
        /// Le spese accessorie esposte in fattura è obbligatorio valorizzarle con i riferimenti alle spese riportate in fattura (per quanto riguarda il settore B2B)
        /// </summary>
        private void AddCharges(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Charges are walked summary by summary, so the charge lines keep summary order and
            // then charge order.
            foreach (var summary in invoice.Summaries)
            {
                // per ogni spesa accessoria (escluso DocumentedCharges) con importo diverso da zero viene calcolata una specifica linea in DettaglioLinee.
                // Inoltre tipo cessione/prestazione settata ad AC
                foreach (var charge in summary.Charges.Where(c => c.Amount != 0 && c.ChargeType != ChargeType.DocumentedCharges))
                {
                    this.AddCharge(fatturaElettronicaBody, invoice, charge);
                }
            }
        }

        /// <summary>
        /// Adds one AC line for an accessory charge, numbered after the rows and the note. Unit and
        /// total price are both the charge amount, with VAT rate and nature from the charge. For
        /// EFattura a B2B charge-type match is required and, for zero-rate charges, a B2B nature
        /// match too. Missing ones throw.
        /// </summary>
        private void AddCharge(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, Charge charge)
        {
            var row = new DettaglioLineeType();
            //Le spese accessorie una volta calcolato il numero della linea per il primo RowDetail.
            this.lineNumber++;

            row.NumeroLinea = Convert.ToString(this.lineNumber);
            row.TipoCessionePrestazione = TipoCessionePrestazioneType.AC;
            row.TipoCessionePrestazioneSpecified = true;
            // The description may gain a total suffix when the same charge code appears more than
            // once.
            row.Descrizione = this.AddTotalChargeDescription(invoice, charge, charge.Description);

            // PriceDecimalNumber is set only for a positive decimals count.
            if (invoice.Currency.PriceDecimalsNumber > 0)
            {
                row.PriceDecimalNumber = invoice.Currency.PriceDecimalsNumber;
            }

            row.PrezzoUnitarioValue = charge.Amount;
            row.PrezzoTotaleValue = charge.Amount;

            row.AliquotaIVAValue = charge.TaxRate;

            NaturaType natura;
            // Here an unmatched nature code does not throw; Natura is simply left unspecified.
            if (this.TryDecodeVATNature(AreaPA, charge.TaxCode, out natura))
            {
                row.Natura = natura;
                row.NaturaSpecified = true;
            }

            if (this.xmlFormatType == XmlFormatType.EFattura)
            {
                CodingMatch codingMatch = null;
                // Only zero-rate charges need the B2B nature reference.
                if (charge.TaxRate == 0)
                {
                    codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.VATNature, charge.TaxCode).FirstOrDefault();
                    if (codingMatch != null)
                    {
                        row.RiferimentoAmministrazione = codingMatch.CalculateEFatturaDescription(20);
                    }
                    else
                    {
                        throw new Exception("AddCharge: corrispondenza non trovata per settore B2B - tipologia Natura - codice " + charge.TaxCode);
                    }
                }

                // charge type 
                codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.AdditionalCharges, charge.Code).FirstOrDefault();
                // Under EFattura every charge needs a B2B AdditionalCharges match on its code,
                // whatever the tax rate.
                if (codingMatch != null)
                {
                    this.AddAltriDatiGestionali(row, codingMatch.CalculateEFatturaDescription(), "TipoSpesa");
                }
                else
                {
                    throw new Exception("AddCharge: corrispondenza non trovata per settore B2B - tipologia Spese Accessorie - codice " + charge.Code);
                }
            }

            fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee.Add(row);
        }

        /// <summary>
        /// Appends " (totale X)" when more than one charge in the whole invoice shares this
        /// charge's code. X sums all those charges across summaries, including zero amounts and
        /// DocumentedCharges entries. For example, two charges coded "T" with 5 and 7.5 give "
        /// (totale 12.50)". The decimal separator follows the current culture.
        /// </summary>
        private string AddTotalChargeDescription(Invoice invoice, Charge charge, string description)
        {
            List<Charge> charges = new List<Charge>();
            foreach (Summary summaryFilter in invoice.Summaries)
            {
                charges.AddRange(summaryFilter.Charges);
            }

            // A single occurrence returns the description unchanged.
            if (charges.Where(c => c.Code == charge.Code).Count() > 1)
            {
                var filterTotalCharges = charges.Where(c => c.Code == charge.Code).GroupBy(gb => gb.Code).Select(gbc => new { Key = gbc.Key, TotalAmount = gbc.Sum(ta => ta.Amount) }).FirstOrDefault();
                if (filterTotalCharges != null)
                {
                    description += " (totale " + string.Format("{0:0.00}", filterTotalCharges.TotalAmount) + ")";
                }
            }

            return description;
        }

        /// <summary>
        /// Writes one DatiPagamento holding a detail per payment line. With no Payment the body
        /// gets no payment data.
        /// </summary>
        private void AddDatiPagamento(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            if (invoice.Payment == null)
            {
                return;
            }

            fatturaElettronicaBody.DatiPagamento = new DatiPagamentoType[1];
            DatiPagamentoType datiPagamento = new DatiPagamentoType();
            // Only two payment conditions map to schema values. Any other leaves
            // CondizioniPagamento at its default.
            if (invoice.Payment.PaymentCondition == PaymentConditions.PayByInstalments)
            {
                datiPagamento.CondizioniPagamento = CondizioniPagamentoType.TP01;
            }
            else if (invoice.Payment.PaymentCondition == PaymentConditions.PaymentInFull)
            {
                datiPagamento.CondizioniPagamento = CondizioniPagamentoType.TP02;
            }

            int detailsCount = 0;
            DettaglioPagamentoType dettaglioPagamento = null;
            // Sized by Count() and filled by position, so PaymentDetails must enumerate the same
            // items each time.
            datiPagamento.DettaglioPagamento = new DettaglioPagamentoType[invoice.Payment.PaymentDetails.Count()];
            foreach (PaymentDetail paymentDetail in invoice.Payment.PaymentDetails)
            {
                dettaglioPagamento = new DettaglioPagamentoType();
                dettaglioPagamento.Beneficiario = paymentDetail.Payee;

                ModalitaPagamentoType modalitaPagamento;
                // The payment method must decode from the PA area, otherwise the whole
                // serialization stops.
                if (this.TryDecodePaymentMethod(AreaPA, paymentDetail.TypeCode, out modalitaPagamento))
                {
                    dettaglioPagamento.ModalitaPagamento = modalitaPagamento;
                }
                else
                {
                    throw new Exception("AddDatiPagamento: corrispondenza non trovata per settore PA - tipologia Modalità pagamento - codice " + paymentDetail.TypeCode);
                }

                // The due date is always marked as specified, even when it is DateTime.MinValue.
                dettaglioPagamento.DataScadenzaPagamento = paymentDetail.ExpirationDate;
                dettaglioPagamento.DataScadenzaPagamentoSpecified = true;
                dettaglioPagamento.ImportoPagamentoValue = paymentDetail.Amount;
                if (!string.IsNullOrEmpty(paymentDetail.FinancialInstitution))
                {
                    dettaglioPagamento.IstitutoFinanziario = paymentDetail.FinancialInstitution;
                }

                if (!string.IsNullOrEmpty(paymentDetail.IBAN))
                {
                    dettaglioPagamento.IBAN = paymentDetail.IBAN;
                }

                if (!string.IsNullOrEmpty(paymentDetail.ABI))
                {
                    dettaglioPagamento.ABI = paymentDetail.ABI;
                }

                if (!string.IsNullOrEmpty(paymentDetail.CAB))
                {
                    dettaglioPagamento.CAB = paymentDetail.CAB;
                }

                if (!string.IsNullOrEmpty(paymentDetail.BIC))
                {
                    dettaglioPagamento.BIC = paymentDetail.BIC;
                }

                // EFattura also requires a B2B payment-method match. Its description becomes
                // CodicePagamento.
                if (this.xmlFormatType == XmlFormatType.EFattura)
                {
                    CodingMatch codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.PaymentMethod, paymentDetail.TypeCode).FirstOrDefault();
                    if (codingMatch != null)
                    {
                        dettaglioPagamento.CodicePagamento = ((PaymentMethodCodingMatch)codingMatch).CalculateEFatturaDescription();
                    }
                    else
                    {
                        throw new Exception("AddDatiPagamento: corrispondenza non trovata per settore B2B - tipologia Modalità pagamento - codice " + paymentDetail.TypeCode);
                    }
                }

                datiPagamento.DettaglioPagamento[detailsCount] = dettaglioPagamento;

                detailsCount++;
            }

            fatturaElettronicaBody.DatiPagamento[0] = datiPagamento;
        }

        /// <summary>
        /// Rebuilds the summary list from the invoice summaries, one DatiRiepilogo each, in order.
        /// </summary>
        private void AddDatiRiepilogo(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiBeniServizi.DatiRiepilogo = new List<DatiRiepilogoType>();
            foreach (Summary summary in invoice.Summaries)
            {
                this.AddRowDatiRiepilogo(fatturaElettronicaBody, invoice, summary);
            }
        }

        /// <summary>
        /// Builds one VAT summary row: rate, taxable amount and tax. Rounding and accessory charges
        /// are set when non-zero, and VAT chargeability is added when applicable. For zero-rate
        /// summaries the nature goes in when it decodes, plus the legal reference.
        /// </summary>
        private void AddRowDatiRiepilogo(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, Summary summary)
        {
            decimal totalCharges = 0;
            // The amounts are copied from the summary, not recomputed from the lines.
            DatiRiepilogoType row = new DatiRiepilogoType() { AliquotaIVAValue = summary.TaxRate, ImponibileImportoValue = summary.TaxableAmount, ImpostaValue = summary.TaxAmount };
            if (summary.RoundingTaxableAmount != 0)
            {
                row.Arrotondamento = summary.RoundingTaxableAmount;
                row.ArrotondamentoSpecified = true;
            }
            // CalculateTotalCharges gives the summary's charge total; zero leaves SpeseAccessorie
            // out.
            totalCharges = summary.CalculateTotalCharges();
            if (totalCharges != 0)
            {
                row.SpeseAccessorieValue = totalCharges;
                row.SpeseAccessorieSpecified = true;
            }

            // Chargeability is written for positive rates, or for zero rates when the accounting
            // reason asks for it. Any chargeability other than the three listed values writes
            // nothing.
            if (summary.TaxRate > 0 || invoice.AccountingReason.ChargeabilityTaxZero)
            {
                if (invoice.AccountingReason.ChargeabilityTax == ChargeabilityTaxTypes.Deferred)
                {
                    row.EsigibilitaIVA = EsigibilitaIVAType.D;
                    row.EsigibilitaIVASpecified = true;
                }
                else if (invoice.AccountingReason.ChargeabilityTax == ChargeabilityTaxTypes.Immediate)
                {
                    row.EsigibilitaIVA = EsigibilitaIVAType.I;
                    row.EsigibilitaIVASpecified = true;
                }
                else if (invoice.AccountingReason.ChargeabilityTax == ChargeabilityTaxTypes.SplitPayment)
                {
                    row.EsigibilitaIVA = EsigibilitaIVAType.S;
                    row.EsigibilitaIVASpecified = true;
                }
            }

            NaturaType natura;
            // The nature lookup runs only for zero rates, and an unmatched code leaves both nature
            // and reference unset without throwing.
            if (summary.TaxRate == 0 && this.TryDecodeVATNature(AreaPA, summary.TaxCode, out natura))
            {
                row.Natura = natura;
                row.NaturaSpecified = true;
                if (this.xmlFormatType == XmlFormatType.EFattura)
                {
                    // For EFattura the legal reference comes from the B2B match via
                    // CalculateEFatturaDescription(true, 100). Without a match it stays empty.
                    CodingMatch codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.VATNature, summary.TaxCode).FirstOrDefault();
                    if (codingMatch != null)
                    {
                        row.RiferimentoNormativo = codingMatch.CalculateEFatturaDescription(true, 100);
                    }
                }
                else
                {
                    // Outside EFattura the summary's own tax description is the legal reference.
                    row.RiferimentoNormativo = summary.TaxDescription;
                }
            }

            fatturaElettronicaBody.DatiBeniServizi.DatiRiepilogo.Add(row);
        }

        /// <summary>
        /// Writes one DatiDDT per delivery-note reference with its number, date and referenced line
        /// numbers. The array is always assigned, even when empty.
        /// </summary>
        private void AddDatiDDT(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            int countDDT = 0;
            // Sized from Count() and filled by index during a second enumeration.
            fatturaElettronicaBody.DatiGenerali.DatiDDT = new DatiDDTType[invoice.DeliveryNoteReferences.Count()];

            foreach (DeliveryNoteReference deliveryNoteReference in invoice.DeliveryNoteReferences)
            {
                fatturaElettronicaBody.DatiGenerali.DatiDDT[countDDT] = new DatiDDTType() { NumeroDDT = deliveryNoteReference.CalculateNumber(), DataDDT = deliveryNoteReference.Date, RiferimentoNumeroLinea = deliveryNoteReference.RowNumbers.ToArray() };
                countDDT++;
            }
        }

        /// <summary>
        /// The four related-document kinds share CreateDatiDocumentiCorrelati and differ only in
        /// the source list and target property.
        /// </summary>
        private void AddDatiOrdineAcquisto(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiOrdineAcquisto = this.CreateDatiDocumentiCorrelati(invoice.OrderPurchaseReferences);
        }

        private void AddDatiFattureCollegate(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiFattureCollegate = this.CreateDatiDocumentiCorrelati(invoice.LinkedInvoiceReferences);
        }

        private void AddDatiConvenzione(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiConvenzione = this.CreateDatiDocumentiCorrelati(invoice.AgreementReferences);
        }

        private void AddDatiContratto(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiContratto = this.CreateDatiDocumentiCorrelati(invoice.ContractReferences);
        }

        /// <summary>
        /// Converts related-document references into schema rows, in order. Document id, item
        /// number and line numbers are copied. Empty CIG and CUP become null, and the date is set
        /// only when it is not DateTime.MinValue. An empty input yields an empty array.
        /// </summary>
        private DatiDocumentiCorrelatiType[] CreateDatiDocumentiCorrelati(IEnumerable<RelatedDocumentReference> relatedDocumentReferences)
        {
            int count = 0;
            DatiDocumentiCorrelatiType row = null;
            DatiDocumentiCorrelatiType[] datiDocumentiCorrelati = new DatiDocumentiCorrelatiType[relatedDocumentReferences.Count()];

            foreach (RelatedDocumentReference relatedDocumentReference in relatedDocumentReferences)
            {
                // Empty CIG/CUP strings are turned into null so they are not written as empty
                // values.
                row = new DatiDocumentiCorrelatiType() { IdDocumento = relatedDocumentReference.CalculateDocumentId(), NumItem = relatedDocumentReference.RowNumber, CodiceCIG = !string.IsNullOrEmpty(relatedDocumentReference.CIG) ? relatedDocumentReference.CIG : null, CodiceCUP = !string.IsNullOrEmpty(relatedDocumentReference.CUP) ? relatedDocumentReference.CUP : null, RiferimentoNumeroLinea = relatedDocumentReference.InvoiceRowNumbers.ToArray() };
                if (relatedDocumentReference.Date != DateTime.MinValue)
                {
                    row.Data = relatedDocumentReference.Date;
                    row.DataSpecified = true;
                }

                datiDocumentiCorrelati[count] = row;
                count++;
            }

            return datiDocumentiCorrelati;
        }

        /// <summary>
        /// An empty or null note adds no line; otherwise the note becomes a Descriptive row.
        /// </summary>
        private void AddNote(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            if (string.IsNullOrEmpty(invoice.Note))
            {
                return;
            }

            this.lineNumber++;
            RowDetail rowDetail = new RowDetail() { RowType = RowDetailTypes.Descriptive, RowNumber = (int)this.lineNumber, Description = invoice.Note };
            // Going through AddDettaglioLinea gives the note the descriptive-row treatment: zero
            // prices and VAT data from the first summary.
            this.AddDettaglioLinea(fatturaElettronicaBody, invoice, rowDetail);
        }

        private void AddDettaglioLinee(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Inizializzo il lineNumber ogni volta che si calcolano le linee fisiche della fattura
            this.lineNumber = 0;

            // A fresh list each time, so calling this replaces any earlier lines.
            fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee = new List<DettaglioLineeType>();
            foreach (RowDetail rowDetail in invoice.RowDetails)
            {
                this.AddDettaglioLinea(fatturaElettronicaBody, invoice, rowDetail);
            }
        }

        /// <summary>
        /// Converts one invoice row into a DettaglioLinee entry and raises lineNumber to its
        /// RowNumber. Descriptive and Comment rows get zero prices and VAT data from the first
        /// summary. Other rows carry quantity, prices, discounts, VAT and the management data, with
        /// EFattura B2B additions. The finished row is appended to the body's line list.
        /// </summary>
        private void AddDettaglioLinea(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, RowDetail rowDetail)
        {
            DettaglioLineeType row = new DettaglioLineeType();
            // NumeroLinea is the row's own number, so lines keep the caller's numbering even with
            // gaps.
            row.NumeroLinea = Convert.ToString(rowDetail.RowNumber);

            // Tracks the highest number seen, so later note and charge lines never reuse one.
            if (this.lineNumber < rowDetail.RowNumber)
            {
                this.lineNumber = rowDetail.RowNumber;
            }

            // Descriptive and Comment rows carry text only; prices are forced to zero, and no
            // quantity, discounts, product codes or management data are added.
            if (rowDetail.RowType == RowDetailTypes.Descriptive || rowDetail.RowType == RowDetailTypes.Comment)
            {
                this.AddDescrizione(row, rowDetail);

                row.PrezzoUnitarioValue = 0;
                row.PrezzoTotaleValue = 0;

                if (invoice.Currency.PriceDecimalsNumber > 0)
                {
                    row.PriceDecimalNumber = invoice.Currency.PriceDecimalsNumber;
                }

                // i campi AliquotaIVA e Natura sono obbligatori per le fatture, 
                // pertanto li valorizzo a 0, aggiornando di conseguenza il Summary
                Summary summary = invoice.Summaries.FirstOrDefault();
                // The first summary's rate is reused, and the nature is added only for a zero rate
                // that decodes.
                if (summary != null)
                {
                    row.AliquotaIVAValue = summary.TaxRate;
                    NaturaType natura;
                    if (summary.TaxRate == 0 && this.TryDecodeVATNature(AreaPA, summary.TaxCode, out natura))
                    {
                        row.Natura = natura;
                        row.NaturaSpecified = true;
                    }
                }
                else
                {
                    // With no summary, the row gets zero rate and nature N1. The PA coding whose
                    // destination is N1 then supplies the code of a new zero-rate summary, so the
                    // summary section matches the line. Without that coding an Exception is
                    // thrown. This changes the invoice passed in.
                    row.AliquotaIVAValue = 0;
                    row.Natura = NaturaType.N1;
                    row.NaturaSpecified = true;
                    CodingMatch codingMatch = this.codingMatches.FindByDestinationCode(AreaPA, CodingTypes.VATNature, NaturaType.N1.ToString()).FirstOrDefault();
                    if (codingMatch != null)
                    {
                        invoice.AddSummary(new Summary() {TaxRate = 0, TaxCode = codingMatch.Code});
                    }
                    else
                    {
                        throw new Exception("AddDettaglioLinea: corrispondenza non trovata per settore PA - tipologia Natura - codice destinazione " + NaturaType.N1.ToString());
                    }
                }
            }
            else
            {
                // lascio la valorizzazione del tipo cessione della spesa accessoria nel metodo AddCharge, perchè valido anche per il caso CC, che non viene calcolata all'interno di DettaglioLinee.
                if (rowDetail.Discount1 == 100)
                {
                    // A 100% first discount, or any complimentary goods, makes the line AB.
                    // Documented charges make it AC; other accessory charges get AC in AddCharge.
                    row.TipoCessionePrestazione = TipoCessionePrestazioneType.AB;
                    row.TipoCessionePrestazioneSpecified = true;
                }
                else if (rowDetail.ComplimentaryGoods != null)
                {
                    row.TipoCessionePrestazione = TipoCessionePrestazioneType.AB;
                    row.TipoCessionePrestazioneSpecified = true;

                    // Only Free goods get the 100% SC discount and the "Omaggio" note here.
                    // OnlyTaxable and Full get their note further down.
                    if (rowDetail.ComplimentaryGoods.Type == ComplimentaryGoodsType.Free)
                    {
                        this.AddScontoMaggiorazione(row, 100, TipoScontoMaggiorazioneType.SC);
                        this.AddAltriDatiGestionali(row, rowDetail.ComplimentaryGoods.Description, "Omaggio");
                    }
                }
                else if (rowDetail.RowAmountType == RowAmountType.DocumentedCharges)
                {
                    row.TipoCessionePrestazione = TipoCessionePrestazioneType.AC;
                    row.TipoCessionePrestazioneSpecified = true;

                    if (this.xmlFormatType == XmlFormatType.EFattura)
                    {
                        // This lookup searches the plain codings list, not the coding matches, for
                        // the B2B SP99 additional charge. If none is registered, no TipoSpesa is
                        // added and nothing is thrown.
                        Coding coding = this.codings.Where(c => c.Area == FatturaPASerializer.AreaB2B && c.CodingType == CodingTypes.AdditionalCharges && c.Code == CodiceAltreSpeseAccessorie).FirstOrDefault();
                        if (coding != null)
                        {
                            this.AddAltriDatiGestionali(row, coding.CalculateEFatturaDescription(), "TipoSpesa");
                        }
                    }
                }

                // The description is optional on priced rows and is cut at 1000 characters.
                if (!string.IsNullOrEmpty(rowDetail.Description))
                {
                    this.AddDescrizione(row, rowDetail);
                }

                // Zero quantity is left out by keeping QuantitaSpecified false.
                decimal quantity = (decimal)rowDetail.Quantity;
                if (quantity != 0)
                {
                    row.QuantitaValue = quantity;
                    row.QuantitaSpecified = true;
                }

                if (invoice.QuantityDecimalNumber > 0)
                {
                    row.QuantityDecimalNumber = invoice.QuantityDecimalNumber;
                }

                if (!string.IsNullOrEmpty(rowDetail.UnitOfMeasurement))
                {
                    row.UnitaMisura = rowDetail.UnitOfMeasurement;
                }

                if (rowDetail.StartDatePeriod != DateTime.MinValue)
                {
                    row.DataInizioPeriodoSpecified = true;
                    row.DataInizioPeriodo = rowDetail.StartDatePeriod;
                }

                if (rowDetail.EndDatePeriod != DateTime.MinValue)
                {
                    row.DataFinePeriodoSpecified = true;
                    row.DataFinePeriodo = rowDetail.EndDatePeriod;
                }

                // The unit price is copied as is, and the total below comes from
                // rowDetail.TotalAmount, not from price times quantity.
                row.PrezzoUnitarioValue = (decimal)rowDetail.Price;
                if (invoice.Currency.PriceDecimalsNumber > 0)
                {
                    row.PriceDecimalNumber = invoice.Currency.PriceDecimalsNumber;
                }

                // Discount entries keep this order: row increases (MG), then row discounts (SC),
                // then for net-amount rows the invoice-level increases and discounts.
                foreach (decimal increase in rowDetail.Increases())
                {
                    this.AddScontoMaggiorazione(row, increase, TipoScontoMaggiorazioneType.MG);
                }

                foreach (decimal discounts in rowDetail.Discounts())
                {
                    this.AddScontoMaggiorazione(row, discounts, TipoScontoMaggiorazioneType.SC);
                }

                // Only NetAmount rows also receive the invoice-wide increases and discounts.
                if (rowDetail.RowAmountType == RowAmountType.NetAmount)
                {
                    foreach (decimal invoiceIncrease in invoice.Increases())
                    {
                        this.AddScontoMaggiorazione(row, invoiceIncrease, TipoScontoMaggiorazioneType.MG);
                    }

                    foreach (decimal invoiceDiscounts in invoice.Discounts())
                    {
                        this.AddScontoMaggiorazione(row, invoiceDiscounts, TipoScontoMaggiorazioneType.SC);
                    }
                }

                row.PrezzoTotaleValue = rowDetail.TotalAmount;

                // OnlyTaxable and Full complimentary goods get their "Omaggio" description here;
                // Free ones already got it above.
                if (rowDetail.ComplimentaryGoods != null)
                {
                    if (rowDetail.ComplimentaryGoods.Type == ComplimentaryGoodsType.OnlyTaxable || rowDetail.ComplimentaryGoods.Type == ComplimentaryGoodsType.Full)
                    {
                        this.AddAltriDatiGestionali(row, rowDetail.ComplimentaryGoods.Description, "Omaggio");
                    }
                }

                row.AliquotaIVAValue = rowDetail.TaxRate;
                if (rowDetail.WithholdingTax)
                {
                    row.Ritenuta = RitenutaType.SI;
                    row.RitenutaSpecified = true;
                }

                NaturaType natura;
                // An unmatched zero-rate nature code leaves Natura unspecified here; only the
                // EFattura B2B lookup below throws.
                if (rowDetail.TaxRate == 0 && this.TryDecodeVATNature(AreaPA, rowDetail.TaxCode, out natura))
                {
                    row.Natura = natura;
                    row.NaturaSpecified = true;
                }

                if (this.xmlFormatType == XmlFormatType.EFattura)
                {
                    // EFattura zero-rate rows must have a B2B nature match, whose 20-limited
                    // description goes into RiferimentoAmministrazione.
                    if (rowDetail.TaxRate == 0)
                    {
                        CodingMatch codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.VATNature, rowDetail.TaxCode).FirstOrDefault();
                        if (codingMatch != null)
                        {
                            row.RiferimentoAmministrazione = codingMatch.CalculateEFatturaDescription(20);
                        }
                        else
                        {
                            throw new Exception("AddDettaglioLinea: corrispondenza non trovata per settore B2B - tipologia Natura - codice " + rowDetail.TaxCode);
                        }
                    }

                    if (rowDetail.ComplimentaryGoods != null && !string.IsNullOrEmpty(rowDetail.ComplimentaryGoods.Code))
                    {
                        var codingMatch = this.codingMatches.Find(AreaB2B, CodingTypes.ComplimentaryGoods, rowDetail.ComplimentaryGoods.Code).FirstOrDefault();
                        // The B2B complimentary-goods description is optional: without a match or
                        // destination code nothing is added.
                        if (codingMatch != null && !string.IsNullOrEmpty(codingMatch.DestinationCode))
                        {
                            this.AddEFatturaComplimentaryGoods(row, codingMatch);
                        }
                    }
                }

                // Product codes, batches, serial numbers, licence plate and management data are
                // appended in this order, so their AltriDatiGestionali entries keep that order
                // after any "Omaggio" and "TipoSpesa" entries.
                this.AddProductCodes(row, rowDetail);
                this.AddBatches(row, rowDetail);
                this.AddSerialNumbers(row, rowDetail);
                // The licence plate is added only when not null.
                if (rowDetail.LicensePlate != null)
                {
                    this.AddLicensePlates(row, rowDetail);
                }
                this.AddAdditionalManagementData(row, rowDetail);
            }

            fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee.Add(row);
        }

        /// <summary>
        /// Creates the list on first use and appends a percentage entry of the given type; the
        /// value is passed as is.
        /// </summary>
        private void AddScontoMaggiorazione(DettaglioLineeType dettaglioLinee, decimal increase, TipoScontoMaggiorazioneType tipoScontoMaggiorazioneType)
        {
            if (dettaglioLinee.ScontoMaggiorazione == null)
            {
                dettaglioLinee.ScontoMaggiorazione = new List<ScontoMaggiorazioneType>();
            }

            dettaglioLinee.ScontoMaggiorazione.Add(this.CreateScontoMaggiorazioneType(increase, tipoScontoMaggiorazioneType));
        }

        /// <summary>
        /// Adds one CodiceArticolo per product code, in order. Only GoodsAndServices rows get them;
        /// any other row type returns before the list is created.
        /// </summary>
        private void AddProductCodes(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            // ProductCode non previsto per i RowDetailTypes di tipo Descriptive e Comment
            if (rowDetail.RowType != RowDetailTypes.GoodsAndServices)
            {
                return;
            }

            if (dettaglioLinee.CodiceArticolo == null)
            {
                dettaglioLinee.CodiceArticolo = new List<CodiceArticoloType>();
            }

            foreach (ProductCode productCode in rowDetail.ProductCodes)
            {
                dettaglioLinee.CodiceArticolo.Add(new CodiceArticoloType() { CodiceTipo = productCode.Type, CodiceValore = productCode.Value });
            }
        }

        /// <summary>
        /// Appends one entry per piece that Split returns for the 60-character limit. Each piece
        /// carries the same TipoDato, so a long text becomes several consecutive entries. The list
        /// is created on first use.
        /// </summary>
        private void AddAltriDatiGestionali(DettaglioLineeType dettaglioLinee, string text, string dataType)
        {
            if (dettaglioLinee.AltriDatiGestionali == null)
            {
                dettaglioLinee.AltriDatiGestionali = new List<AltriDatiGestionaliType>();
            }

            // The constant is passed to Split, so long texts are stored across several entries
            // instead of one oversized one.
            string[] altriDatiGestionaliRows = text.Split(AltriDatiGestionaliRiferimentoTestoSize);
            foreach (string altriDatiGestionaliRow in altriDatiGestionaliRows)
            {
                dettaglioLinee.AltriDatiGestionali.Add(new AltriDatiGestionaliType() { TipoDato = dataType, RiferimentoTesto = altriDatiGestionaliRow });
            }
        }

        /// <summary>
        /// Writes one "Lotti" entry per batch, formatted as code, " qta " and quantity, e.g. code
        /// "L1" with quantity 3 gives "L1 qta 3".
        /// </summary>
        private void AddBatches(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            if (rowDetail.BatchDetails.Count() <= 0)
            {
                return;
            }

            StringBuilder batchDescription = new StringBuilder();
            foreach (BatchDetail batchDetail in rowDetail.BatchDetails)
            {
                batchDescription.Append(batchDetail.Code);
                batchDescription.Append(" qta ");
                batchDescription.Append(batchDetail.Quantity);
                // Each batch is flushed on its own and the builder is cleared, so batch texts are
                // never merged.
                this.AddAltriDatiGestionali(dettaglioLinee, batchDescription.ToString(), "Lotti");
                batchDescription.Clear();
            }
        }

        /// <summary>
        /// Copies each additional management datum as its own AltriDatiGestionali entry. The type
        /// is always copied; text, number and date only when present.
        /// </summary>
        private void AddAdditionalManagementData(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            AltriDatiGestionaliType altriDatiGestionali = null;
            if (rowDetail.AdditionalManagementDatas.Count() <= 0)
            {
                return;
            }

            foreach (AdditionalManagementData additionalManagementData in rowDetail.AdditionalManagementDatas)
            {
                if (dettaglioLinee.AltriDatiGestionali == null)
                {
                    dettaglioLinee.AltriDatiGestionali = new List<AltriDatiGestionaliType>();
                }

                altriDatiGestionali = new AltriDatiGestionaliType();
                altriDatiGestionali.TipoDato = additionalManagementData.Type;

                if (!string.IsNullOrEmpty(additionalManagementData.ReferenceText))
                {
                    altriDatiGestionali.RiferimentoTesto = additionalManagementData.ReferenceText;
                }

                // Number and date are nullable, and their Specified flags are set only when a
                // value exists.
                if (additionalManagementData.ReferenceNumber != null)
                {
                    altriDatiGestionali.RiferimentoNumeroValue = (decimal)additionalManagementData.ReferenceNumber;
                    altriDatiGestionali.RiferimentoNumeroSpecified = true;
                }

                if (additionalManagementData.ReferenceDate != null)
                {
                    altriDatiGestionali.RiferimentoData = (DateTime)additionalManagementData.ReferenceDate;
                    altriDatiGestionali.RiferimentoDataSpecified = true;
                }

                dettaglioLinee.AltriDatiGestionali.Add(altriDatiGestionali);
            }
        }

        /// <summary>
        /// Stores the licence plate under "TARGA", chunked like any other management text.
        /// </summary>
        private void AddLicensePlates(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            if (rowDetail.LicensePlate != null)
            {
                this.AddAltriDatiGestionali(dettaglioLinee, rowDetail.LicensePlate, "TARGA");
            }
        }

        /// <summary>
        /// Joins serial codes with ", " into "Matricole" entries of at most 60 characters each.
        /// When appending the next code would exceed the limit, the current text is flushed and a
        /// new one starts. For example, with 25-character codes: 25, then 52 with the second, then
        /// 79 would be too long, so the first two go out together and the third starts a new entry.
        /// </summary>
        private void AddSerialNumbers(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            if (rowDetail.SerialNumberDetails.Count() <= 0)
            {
                return;
            }

            string separator = ", ";

            using (IEnumerator<SerialNumberDetail> sequenceEnumerator = rowDetail.SerialNumberDetails.GetEnumerator())
            {
                StringBuilder serialNumber = new StringBuilder();

                // The first code starts the text without a leading separator. Count() above
                // guarantees at least one element.
                sequenceEnumerator.MoveNext();
                serialNumber.Append(sequenceEnumerator.Current.Code);

                while (sequenceEnumerator.MoveNext())
                {
                    // The check includes the separator, so a chunk only grows while the joined
                    // text stays within the limit.
                    if ((serialNumber + separator + sequenceEnumerator.Current.Code).Length > AltriDatiGestionaliRiferimentoTestoSize)
                    {
                        this.AddAltriDatiGestionali(dettaglioLinee, serialNumber.ToString(), "Matricole");
                        serialNumber.Clear();
                        serialNumber.Append(sequenceEnumerator.Current.Code);
                    }
                    else
                    {
                        serialNumber.Append(separator);
                        serialNumber.Append(sequenceEnumerator.Current.Code);
                    }
                }

                // Flushes the last, partly filled chunk. A single code longer than 60 characters
                // is still split by AddAltriDatiGestionali.
                this.AddAltriDatiGestionali(dettaglioLinee, serialNumber.ToString(), "Matricole");
            }
        }

        /// <summary>
        /// Keeps at most the first 1000 characters of the row description; shorter text is copied
        /// unchanged.
        /// </summary>
        private void AddDescrizione(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            if (rowDetail.Description.Length > RowDetailDescriptionSize)
            {
                dettaglioLinee.Descrizione = rowDetail.Description.Substring(0, RowDetailDescriptionSize);
            }
            else
            {
                dettaglioLinee.Descrizione = rowDetail.Description;
            }
        }

        /// <summary>
        /// Chooses the type from the sign: a negative value becomes an increase (MG) of its
        /// absolute value, otherwise a discount (SC). For example, -5 gives MG 5 and 5 gives SC 5.
        /// </summary>
        private ScontoMaggiorazioneType CreateScontoMaggiorazioneType(decimal value)
        {
            if (value < 0)
            {
                return this.CreateScontoMaggiorazioneType(value * -1, TipoScontoMaggiorazioneType.MG);
            }
            else
            {
                return this.CreateScontoMaggiorazioneType(value, TipoScontoMaggiorazioneType.SC);
            }
        }

        /// <summary>
        /// Always marks the percentage as specified, so the value is written even when it is zero.
        /// </summary>
        private ScontoMaggiorazioneType CreateScontoMaggiorazioneType(decimal value, TipoScontoMaggiorazioneType tipoScontoMaggiorazione)
        {
            return new ScontoMaggiorazioneType() { PercentualeSpecified = true, PercentualeValue = value, Tipo = tipoScontoMaggiorazione };
        }
    }
}
