/*
 * Builds a FatturaElettronicaType object graph from an Invoice, serializes it with an
 * XmlSerializer whose attributes change per SdI version, checks the text against the schema and
 * optionally encrypts it. Each public entry point first stores the format, SdI version and B2B
 * flag in fields, and every Fill/Add helper reads them while CreateFatturaElettronicaType fills
 * the header and the body. Internal codes become official codes through lookups in tables loaded
 * beforehand with AddCoding and AddCodingMatch, and most failed lookups throw. The body helpers
 * share the lineNumber field, so they must run in the order FillBody calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using System.Collections;
using System.Runtime.InteropServices;
using DalveLio.DataObjects;

namespace DalveLio
{
    /// <summary>
    /// The fixed Guid and ProgId are what COM clients register and create the class by.
    /// ClassInterfaceType.None together with ComDefaultInterface exposes only the
    /// IFatturaPASerializer members to COM, which is why the explicit interface implementations
    /// further down wrap the public methods instead of the class exposing them directly.
    /// </summary>
    [Guid("465F4765-DAED-4501-8B21-595A17689B0D")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFatturaPASerializer))]
    [ProgId("DalveLio.FatturaPASerializer")]
    public class FatturaPASerializer : IFatturaPASerializer
    {
        /// <summary>
        /// User-defined codings added through AddCoding. In this class they are read in one place
        /// only: a documented-charge row in EFattura format looks up the B2B AdditionalCharges
        /// coding whose code is CodiceAltreSpeseAccessorie.
        /// </summary>
        List<Coding> codings = new List<Coding>();
        /// <summary>
        /// Table from internal codes to official codes, searched by area (AreaPA, AreaB2B,
        /// AreaGARSAVO), coding type and code. Every TryDecode* helper and every B2B or GARSAVO lookup
        /// reads it, so it must be filled before any SerializeToXml* call, or most lookups end in
        /// an exception.
        /// </summary>
        CodingMatches codingMatches = new CodingMatches();
        /// <summary>
        /// Appends without checking for duplicates; a second coding with the same area, type and
        /// code is kept as well, and the documented-charge lookup takes whichever FirstOrDefault
        /// returns first.
        /// </summary>
        public void AddCoding(string area, CodingTypes codingType, string code, string description)
        {
            codings.Add(new Coding(codingType)
            {
                Area = area,
                Code = code,
                Description = description
            });
        }

        /// <summary>
        /// Builds the match through CodingMatches.CreateCodingMatch, which receives codingType and
        /// returns the CodingMatch instance that is stored; the TryDecode* helpers later cast it to
        /// the subtype they expect for that coding type.
        /// </summary>
        public void AddCodingMatch(string area, CodingTypes codingType, string code, string destinationCode, string description)
        {
            AddCodingMatch(CodingMatches.CreateCodingMatch(area, codingType, code, destinationCode, description));
        }

        /// <summary>
        /// Aggiunge un istanza di CodingMatch alla collezione
        /// </summary>
        /// <param name="codingMatch"></param>
        private void AddCodingMatch(CodingMatch codingMatch)
        {
            codingMatches.Add(codingMatch);
        }

        /// <summary>
        /// Metodo di utilità per la decodifica del tipo Regime Fiscale
        /// </summary>
        /// <param name="area"></param>
        /// <param name="code"></param>
        /// <param name="regimeFiscale"></param>
        /// <returns></returns>
        private bool TryDecodeFiscalRegime(string area, string code, out RegimeFiscaleType regimeFiscale)
        {
            // An out parameter must be assigned on every path, so RF01 is only a placeholder;
            // callers ignore it when the method returns false.
            regimeFiscale = RegimeFiscaleType.RF01;
            // Only the first match for the area, type and code counts. The cast assumes the stored
            // match for CodingTypes.FiscalRegime is a FiscalRegimeCodingMatch; any other instance
            // would raise InvalidCastException rather than return false.
            var matchFound = codingMatches.Find(area, CodingTypes.FiscalRegime, code).FirstOrDefault();
            if (matchFound != null)
                if (((FiscalRegimeCodingMatch)matchFound).TryParseRegimeFiscaleType(out regimeFiscale))
                    return true;
            // False covers both a missing match and a destination code that does not parse;
            // FillCedentePrestatore turns either case into an exception naming invoice.AssetsCode.
            return false;
        }
        /// <summary>
        /// Metodo di utilità per decodificare il codice di Tipo Documento
        /// </summary>
        /// <param name="area"></param>
        /// <param name="code"></param>
        /// <param name="tipoDocumento"></param>
        /// <returns></returns>
        private bool TryDecodeDocumentType(string area, string code, out TipoDocumentoType tipoDocumento)
        {
            // TD01 is the out placeholder and also the value that 1.2-only document types are
            // replaced with below.
            tipoDocumento = TipoDocumentoType.TD01;
            var matchFound = codingMatches.Find(area, CodingTypes.DocumentType, code).FirstOrDefault();
            if (matchFound != null)
            {
                if (((DocumentTypeCodingMatch)matchFound).TryParseDocumentType(out tipoDocumento))
                {
                    //Nella versione 1.2 non ci sono i tipi da TD16 a TD19 e da TD21 a TD27,
                    // pertanto forzo la decodifica inserendo al loro posto il TD01
                    if (ForceEncodingsVer1_2)
                    {
                        // ForceEncodingsVer1_2 has just been copied from the invoice by
                        // CreateFatturaElettronicaType. Example: a match parsing to TD24 returns
                        // TD01 with true; TD20 is not listed and passes unchanged.
                        switch (tipoDocumento)
                        {
                            case TipoDocumentoType.TD16:
                            case TipoDocumentoType.TD17:
                            case TipoDocumentoType.TD18:
                            case TipoDocumentoType.TD19:
                            case TipoDocumentoType.TD21:
                            case TipoDocumentoType.TD22:
                            case TipoDocumentoType.TD23:
                            case TipoDocumentoType.TD24:
                            case TipoDocumentoType.TD25:
                            case TipoDocumentoType.TD26:
                            case TipoDocumentoType.TD27:
                                tipoDocumento = TipoDocumentoType.TD01;
                                break;
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Metodo di utilità per decodificare il codice di Fondo Previdenziale
        /// </summary>
        /// <param name="area"></param>
        /// <param name="code"></param>
        /// <param name="tipoCassa"></param>
        /// <returns></returns>
        private bool TryDecodeInsuranceFund(string area, string code, out TipoCassaType tipoCassa)
        {
            // TC01 is only the out placeholder; AddDatiCassaPrevidenziale throws whenever this
            // returns false, so it never reaches the XML.
            tipoCassa = TipoCassaType.TC01;
            var matchFound = codingMatches.Find(area, CodingTypes.InsuranceFundType, code).FirstOrDefault();
            if (matchFound != null)
                if (((InsuranceFundTypeCodingMatch)matchFound).TryParseTipoCassaType(out tipoCassa))
                    return true;
            return false;
        }
        /// <summary>
        /// Metodo di utilità per decodificare il codice di Natura
        /// </summary>
        /// <param name="area"></param>
        /// <param name="code"></param>
        /// <param name="natura"></param>
        /// <returns></returns>
        private bool TryDecodeVATNature(string area, string code, out NaturaType natura)
        {
            // N1 is only the out placeholder. Callers react differently to false:
            // AddDatiCassaPrevidenziale throws, while charges, summaries and rows simply leave
            // Natura out.
            natura = NaturaType.N1;
            var matchFound = codingMatches.Find(area, CodingTypes.VATNature, code).FirstOrDefault();
            if (matchFound != null)
            {
                // The shortened code goes into a copy of the match, so the stored match keeps its
                // code for later invoices.
                if (ForceEncodingsVer1_2 && matchFound.DestinationCode.Length >= 2)
                    //Se la versione della codifica è la 1.2 allora tutti i codici coppia a 3 ex N2.1 vengono tolti il 
                    //punto e trasformati nei rispettivi codici coppia a 2 (N2,N3 ecc...) 
                    matchFound = new VATNatureCodingMatch { DestinationCode = matchFound.DestinationCode.Substring(0, 2) };

                if (((VATNatureCodingMatch)matchFound).TryParseNaturaType(out natura))
                {
                    // OnlyNewCodingAllowed is copied from the invoice. The generic N2, N3 and N6
                    // then raise an exception instead of returning false, stopping the whole
                    // serialization. With both flags set, a destination of N2.1 is first cut to N2
                    // above and then rejected here.
                    if (OnlyNewCodingAllowed)
                        if (natura == NaturaType.N2 | natura == NaturaType.N3 | natura == NaturaType.N6)
                            throw new Exception("Natura iva: " + matchFound.DestinationCode + " non più accettata con nuova versione xml.");

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Metodo di utilità per decodificare il codice di Modalità Pagamento
        /// </summary>
        /// <param name="area"></param>
        /// <param name="code"></param>
        /// <param name="modalitaPagamento"></param>
        /// <returns></returns>
        private bool TryDecodePaymentMethod(string area, string code, out ModalitaPagamentoType modalitaPagamento)
        {
            // MP01 is only the out placeholder; AddDatiPagamento throws when this returns false.
            modalitaPagamento = ModalitaPagamentoType.MP01;
            var matchFound = codingMatches.Find(area, CodingTypes.PaymentMethod, code).FirstOrDefault();
            if (matchFound != null)
                if (((PaymentMethodCodingMatch)matchFound).TryParseModalitaPagamentoType(out modalitaPagamento))
                    return true;
            return false;
        }

        /// <summary>
        /// Serializza la fattura per la PA utilizzando la versione dell'xml indicata
        /// </summary>
        /// <param name="invoice">Oggetto da serializzare</param>
        /// <param name="xmlSdIVersion">Identifica la versione dello Sdi da utilizzare per la serializzazione</param>
        /// <returns>Stringa della fattura serializzata</returns>
        public string SerializeToXmlSdIPA(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            // The three public entry points differ only in the fields they set before
            // SerializeToXml. GetFormatoTrasmissione, FillDatiTrasmissione, GetXmlSerializer and
            // the schema check all read these fields during that call, so they must be assigned
            // first. isB2B false makes 1.2 versions emit FPA12.
            xmlFormatType = XmlFormatType.SDI;
            this.xmlSdIVersion = xmlSdIVersion;
            isB2B = false;
            return SerializeToXml(invoice);
        }

        /// <summary>
        /// Serializza la fattura elettronica per i privati
        /// aggiungendo alcune informazioni previste dal decreto Monti.
        /// </summary>
        /// <param name="invoice">Oggetto da serializzare</param>
        /// <param name="xmlSdIVersion">Identifica la versione dello Sdi da utilizzare per la serializzazione</param>
        /// <param name="xmlEFatturaVersion">Indentifica la versione dell'efattura da utilizzare per la serializzazione</param>
        /// <returns>Stringa della fattura serializzata</returns>
        public string SerializeToXmlEFattura(Invoice invoice, XmlSdIVersion xmlSdIVersion, XmlEFatturaVersion xmlEFatturaVersion)
        {
            // The EFattura version set here picks the CodiceDestinatario constant in
            // FillDatiTrasmissione and the identity line that AddEFatturaIdentity adds to Causale;
            // isB2B true makes 1.2 versions emit FPR12.
            xmlFormatType = XmlFormatType.EFattura;
            this.xmlSdIVersion = xmlSdIVersion;
            this.xmlEFatturaVersion = xmlEFatturaVersion;
            isB2B = true;
            return SerializeToXml(invoice);
        }

        /// <summary>
        /// Serializza la fattura per i privati utilizzando la versione dell'xml indicata
        /// </summary>
        /// <param name="invoice">Oggetto da serializzare</param>
        /// <param name="xmlSdIVersion">Identifica la versione dello Sdi da utilizzare per la serializzazione</param>
        /// <returns>Stringa della fattura serializzata</returns>
        public string SerializeToXmlSdIPR(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            // Same SDI format as the PA entry point but with isB2B true, so 1.2 versions emit
            // FPR12. xmlEFatturaVersion keeps whatever an earlier call left, but it is only read
            // for the EFattura format.
            xmlFormatType = XmlFormatType.SDI;
            this.xmlSdIVersion = xmlSdIVersion;
            isB2B = true;
            return SerializeToXml(invoice);
        }

        /// <summary>
        /// Replaced by invoice.ForceEncodingsVer1_2 at the start of every serialization, so a value
        /// the caller sets beforehand does not last; TryDecodeDocumentType and TryDecodeVATNature
        /// read it.
        /// </summary>
        public bool ForceEncodingsVer1_2 { get; set; }

        /// <summary>
        /// Replaced by invoice.OnlyNewCodingAllowed on every serialization; TryDecodeVATNature
        /// reads it to reject the generic nature codes.
        /// </summary>
        public bool OnlyNewCodingAllowed { get; set; }

        /// <summary>
        /// True from the constructor. When set, SerializeToXml returns the text produced by
        /// InvoiceFileEncryption instead of the XML, after the schema check has run on the plain
        /// XML.
        /// </summary>
        public bool Encryption { get; set; }

        /// <summary>
        /// These fields describe the serialization in progress: set by the public SerializeToXml*
        /// methods and read by the helpers for that one call, so calls on one instance share them.
        /// </summary>
        private XmlFormatType xmlFormatType;
        private XmlSdIVersion xmlSdIVersion;
        private XmlEFatturaVersion xmlEFatturaVersion;
        /// <summary>
        /// Keeps its messages after a serialization until the next SerializeToXml clears them, so
        /// ValidationMessages always describes the most recent invoice.
        /// </summary>
        private FatturaPAValidator fatturaPAValidator = new FatturaPAValidator();
        /// <summary>
        /// Used by EncryptXmlInvoice and DecryptXmlInvoice; one instance serves every call on this
        /// serializer.
        /// </summary>
        private InvoiceFileEncryption invoiceFileEncryption = new InvoiceFileEncryption();

        /// <summary>
        /// Cache degli XmlSerializer per versione dello sdi, comune a tutte le istanze
        /// </summary>
        private static readonly Hashtable serializers = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Numero progressivo della linea utilizzato per la valorizzazione del campo NumeroLinea nel dettaglio linee
        /// </summary>
        private long lineNumber = 0;

        /// <summary>
        /// Flag che mi indentifica se la fattura è da inviare a un soggetto privato 
        /// </summary>
        private bool isB2B = false;

        /// <summary>
        /// Encryption starts on, so a caller wanting the plain XML must set it to false before
        /// serializing.
        /// </summary>
        public FatturaPASerializer()
        {
            Encryption = true;
        }

        /// <summary>
        /// lunghezza massima dei valori di riferimento testuali del tag AltriDatiGestionali
        /// </summary>
        private const int AltriDatiGestionaliRiferimentoTestoSize = 60;

        /// <summary>
        /// lunghezza massima dei valori delle descrizioni della riga di fattura
        /// </summary>
        private const int RowDetailDescriptionSize = 1000;

        /// <summary>
        /// Identificativo di versione del documento fisico
        /// </summary>
        private const string EFatturaIdentity0100 = "Formato #TS0100#";

        /// <summary>
        /// Identificativo di versione del documento fisico TS0101
        /// </summary>
        private const string EFatturaIdentity0101 = "Formato #TS0101#";

        /// <summary>
        /// Etichetta che precede il valore del progressivo univoco assegnato dal cliente all’arricchimento 
        /// </summary>
        private const string EFatturaRecipientLabel = "Recipient #";

        /// <summary>
        /// Codice Ipa 
        /// </summary>
        private const string EFatturaIPACode10 = "GALTEZO";
        /// <summary>
        /// Codice Ipa versione 1.1
        /// </summary>
        private const string EFatturaIPACode11 = "TEAMSYS";

        /// <summary>
        /// Valore della tabella GARSAVO chiave settore
        /// </summary>
        private const string AreaPA = "PA";

        /// <summary>
        /// Valore della tabella GARSAVO chiave settore
        /// </summary>
        private const string AreaB2B = "B2B";

        /// <summary>
        /// Valore della tabella GARSAVO chiave settore
        /// </summary>
        private const string AreaGARSAVO = "GARSAVO";

        /// <summary>
        /// Codice con il quale è stata mappata la tabella GARSAVO dell'azienda delle
        /// AltreSpeseAccessorie
        /// </summary>
        private const string CodiceAltreSpeseAccessorie = "SP99";

        /// <summary>
        /// Codice per spese documentate
        /// </summary>
        private const string DocumentedChargeCode = "DOC";

        /// <summary>
        /// Codice SDI in caso di fatturazione verso soggetti a partita IVA nazionali
        /// che dichiarano di accettare la fattura elettronica tramite trasmissione mediante 
        /// indirizzo PEC
        /// </summary>
        private const string SDICodeNull = "0000000";

        /// <summary>
        /// COM-facing wrapper: an AggregateException is replaced by a plain Exception carrying
        /// ex.CompositeMessage(), so the COM caller receives a single message; every other
        /// exception type passes through unchanged.
        /// </summary>
        string IFatturaPASerializer.SerializeToXmlSdIPA(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            string xmlInvoice = string.Empty;
            try
            {
                xmlInvoice = SerializeToXmlSdIPA(invoice, xmlSdIVersion);
            }
            catch (AggregateException ex)
            {
                throw new Exception(ex.CompositeMessage());
            }
            return xmlInvoice;
        }

        /// <summary>
        /// Same AggregateException handling as the PA wrapper, for the private-recipient SDI
        /// format.
        /// </summary>
        string IFatturaPASerializer.SerializeToXmlSdIPR(Invoice invoice, XmlSdIVersion xmlSdIVersion)
        {
            string xmlInvoice = string.Empty;
            try
            {
                xmlInvoice = SerializeToXmlSdIPR(invoice, xmlSdIVersion);
            }
            catch (AggregateException ex)
            {
                throw new Exception(ex.CompositeMessage());
            }
            return xmlInvoice;
        }

        /// <summary>
        /// Same AggregateException handling as the other wrappers, for the EFattura format.
        /// </summary>
        string IFatturaPASerializer.SerializeToXmlEFattura(Invoice invoice, XmlSdIVersion xmlSdIVersion, XmlEFatturaVersion xmlEFatturaVersion)
        {
            string xmlInvoice = string.Empty;
            try
            {
                xmlInvoice = SerializeToXmlEFattura(invoice, xmlSdIVersion, xmlEFatturaVersion);
            }
            catch (AggregateException ex)
            {
                throw new Exception(ex.CompositeMessage());
            }
            return xmlInvoice;
        }

        /// <summary>
        /// Copies the validator's messages into a new string array for the interface's array
        /// signature.
        /// </summary>
        string[] IFatturaPASerializer.ValidationMessages
        {
            get { return ValidationMessages.ToArray(); }
        }

        /// <summary>
        /// Straight delegation; the naming rules and the exceptions are those of the public
        /// BuildFileName.
        /// </summary>
        string IFatturaPASerializer.BuildFileName(Invoice invoice)
        {
            return BuildFileName(invoice);
        }

        /// <summary>
        /// Metodo di utilia per cifrare la stringa dell xml della fattura
        /// </summary>
        /// <param name="xmlInvoiceToEncrypt">Stringa da cifrare</param>
        /// <returns>Stringa Cifrata in Base64String</returns>
        private string EncryptXmlInvoice(string xmlInvoiceToEncrypt)
        {
            // Called by SerializeToXml as its last step, only when Encryption is true and after
            // the schema check.
            return invoiceFileEncryption.Encrypt(xmlInvoiceToEncrypt);
        }

        /// <summary>
        /// Metodo di utilia per decifrare la stringa dell xml della fattura
        /// </summary>
        /// <param name="encryptedXmlInvoice">Stringa Cifrata in Base64String</param> 
        /// <returns>Stringa dell'xml della fattura</returns>
        private string DecryptXmlInvoice(string encryptedXmlInvoice)
        {
            // Reverses EncryptXmlInvoice through the same InvoiceFileEncryption instance.
            return invoiceFileEncryption.Decrypt(encryptedXmlInvoice);
        }

        /// <summary>
        /// Ritorna true se nella collezione ValidationMessages ci sono dei messaggi
        /// Utile per l'utilizzo da COM dato che la proprieta num non è disponibile
        /// </summary>
        public bool ThereAreValidationMessage
        {
            get
            {
                // Count() walks the validator's sequence on every read of this property.
                return this.ValidationMessages.Count() > 0;
            }
        }

        /// <summary>
        /// Ritorna i messaggi di errore che vanno eventualmente a dare
        /// indicazioni per seguire la schema validation dell'xml
        /// </summary>
        public IEnumerable<string> ValidationMessages
        {
            // Returns the messages fatturaPAValidator gathered during the last SerializeToXml run,
            // which clears them before validating.
            get { return fatturaPAValidator.ValidationMessages; }
        }

        /// <summary>
        /// Joins country code, VAT id (or the fiscal code when there is no VAT id), an underscore,
        /// the sending progressive and ".xml". Example: country "IT", VatTaxId "01234567890" and
        /// progressive "00001" give "IT01234567890_00001.xml". FillDatiTrasmissione instead writes
        /// Transmitter.FiscalCode as IdCodice, so the two can differ. Each missing part throws
        /// rather than producing a partial name.
        /// </summary>
        public string BuildFileName(Invoice invoice)
        {
            if (string.IsNullOrEmpty(invoice.Transmitter.Office.Location.CountryISOCode))
                throw new Exception("Il campo sigla nazione non può essere nullo");

            StringBuilder sb = new StringBuilder(invoice.Transmitter.Office.Location.CountryISOCode);

            if (!string.IsNullOrEmpty(invoice.Transmitter.VatTaxId))
                sb.Append(invoice.Transmitter.VatTaxId);
            else if (!string.IsNullOrEmpty(invoice.Transmitter.FiscalCode))
                sb.Append(invoice.Transmitter.FiscalCode);
            else
                throw new Exception("Il campo partita IVA e Codice fiscale non possono essere entrambi nulli");

            //.xml
            if (!string.IsNullOrEmpty(invoice.SendingProgressiveNumber))
                sb.Append(
                    string.Concat("_",
                        invoice.SendingProgressiveNumber.ToString(),
                        ".xml")
                        );
            else
                throw new Exception("Il progressivo di invio non può essere nullo");

            return sb.ToString();
        }

        /// <summary>
        /// The order is fixed: build the object graph, clear the validator and check the object
        /// model, serialize, check the text against the schema, then encrypt. The schema check
        /// needs the plain XML, so encryption comes last.
        /// </summary>
        private string SerializeToXml(Invoice invoice)
        {
            FatturaElettronicaType fatturaElettronicaType = CreateFatturaElettronicaType(invoice);

            // Clearing first keeps messages from an earlier invoice out of ValidationMessages.
            fatturaPAValidator.ClearValidationMessages();
            fatturaPAValidator.Validate(fatturaElettronicaType);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer();
                // UTF8Encoding(false) writes no byte-order mark, so the string decoded below
                // starts with the XML declaration instead of a U+FEFF character.
                using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    // Disposing the writer at the end of the inner using flushes everything into
                    // memoryStream; reading ToArray before that point could return truncated XML.
                    serializer.Serialize(xmlWriter, fatturaElettronicaType);
                }

                string xmlInvoice = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());

                // Checked with the same format type and SdI version that shaped the XML, on the
                // unencrypted text.
                fatturaPAValidator.ValidateXmlAgainstSchema(xmlInvoice, xmlFormatType, xmlSdIVersion);

                if (Encryption)
                    xmlInvoice = EncryptXmlInvoice(xmlInvoice);

                return xmlInvoice;
            }
        }

        /// <summary>
        /// Restituisce un'istanza dello XmlSerializer con la versione attiva utilizzando una cache
        /// </summary>
        /// <returns></returns>
        private XmlSerializer GetXmlSerializer()
        {
            // Keyed on the SdI version alone, which is enough because
            // GetOverriddenAttributesByVersion reads nothing else; the PA, private or EFattura
            // choice changes data, not attributes.
            var cacheKey = xmlSdIVersion;

            XmlSerializer serializer = ((XmlSerializer)serializers[cacheKey]);
            if (serializer == null)
            {
                XmlAttributeOverrides xmlAttributeOverrides = GetOverriddenAttributesByVersion();
                // An XmlSerializer built with XmlAttributeOverrides generates a new temporary
                // assembly each time and the framework does not reuse it, so the Hashtable keeps
                // one instance per version for every serializer object.
                serializer = new XmlSerializer(typeof(FatturaElettronicaType), xmlAttributeOverrides);
                serializers[cacheKey] = serializer;
            }
            return serializer;
        }

        /// <summary>
        /// Sovrascrive gli attributi dello xml a runtime per differenziare le diverse
        /// versioni dell'xml dello sdi
        /// </summary>
        private XmlAttributeOverrides GetOverriddenAttributesByVersion()
        {
            // SDI11 gets the v1.1 namespace and hides the members that exist only in 1.2; SDI12
            // and SDI121 get the v1.2 namespace and hide versione11. Within 1.2, of the pairs
            // Importo/Importo12 and CausalePagamento/CausalePagamento12 one member is hidden, so
            // only the one SetCausalePagamento fills is written. Any other enum value returns an
            // empty override set.
            XmlAttributes xmlAttributes = null;
            XmlAttributeOverrides xmlAttributeOverrides = new XmlAttributeOverrides();
            xmlAttributes = new XmlAttributes();

            if (xmlSdIVersion == XmlSdIVersion.SDI11)
            {
                //Versione xml sdi 1.1

                //FatturaElettronicaType Type FatturaElettronica
                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlType = new XmlTypeAttribute() { Namespace = "http://www.fatturapa.gov.it/sdi/fatturapa/v1.1" };
                xmlAttributes.XmlRoot = new XmlRootAttribute() { ElementName = "FatturaElettronica", Namespace = "http://www.fatturapa.gov.it/sdi/fatturapa/v1.1", IsNullable = false };
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), xmlAttributes);

                // PECDestinatario non esiste nalla versione 1.x
                xmlAttributes = new XmlAttributes();
                // One XmlAttributes instance with XmlIgnore set is registered for every member
                // hidden in this branch.
                xmlAttributes.XmlIgnore = true;
                xmlAttributeOverrides.Add(typeof(DatiTrasmissioneType), "PECDestinatario", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(CessionarioCommittenteType), "StabileOrganizzazione", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(CessionarioCommittenteType), "RappresentanteFiscale", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), "versione", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), "SistemaEmittente", xmlAttributes);
                // Of the pairs, 1.1 writes the members that SetCausalePagamento fills below SDI121.
                xmlAttributeOverrides.Add(typeof(ScontoMaggiorazioneType), "Importo", xmlAttributes);
                xmlAttributeOverrides.Add(typeof(DatiRitenutaType), "CausalePagamento", xmlAttributes);
            }
            else if (xmlSdIVersion == XmlSdIVersion.SDI12 || xmlSdIVersion == XmlSdIVersion.SDI121)
            {
                //Versione xml sdi 1.2

                //FatturaElettronicaType Type FatturaElettronica
                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlType = new XmlTypeAttribute() { Namespace = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2" };
                xmlAttributes.XmlRoot = new XmlRootAttribute() { ElementName = "FatturaElettronica", Namespace = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2", IsNullable = false };
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), xmlAttributes);

                xmlAttributes = new XmlAttributes();
                xmlAttributes.XmlIgnore = true;
                // versione11 non esiste nalla versione 1.2
                xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), "versione11", xmlAttributes);
                // SDI12 hides Importo, SistemaEmittente and CausalePagamento, leaving Importo12
                // and CausalePagamento12 visible; SetCausalePagamento fills CausalePagamento12 for
                // every version below SDI121.
                if (xmlSdIVersion == XmlSdIVersion.SDI12)
                {
                    xmlAttributeOverrides.Add(typeof(ScontoMaggiorazioneType), "Importo", xmlAttributes);
                    xmlAttributeOverrides.Add(typeof(FatturaElettronicaType), "SistemaEmittente", xmlAttributes);
                    //CausalePagamento
                    xmlAttributeOverrides.Add(typeof(DatiRitenutaType), "CausalePagamento", xmlAttributes);
                }
                else if (xmlSdIVersion == XmlSdIVersion.SDI121)
                {
                    // SDI121 does the reverse: Importo12 and CausalePagamento12 are hidden and the
                    // plain members are written, matching SetCausalePagamento's choice of
                    // CausalePagamento.
                    xmlAttributeOverrides.Add(typeof(ScontoMaggiorazioneType), "Importo12", xmlAttributes);
                    //DatiRitenuta.CausalePagamento
                    xmlAttributeOverrides.Add(typeof(DatiRitenutaType), "CausalePagamento12", xmlAttributes);
                }
            }

            return xmlAttributeOverrides;
        }

        private FatturaElettronicaType CreateFatturaElettronicaType(Invoice invoice)
        {
            FatturaElettronicaType fatturaElettronicaType = new FatturaElettronicaType();
            // The invoice's flags are copied before any decoding, because TryDecodeDocumentType
            // and TryDecodeVATNature read these properties, not the invoice.
            ForceEncodingsVer1_2 = invoice.ForceEncodingsVer1_2;
            OnlyNewCodingAllowed = invoice.OnlyNewCodingAllowed;

            // SDI11 sets versione11 and 1.2 versions set versione; the attribute overrides hide
            // the other member, so exactly one version attribute is emitted.
            if (xmlSdIVersion == XmlSdIVersion.SDI11)
            {
                fatturaElettronicaType.versione11 = VersioneSchemaType.Item11;
            }
            else if (xmlSdIVersion == XmlSdIVersion.SDI12 || xmlSdIVersion == XmlSdIVersion.SDI121)
            {
                fatturaElettronicaType.versione = GetFormatoTrasmissione();
            }

            // FillHeader and FillBody each build their own subtree from the invoice; neither reads
            // what the other produced.
            FillHeader(fatturaElettronicaType, invoice);
            FillBody(fatturaElettronicaType, invoice);

            return fatturaElettronicaType;
        }

        private void FillHeader(FatturaElettronicaType fatturaElettronicaType, Invoice invoice)
        {
            // The mandatory header nodes are created up front so the Fill* helpers can assign leaf
            // values without null checks; the optional representative and third-party blocks are
            // created only when the invoice has them.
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

            FillDatiTrasmissione(invoice, fatturaElettronicaType);
            FillCedentePrestatore(invoice, fatturaElettronicaType);

            // The fiscal representative block exists only when the invoice carries one.
            if (invoice.FiscalRepresentative != null)
                FillRappresentanteFiscale(invoice, fatturaElettronicaType);
            if (invoice.Intermediary != null)
                FillIntermediario(invoice, fatturaElettronicaType);

            FillCessionarioCommittente(invoice, fatturaElettronicaType);
            // Runs after FillIntermediario, so for a self-invoice that also has an intermediary
            // the third-party block is rebuilt from Sender and SoggettoEmittente becomes CC
            // instead of TZ.
            if (invoice.IsAutoSalesInvoice())
            {
                FillAutoInvoiceFields(invoice, fatturaElettronicaType);
            }
        }

        private void FillAutoInvoiceFields(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            // Self-invoice: the sender is written as the issuing third party. Without
            // SoggettoEmittenteSpecified, XmlSerializer would leave the enum out of the XML.
            FillTerzoSoggetto(invoice.Sender, fatturaElettronicaType);
            fatturaElettronicaType.FatturaElettronicaHeader.SoggettoEmittente = SoggettoEmittenteType.CC;
            fatturaElettronicaType.FatturaElettronicaHeader.SoggettoEmittenteSpecified = true;
        }

        private static void FillIntermediario(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            // The intermediary fills the shared third-party block, marked TZ;
            // FillAutoInvoiceFields may replace it afterwards.
            FillTerzoSoggetto(invoice.Intermediary, fatturaElettronicaType);
            fatturaElettronicaType.FatturaElettronicaHeader.SoggettoEmittente = SoggettoEmittenteType.TZ;
            fatturaElettronicaType.FatturaElettronicaHeader.SoggettoEmittenteSpecified = true;
        }

        private static void FillTerzoSoggetto(Subject subject, FatturaElettronicaType fatturaElettronicaType)
        {
            // Replaces any earlier third-party block. IdFiscaleIVA is created only for a subject
            // with a VAT id, using the office country as IdPaese. CompanyName is tested for null,
            // not for empty, so an empty company name still takes the Denominazione branch and
            // Nome and Cognome stay unset.
            fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente =
                new TerzoIntermediarioSoggettoEmittenteType();
            fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici =
                new DatiAnagraficiTerzoIntermediarioType();

            if (!string.IsNullOrEmpty(subject.VatTaxId))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    IdFiscaleIVA = new IdFiscaleType();
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    IdFiscaleIVA.IdPaese = subject.Office.Location.CountryISOCode;
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    IdFiscaleIVA.IdCodice = subject.VatTaxId;
            }
            if (!string.IsNullOrEmpty(subject.FiscalCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    CodiceFiscale = subject.FiscalCode;
            }

            fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    Anagrafica = new AnagraficaType();

            if (subject.CompanyName != null)
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    Anagrafica.Denominazione = subject.CompanyName;
            else
            {
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    Anagrafica.Nome = subject.Name;
                fatturaElettronicaType.FatturaElettronicaHeader.TerzoIntermediarioOSoggettoEmittente.DatiAnagrafici.
                    Anagrafica.Cognome = subject.Surname;
            }
        }

        private void FillRappresentanteFiscale(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            // Runs only when invoice.FiscalRepresentative is set. IdFiscaleIVA is always written,
            // even with an empty VatTaxId, while CodiceFiscale is optional; as in
            // FillTerzoSoggetto, only a null CompanyName switches to Nome and Cognome.
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale = new RappresentanteFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici = new DatiAnagraficiRappresentanteType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.IdFiscaleIVA = new IdFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica = new AnagraficaType();

            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.IdFiscaleIVA.IdPaese = invoice.FiscalRepresentative.Office.Location.CountryISOCode;
            fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.IdFiscaleIVA.IdCodice = invoice.FiscalRepresentative.VatTaxId;
            if (!string.IsNullOrEmpty(invoice.FiscalRepresentative.FiscalCode))
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.CodiceFiscale = invoice.FiscalRepresentative.FiscalCode;
            if (invoice.FiscalRepresentative.CompanyName != null)
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica.Denominazione = invoice.FiscalRepresentative.CompanyName;
            else
            {
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica.Nome = invoice.FiscalRepresentative.Name;
                fatturaElettronicaType.FatturaElettronicaHeader.RappresentanteFiscale.DatiAnagrafici.Anagrafica.Cognome = invoice.FiscalRepresentative.Surname;
            }
        }

        private void FillCedentePrestatore(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            // IdPaese comes from Sender.CountryISOCode, while Sede.Nazione below comes from the
            // office location's code; the two are separate fields of the model.
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdPaese = invoice.Sender.CountryISOCode;
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdCodice = invoice.Sender.VatTaxId;
            if (!string.IsNullOrEmpty(invoice.Sender.FiscalCode))
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.CodiceFiscale = invoice.Sender.FiscalCode;
            // Name choice: no surname means Denominazione from CompanyName; a surname with an
            // empty company name, or one equal to "Surname Name", means Nome and Cognome;
            // otherwise Denominazione. Example: Surname "A", Name "B", CompanyName "A B" produces
            // Nome "B" and Cognome "A".
            if (string.IsNullOrEmpty(invoice.Sender.Surname))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Denominazione = invoice.Sender.CompanyName.RemoveInvalidXmlChars();
            }
            else if ((string.IsNullOrEmpty(invoice.Sender.CompanyName) || IsCompanyNameEqualToName(invoice)))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Nome = invoice.Sender.Name;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Cognome = invoice.Sender.Surname;
            }
            else
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.Anagrafica.Denominazione = invoice.Sender.CompanyName.RemoveInvalidXmlChars();
            }
            if (!string.IsNullOrEmpty(invoice.Sender.ProfessionalRegisterEnrolmentNumber))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.NumeroIscrizioneAlbo = invoice.Sender.ProfessionalRegisterEnrolmentNumber;
                // The enrolment date is written only together with an enrolment number and only
                // when it is not DateTime.MinValue, which the model uses for no date.
                if (invoice.Sender.ProfessionalRegisterEnrolmentDate != null && invoice.Sender.ProfessionalRegisterEnrolmentDate != DateTime.MinValue)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.DataIscrizioneAlbo = invoice.Sender.ProfessionalRegisterEnrolmentDate;
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.DataIscrizioneAlboSpecified = true;
                }
            }
            RegimeFiscaleType regimeFiscale;
            // The regime is decoded from invoice.AssetsCode in the PA area; a missing or
            // unparsable match stops the whole serialization.
            if (TryDecodeFiscalRegime(FatturaPASerializer.AreaPA, invoice.AssetsCode, out regimeFiscale))
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.DatiAnagrafici.RegimeFiscale = regimeFiscale;
            else
                throw new Exception("FillCedentePrestatore: non è stato possibile decodificare il Regime fiscale - Codice " + invoice.AssetsCode);

            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Indirizzo = invoice.Sender.Office.Location.Address;
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.CAP = invoice.Sender.Office.Location.CAP;
            fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Comune = invoice.Sender.Office.Location.City;
            if (!string.IsNullOrEmpty(invoice.Sender.Office.Location.CountryISOCode))
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Nazione = invoice.Sender.Office.Location.CountryISOCode;
            if (!string.IsNullOrEmpty(invoice.Sender.Office.Location.Province))
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Sede.Provincia = invoice.Sender.Office.Location.Province.ToUpper();
            // With REA data, CapitaleSociale is always marked specified, even when zero.
            // SocioUnico is optional but must parse as a SocioUnicoType value when given, and
            // StatoLiquidazione is required: an empty or unknown value throws.
            if (invoice.Sender.REAEnrollment != null)
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA = new IscrizioneREAType();
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.Ufficio = invoice.Sender.REAEnrollment.Office;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.NumeroREA = invoice.Sender.REAEnrollment.REANumber;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.CapitaleSocialeValue = invoice.Sender.REAEnrollment.PaidUpCapital;
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.CapitaleSocialeSpecified = true;
                StatoLiquidazioneType statoLiquidazione;
                if (!string.IsNullOrEmpty(invoice.Sender.REAEnrollment.Shareholder))
                {
                    SocioUnicoType socioUnico;
                    if (Enum.TryParse<SocioUnicoType>(invoice.Sender.REAEnrollment.Shareholder, out socioUnico))
                    {
                        fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.SocioUnico = socioUnico;
                        fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.SocioUnicoSpecified = true;
                    }
                    else
                        throw new Exception("FillCedentePrestatore: non è stato possibile decodificare il campo socio unico. Valore possibile: SU o SM. Valore passato: " + invoice.Sender.REAEnrollment.Shareholder + " errato!!!");

                }
                if (Enum.TryParse<StatoLiquidazioneType>(invoice.Sender.REAEnrollment.LiquidationState, out statoLiquidazione))
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.IscrizioneREA.StatoLiquidazione = statoLiquidazione;
                else
                    throw new Exception("FillCedentePrestatore: non è stato possibile decodificare lo stato liquidazione. Stato liquidazione "
                        + (!string.IsNullOrEmpty(invoice.Sender.REAEnrollment.LiquidationState) ? invoice.Sender.REAEnrollment.LiquidationState : " non valorizzato"));
            }
            // Contatti is created only when at least one of phone, fax or email is present, so an
            // all-empty contact set leaves the element out.
            if (!string.IsNullOrEmpty(invoice.Sender.PhoneNumber) || !string.IsNullOrEmpty(invoice.Sender.Fax) || !string.IsNullOrEmpty(invoice.Sender.Email))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti = new ContattiType();
                if (!string.IsNullOrEmpty(invoice.Sender.PhoneNumber))
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti.Telefono = invoice.Sender.PhoneNumber;
                if (!string.IsNullOrEmpty(invoice.Sender.Fax))
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti.Fax = invoice.Sender.Fax;
                if (!string.IsNullOrEmpty(invoice.Sender.Email))
                    fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.Contatti.Email = invoice.Sender.Email;
            }
            if (!string.IsNullOrEmpty(invoice.Sender.AdministrationReference))
                fatturaElettronicaType.FatturaElettronicaHeader.CedentePrestatore.RiferimentoAmministrazione = invoice.Sender.AdministrationReference;
        }

        private static bool IsCompanyNameEqualToName(Invoice invoice)
        {
            // Only the exact order Surname, one space, Name matches: for Surname "A" and Name "B",
            // "A B" matches but "B A" does not.
            if (invoice.Sender.Surname + " " + invoice.Sender.Name == invoice.Sender.CompanyName)
                return true;
            return false;
        }

        private void FillCessionarioCommittente(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            //In caso di fatture verso soggetti privati ci deve essere obbligatoriamente la Partita IVA
            if (string.IsNullOrEmpty(invoice.Recipient.VatTaxId) && string.IsNullOrEmpty(invoice.Recipient.FiscalCode))
            {
                throw new Exception("Attenzione, la partita IVA o il codice fiscale del Cessionario/Committente devono essere valorizzati.");
            }

            //Se la piva è valorizzata nell'xml tag IVA deve c'è l'IdPaese

            if (!string.IsNullOrEmpty(invoice.Recipient.VatTaxId))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    IdFiscaleIVA = new IdFiscaleType();
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    IdFiscaleIVA.IdPaese = invoice.Recipient.CountryISOCode;
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    IdFiscaleIVA.IdCodice = invoice.Recipient.VatTaxId;
            }
            if (!string.IsNullOrEmpty(invoice.Recipient.FiscalCode))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    CodiceFiscale = invoice.Recipient.FiscalCode;
            }
            // The name fields are set independently, so a recipient with a company name and
            // personal names gets Denominazione, Nome and Cognome together. Only the company name
            // goes through RemoveInvalidXmlChars.
            if (!string.IsNullOrEmpty(invoice.Recipient.CompanyName))
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    Anagrafica.Denominazione = invoice.Recipient.CompanyName.RemoveInvalidXmlChars();
            if (!string.IsNullOrEmpty(invoice.Recipient.Name))
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    Anagrafica.Nome = invoice.Recipient.Name;
            if (!string.IsNullOrEmpty(invoice.Recipient.Surname))
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    Anagrafica.Cognome = invoice.Recipient.Surname;
            if (!string.IsNullOrEmpty(invoice.Recipient.CodEORI))
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.DatiAnagrafici.
                    Anagrafica.CodEORI = invoice.Recipient.CodEORI;

            // Street, CAP and city are copied even when empty; only province, upper-cased, and
            // country are conditional.
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Indirizzo = invoice.Recipient.Office.Location.Address;
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.CAP = invoice.Recipient.Office.Location.CAP;
            fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Comune = invoice.Recipient.Office.Location.City;
            if (!string.IsNullOrEmpty(invoice.Recipient.Office.Location.Province))
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Provincia = invoice.Recipient.Office.Location.Province.ToUpper();

            if (!string.IsNullOrEmpty(invoice.Recipient.Office.Location.CountryISOCode))
                fatturaElettronicaType.FatturaElettronicaHeader.CessionarioCommittente.Sede.Nazione = invoice.Recipient.Office.Location.CountryISOCode;
        }

        private void FillDatiTrasmissione(Invoice invoice, FatturaElettronicaType fatturaElettronicaType)
        {
            // Both nodes are created again here, replacing the ones FillHeader made. IdCodice is
            // the transmitter's fiscal code, not its VAT id.
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione = new DatiTrasmissioneType();
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente = new IdFiscaleType();
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente.IdPaese = invoice.Transmitter.Office.Location.CountryISOCode;
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.IdTrasmittente.IdCodice = invoice.Transmitter.FiscalCode;
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ProgressivoInvio = invoice.SendingProgressiveNumber;
            // For 1.2 versions this gives FPA12 or FPR12 according to isB2B, set by the entry
            // point.
            fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.FormatoTrasmissione = GetFormatoTrasmissione();

            //Nel caso di soggetto privato come destinatario mettiamo sul campo CodiceDestinatario del file xml
            //il codice predefinito dell'EDI, inoltre nel caso di non dichiarazione della ricezione
            //elettronica del documento sarà necessario specificare la PEC altrimenti inserire il codice sdi.
            if (xmlFormatType == XmlFormatType.EFattura)
            {
                // EFattura uses a fixed recipient code per EFattura version; any other version
                // value leaves CodiceDestinatario unset.
                if (xmlEFatturaVersion == XmlEFatturaVersion.TS0100)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = EFatturaIPACode10;
                }
                else if (xmlEFatturaVersion == XmlEFatturaVersion.TS0110)
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = EFatturaIPACode11;
                }
            }
            else
            {
                // Relies on the enum's numeric order placing SDI11 below SDI12. SDI11 copies the
                // recipient code as it is and has no PECDestinatario.
                if (xmlSdIVersion < XmlSdIVersion.SDI12)//inferiore a sdi 12 ecc 
                {
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = invoice.Recipient.Code;
                }
                else
                {
                    // Se il destinatario non ha specificato, o ha inserito il valore 000000 il codice
                    // dovrà essere sdi e ci andrà la PEC.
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
            // ContattiTrasmittente is created only when a phone or an email is present.
            if (!string.IsNullOrEmpty(invoice.Transmitter.PhoneNumber) || !string.IsNullOrEmpty(invoice.Transmitter.Email))
            {
                fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ContattiTrasmittente = new ContattiTrasmittenteType();
                if (!string.IsNullOrEmpty(invoice.Transmitter.PhoneNumber))
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ContattiTrasmittente.Telefono = invoice.Transmitter.PhoneNumber;
                if (!string.IsNullOrEmpty(invoice.Transmitter.Email))
                    fatturaElettronicaType.FatturaElettronicaHeader.DatiTrasmissione.ContattiTrasmittente.Email = invoice.Transmitter.Email;
            }
        }

        private FormatoTrasmissioneType GetFormatoTrasmissione()
        {
            // Also used for the root versione attribute. The initial SDI11 is returned for any
            // enum value not listed in the switch.
            FormatoTrasmissioneType formatoTrasmissione = FormatoTrasmissioneType.SDI11;

            switch (xmlSdIVersion)
            {
                case XmlSdIVersion.SDI11:
                    formatoTrasmissione = FormatoTrasmissioneType.SDI11;
                    break;
                case XmlSdIVersion.SDI12:
                case XmlSdIVersion.SDI121:
                    if (isB2B)
                        formatoTrasmissione = FormatoTrasmissioneType.FPR12;
                    else
                        formatoTrasmissione = FormatoTrasmissioneType.FPA12;
                    break;
            }
            return formatoTrasmissione;
        }

        private void FillBody(FatturaElettronicaType fatturaElettronicaType, Invoice invoice)
        {
            // One body per file: the array always has a single element, which every Add* helper
            // below fills.
            fatturaElettronicaType.FatturaElettronicaBody = new FatturaElettronicaBodyType[]
            {
                new FatturaElettronicaBodyType(){}
            };
            FatturaElettronicaBodyType fatturaElettronicaBody = fatturaElettronicaType.FatturaElettronicaBody[0];
            fatturaElettronicaBody.DatiGenerali = new DatiGeneraliType();
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento = new DatiGeneraliDocumentoType();
            fatturaElettronicaBody.DatiBeniServizi = new DatiBeniServiziType();
            TipoDocumentoType tipoDocumento;
            // The document type must decode in the PA area; with ForceEncodingsVer1_2 the newer
            // types come back as TD01.
            if (TryDecodeDocumentType(FatturaPASerializer.AreaPA, invoice.DocumentType.Code, out tipoDocumento))
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.TipoDocumento = tipoDocumento;
            else
                throw new Exception("FillBody: non è stato possibile decodificare la Tipologia documento - Codice " + invoice.DocumentType.Code);
            if (!string.IsNullOrEmpty(invoice.Currency.Acronym))
            {
                // The euro sign becomes EUR; any other acronym is upper-cased as it is. With an
                // empty acronym Divisa stays unset.
                if (invoice.Currency.Acronym == "€")
                    fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Divisa = "EUR";
                else
                    fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Divisa = invoice.Currency.Acronym.ToUpper();
            }
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Data = invoice.DocumentDate;
            // Example: number "15" with serial "A" gives "15/A"; without a serial it stays "15".
            // Invalid XML characters are removed afterwards.
            string documentNumber = invoice.DocumentNumber;
            if (!string.IsNullOrEmpty(invoice.DocumentSerial))
            {
                documentNumber = documentNumber + "/" + invoice.DocumentSerial;
            }
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Numero = documentNumber.RemoveInvalidXmlChars();
            // The stamp duty block, marked BolloVirtuale SI, exists only when the stamp duty
            // amount is not zero.
            if (invoice.StampDuty != decimal.Zero)
            {
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiBollo = new DatiBolloType();
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiBollo.BolloVirtuale = BolloVirtualeType.SI;
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiBollo.ImportoBolloValue = invoice.StampDuty;
            }

            AddDatiCassaPrevidenziale(fatturaElettronicaBody, invoice);

            // A withholding block is written only when its amount is not zero. RT01 is chosen for
            // a natural-person sender, RT02 otherwise, and SetCausalePagamento then fills the
            // version-specific reason code.
            if (invoice.WithholdingTax.AmountValue != decimal.Zero)
            {
                DatiRitenutaType datiRitenuta = new DatiRitenutaType();
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiRitenuta = new DatiRitenutaType[] { datiRitenuta };
                if (invoice.Sender.IsNaturalPerson())
                    datiRitenuta.TipoRitenuta = TipoRitenutaType.RT01;
                else
                    datiRitenuta.TipoRitenuta = TipoRitenutaType.RT02;
                datiRitenuta.ImportoRitenutaValue = invoice.WithholdingTax.AmountValue;
                datiRitenuta.AliquotaRitenutaValue = invoice.WithholdingTax.PercentageValue;

                SetCausalePagamento(invoice, datiRitenuta);
            }
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.ImportoTotaleDocumentoValue = invoice.TotalAmount;
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.ImportoTotaleDocumentoSpecified = true;

            // Arrotondamento is written only when the invoice rounding is not zero.
            if (invoice.Rounding != 0)
            {
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.ArrotondamentoValue = invoice.Rounding;
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.ArrotondamentoSpecified = true;
            }

            // Causale is built in order: EFattura identity and recipient lines first, then the
            // document type description with the reason descriptions, then the EFattura sales-type
            // lines. AddEFatturaIdentity and AddEFatturaRecipientId need the list created just
            // above.
            if (xmlFormatType == XmlFormatType.EFattura)
            {
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale = new List<string>();
                AddEFatturaIdentity(fatturaElettronicaBody);
                AddEFatturaRecipientId(fatturaElettronicaBody, invoice);
            }

            if (!string.IsNullOrEmpty(invoice.DocumentType.Description))
            {
                // Outside EFattura, Causale is still null here. The reason descriptions are added
                // only together with a document type description; without one they are dropped.
                if (fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale == null)
                    fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale = new List<string>();
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(invoice.DocumentType.Description);
                foreach (string reasonDescription in invoice.ReasonDescriptions)
                {
                    fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(reasonDescription);
                }
            }

            if (xmlFormatType == XmlFormatType.EFattura)
            {
                //Valorizzo la causale con i dati relativi alla tipologia del documento, 
                //al suo carattere e al suo trattamento fiscale
                AddEFatturaSalesType(CodingTypes.SalesTypeDocument, fatturaElettronicaBody, invoice);
                AddEFatturaSalesType(CodingTypes.SalesTypeCharacteristic, fatturaElettronicaBody, invoice);
                AddEFatturaSalesType(CodingTypes.SalesTypeFiscalTreatment, fatturaElettronicaBody, invoice);
            }

            if (invoice.Transport != null)
            {
                // Each transport field is written only when set: zero weights and a MinValue start
                // date count as missing, and NumeroColli is written as text only when positive.
                fatturaElettronicaBody.DatiGenerali.DatiTrasporto = new DatiTrasportoType();

                if (invoice.Transport.Carrier != null)
                {
                    // When a carrier is present, its IdFiscaleIVA is written with country and VAT
                    // id even if those are empty; the other carrier fields are optional.
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore = new DatiAnagraficiVettoreType();
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.IdFiscaleIVA = new IdFiscaleType();
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica = new AnagraficaType();
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.IdFiscaleIVA.IdPaese = invoice.Transport.Carrier.Office.Location.CountryISOCode;
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.IdFiscaleIVA.IdCodice = invoice.Transport.Carrier.VatTaxId;
                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.FiscalCode))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.CodiceFiscale = invoice.Transport.Carrier.FiscalCode;
                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.CompanyName))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica.Denominazione = invoice.Transport.Carrier.CompanyName;
                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.Name))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica.Nome = invoice.Transport.Carrier.Name;
                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.Surname))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.Anagrafica.Cognome = invoice.Transport.Carrier.Surname;
                    if (!string.IsNullOrEmpty(invoice.Transport.Carrier.DrivingLicenseNumber))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DatiAnagraficiVettore.NumeroLicenzaGuida = invoice.Transport.Carrier.DrivingLicenseNumber;
                }
                if (!string.IsNullOrEmpty(invoice.Transport.Vehicle))
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.MezzoTrasporto = invoice.Transport.Vehicle;
                if (!string.IsNullOrEmpty(invoice.Transport.Reason))
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.CausaleTrasporto = invoice.Transport.Reason;
                if (invoice.Transport.ItemsNumber > 0)
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.NumeroColli = invoice.Transport.ItemsNumber.ToString();
                if (!string.IsNullOrEmpty(invoice.Transport.GoodsDescription))
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.Descrizione = invoice.Transport.GoodsDescription;
                if (!string.IsNullOrEmpty(invoice.Transport.UnitOfMeasurement))
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.UnitaMisuraPeso = invoice.Transport.UnitOfMeasurement;
                if (invoice.Transport.GrossWeights != 0)
                {
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.PesoLordoValue = invoice.Transport.GrossWeights;
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.PesoLordoSpecified = true;
                }
                if (invoice.Transport.NetWeights != 0)
                {
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.PesoNettoValue = invoice.Transport.NetWeights;
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.PesoNettoSpecified = true;
                }
                if (invoice.Transport.StartDate != null && invoice.Transport.StartDate != DateTime.MinValue)
                {
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DataInizioTrasportoSpecified = true;
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.DataInizioTrasporto = invoice.Transport.StartDate;
                }
                if (invoice.Transport.ReturnedAddress != null)
                {
                    // IndirizzoResa is created whenever a returned address object exists, even if
                    // all its fields are empty.
                    fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa = new IndirizzoType();
                    if (!string.IsNullOrEmpty(invoice.Transport.ReturnedAddress.Address))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa.Indirizzo = invoice.Transport.ReturnedAddress.Address;
                    if (!string.IsNullOrEmpty(invoice.Transport.ReturnedAddress.StreetNumber))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa.NumeroCivico = invoice.Transport.ReturnedAddress.StreetNumber;
                    if (!string.IsNullOrEmpty(invoice.Transport.ReturnedAddress.City))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa.Comune = invoice.Transport.ReturnedAddress.City;
                    if (!string.IsNullOrEmpty(invoice.Transport.ReturnedAddress.Nation))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa.Nazione = invoice.Transport.ReturnedAddress.Nation;
                    if (!string.IsNullOrEmpty(invoice.Transport.ReturnedAddress.Province))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa.Provincia = invoice.Transport.ReturnedAddress.Province;
                    if (!string.IsNullOrEmpty(invoice.Transport.ReturnedAddress.PostalCode))
                        fatturaElettronicaBody.DatiGenerali.DatiTrasporto.IndirizzoResa.CAP = invoice.Transport.ReturnedAddress.PostalCode;
                }
            }

            // Header discounts are written as their own entries here; NetAmount rows in
            // AddDettaglioLinea also receive the invoice-level discounts.
            AddScontiMaggiorazioniHeader(fatturaElettronicaBody, invoice);

            AddDatiOrdineAcquisto(fatturaElettronicaBody, invoice);
            AddDatiContratto(fatturaElettronicaBody, invoice);
            AddDatiConvenzione(fatturaElettronicaBody, invoice);
            AddDatiRicezione(fatturaElettronicaBody, invoice);
            AddDatiFattureCollegate(fatturaElettronicaBody, invoice);
            AddDatiDDT(fatturaElettronicaBody, invoice);
            AddDettaglioLinee(fatturaElettronicaBody, invoice); //Rows
            AddNote(fatturaElettronicaBody, invoice);
            AddAdditionalManagementDataHeaders(fatturaElettronicaBody, invoice);
            AddCharges(fatturaElettronicaBody, invoice);
            // Must follow AddCharges, because charge lines count in the per-rate totals, and must
            // precede AddDatiRiepilogo, which writes the rounding stored on each summary.
            if (invoice.ForceCalculationRoundingSummaries)
                SistemaArrotondamentiCastellettoIva(fatturaElettronicaBody, invoice);
            // Runs after the rows because a descriptive row with no summaries adds one to the
            // invoice, which then gets its own DatiRiepilogo entry.
            AddDatiRiepilogo(fatturaElettronicaBody, invoice);
            AddDatiPagamento(fatturaElettronicaBody, invoice);
            // Comes last so its auxiliary line follows every other line, and because it reads the
            // TipoDocumento decoded above.
            GARSAVOInformationDocumentAdd(fatturaElettronicaBody, invoice);
        }

        /// <summary>
        /// Valorizza la causale di pagamento delle ritenute in base alla versione dello sdi
        /// </summary>
        private void SetCausalePagamento(Invoice invoice, DatiRitenutaType datiRitenuta)
        {
            // Below SDI121 (so SDI11 and SDI12) the reason goes to CausalePagamento12, the member
            // the SDI12 overrides leave visible; SDI121 uses CausalePagamento. In both branches an
            // empty or unknown reason code stops the serialization.
            if (xmlSdIVersion < XmlSdIVersion.SDI121)
            {
                CausalePagamentoType12 causalePagamento12;
                if (Enum.TryParse<CausalePagamentoType12>(invoice.WithholdingTax.ReasonPayment, out causalePagamento12))
                {
                    datiRitenuta.CausalePagamento12 = causalePagamento12;
                }
                else
                    throw new Exception("FillBody: non è stato possibile decodificare il codice causale 770 della causale di pagamento ritenute. Codice causale 770 "
                        + (!string.IsNullOrEmpty(invoice.WithholdingTax.ReasonPayment) ? invoice.WithholdingTax.ReasonPayment : " non valorizzato"));
            }
            else
            {
                CausalePagamentoType causalePagamento;
                if (Enum.TryParse<CausalePagamentoType>(invoice.WithholdingTax.ReasonPayment, out causalePagamento))
                {
                    datiRitenuta.CausalePagamento = causalePagamento;
                }
                else
                    throw new Exception("FillBody: non è stato possibile decodificare il codice causale 770 della causale di pagamento ritenute. Codice causale 770 "
                        + (!string.IsNullOrEmpty(invoice.WithholdingTax.ReasonPayment) ? invoice.WithholdingTax.ReasonPayment : " non valorizzato"));
            }
        }

        private void AddScontiMaggiorazioniHeader(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            //Aggiunto ScontoMaggiorazione su testata documento
            if (invoice.DiscountIncreases.Count() > 0)
            {
                List<ScontoMaggiorazioneType> scontiList = new List<ScontoMaggiorazioneType>();
                ScontoMaggiorazioneType scontoMaggiorazione = null;
                foreach (DiscountIncrease discountIncrease in invoice.DiscountIncreases)
                {
                    scontoMaggiorazione = new ScontoMaggiorazioneType();
                    if (!string.IsNullOrEmpty(discountIncrease.Type))
                    {
                        // An explicit type maps "MG" to MG and any other non-empty text to SC, and
                        // the values keep their sign.
                        if (discountIncrease.Type == "MG")
                            scontoMaggiorazione.Tipo =
                                TipoScontoMaggiorazioneType.MG;
                        else
                            scontoMaggiorazione.Tipo =
                                TipoScontoMaggiorazioneType.SC;
                    }
                    if (discountIncrease.TaxRate != 0)
                    {
                        scontoMaggiorazione.PercentualeSpecified = true;
                        scontoMaggiorazione.PercentualeValue = discountIncrease.TaxRate;
                        //forzo il tipo anche se non valorizzato per calcolo allegato A/SCO/MAG
                        if (string.IsNullOrEmpty(discountIncrease.Type))
                        {
                            // With no explicit type the sign decides and the value is made
                            // positive. Example: TaxRate -5 gives Percentuale 5 with Tipo MG; 5
                            // gives Percentuale 5 with Tipo SC.
                            if (discountIncrease.TaxRate < 0)
                            {
                                scontoMaggiorazione.PercentualeValue = scontoMaggiorazione.PercentualeValue * -1;
                                scontoMaggiorazione.Tipo = TipoScontoMaggiorazioneType.MG;
                            }
                            else
                            {
                                scontoMaggiorazione.Tipo = TipoScontoMaggiorazioneType.SC;
                            }
                        }
                    }
                    // If both a percentage and an amount come without a type, this block runs
                    // second, so the amount's sign sets the final Tipo.
                    if (discountIncrease.Amount != 0)
                    {
                        scontoMaggiorazione.ImportoSpecified = true;
                        scontoMaggiorazione.ImportoValue = discountIncrease.Amount;
                        //forzo il tipo anche se non valorizzato per calcolo allegato A/SCO/MAG
                        if (string.IsNullOrEmpty(discountIncrease.Type))
                        {
                            if (discountIncrease.Amount < 0)
                            {
                                scontoMaggiorazione.ImportoValue = scontoMaggiorazione.ImportoValue * -1;
                                scontoMaggiorazione.Tipo = TipoScontoMaggiorazioneType.MG;
                            }
                            else
                            {
                                scontoMaggiorazione.Tipo = TipoScontoMaggiorazioneType.SC;
                            }
                        }
                    }
                    scontiList.Add(scontoMaggiorazione);
                }
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.ScontoMaggiorazione = scontiList.ToArray();
            }
        }

        private void AddDatiCassaPrevidenziale(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            //Focus se contiene dati nella collection InsuranceFunds
            if (invoice.InsuranceFunds.Count() > 0)
            {
                int fundIndex = 0;
                DatiCassaPrevidenzialeType datiCassaPrevidenziale = null;
                // The array is sized from Count() and filled by index in the foreach, so
                // InsuranceFunds is enumerated twice and must yield the same funds both times.
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiCassaPrevidenziale = new DatiCassaPrevidenzialeType[invoice.InsuranceFunds.Count()];
                foreach (InsuranceFund fund in invoice.InsuranceFunds)
                {
                    datiCassaPrevidenziale = new DatiCassaPrevidenzialeType();
                    TipoCassaType tipoCassa;
                    // Every fund must decode in the PA area; an unknown fund code stops the
                    // serialization.
                    if (TryDecodeInsuranceFund(FatturaPASerializer.AreaPA, fund.Code, out tipoCassa))
                        datiCassaPrevidenziale.TipoCassa = tipoCassa;
                    else
                        throw new Exception("AddDatiCassaPrevidenziale: non è stato possibile decodificare la Tipologia cassa - Codice " + fund.Code);

                    datiCassaPrevidenziale.AlCassaValue = fund.FundRate;
                    datiCassaPrevidenziale.ImportoContributoCassaValue = fund.ContributionAmount;
                    // ImponibileCassa is written only when the taxable amount is not zero; rate
                    // and contribution are always written.
                    if (fund.TaxableAmount != 0)
                    {
                        datiCassaPrevidenziale.ImponibileCassaValue = fund.TaxableAmount;
                        datiCassaPrevidenziale.ImponibileCassaSpecified = true;
                    }
                    datiCassaPrevidenziale.AliquotaIVAValue = fund.VATRate;
                    if (fund.Withholding)
                    {
                        datiCassaPrevidenziale.Ritenuta = RitenutaType.SI;
                        datiCassaPrevidenziale.RitenutaSpecified = true;
                    }

                    // A zero-rate fund requires a nature; unlike rows and summaries, a failed
                    // decode here throws.
                    if (fund.VATRate == 0)
                    {
                        NaturaType natura;
                        if (TryDecodeVATNature(FatturaPASerializer.AreaPA, fund.VATCode, out natura))
                        {
                            datiCassaPrevidenziale.Natura = natura;
                            datiCassaPrevidenziale.NaturaSpecified = true;
                        }
                        else
                            throw new Exception("AddDatiCassaPrevidenziale: non è stato possibile decodificare la Natura - Codice " + fund.VATCode);
                    }

                    // EFattura also requires a B2B nature match for a zero-rate fund and puts its
                    // description, built with a limit of 20, into RiferimentoAmministrazione.
                    if (xmlFormatType == XmlFormatType.EFattura && fund.VATRate == 0)
                    {
                        //Valorizzo natura con la sua descrizione se prevista
                        //AreaB2B
                        CodingMatch vatNature = codingMatches.Find(FatturaPASerializer.AreaB2B, CodingTypes.VATNature, fund.VATCode).FirstOrDefault();
                        if (vatNature != null)
                            datiCassaPrevidenziale.RiferimentoAmministrazione = vatNature.CalculateEFatturaDescription(20);
                        else
                            throw new Exception("AddDatiCassaPrevidenziale: corrispondenza non trovata per settore B2B - tipologia Natura - codice " + fund.VATCode);

                    }
                    fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.DatiCassaPrevidenziale[fundIndex] = datiCassaPrevidenziale;
                    fundIndex++;
                }
            }
        }

        private void AddEFatturaIdentity(FatturaElettronicaBodyType fatturaElettronicaBody)
        {
            // Causale must already exist; any EFattura version other than TS0100 and TS0110 adds
            // no identity line.
            if (xmlEFatturaVersion == XmlEFatturaVersion.TS0100)
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(EFatturaIdentity0100);
            else if (xmlEFatturaVersion == XmlEFatturaVersion.TS0110)
                fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(EFatturaIdentity0101);
        }

        private void AddEFatturaRecipientId(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Example: recipient code "X" adds the Causale line "Recipient #X#".
            fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(EFatturaRecipientLabel + invoice.Recipient.Code + "#");
        }

        private void AddEFatturaSalesType(CodingTypes codingType, FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Adds one Causale line per B2B match of the given type for the document type code,
            // skipping matches with an empty destination code.
            IEnumerable<CodingMatch> codingMatchs = codingMatches.Find(FatturaPASerializer.AreaB2B, codingType, invoice.DocumentType.Code);
            if (codingMatchs.Count() > 0)
            {
                foreach (CodingMatch codingMatch in codingMatchs)
                {
                    if (!string.IsNullOrEmpty(codingMatch.DestinationCode))
                        fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.Causale.Add(codingMatch.CalculateEFatturaDescription());
                }
            }
        }

        private void AddEFatturaComplimentaryGoods(DettaglioLineeType dettaglioLinee, CodingMatch codingMatch)
        {
            // Complimentary goods description, split into one or more "Omaggio" entries.
            AddAltriDatiGestionali(dettaglioLinee, codingMatch.CalculateEFatturaDescription(), "Omaggio");
        }

        private void AddAdditionalManagementDataHeaders(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Each header-level management data becomes its own descriptive line.
            foreach (var additionalManagementData in invoice.AdditionalManagementDataHeaders)
            {
                AddAdditionalManagementDataHeader(fatturaElettronicaBody, additionalManagementData, invoice);
            }
        }

        private void AddAdditionalManagementDataHeader(FatturaElettronicaBodyType fatturaElettronicaBody,
            AdditionalManagementData additionalManagementDataHeader, Invoice invoice)
        {
            // The number continues after the highest row number reached so far; the text goes
            // through AddDettaglioLinea like any descriptive row.
            lineNumber++;
            RowDetail rowDetail = new RowDetail()
            {
                RowType = RowDetailTypes.Descriptive,
                RowNumber = (int)lineNumber,
                Description = additionalManagementDataHeader.ReferenceText
            };
            AddDettaglioLinea(fatturaElettronicaBody, invoice, rowDetail);
        }

        private void AddCharges(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            foreach (var summary in invoice.Summaries)
            {
                // Zero amounts are skipped, and documented charges are skipped because rows with
                // RowAmountType.DocumentedCharges already describe them.
                foreach (var charge in summary.Charges.Where(c => c.Amount != 0 && c.ChargeType != ChargeType.DocumentedCharges))
                {
                    AddCharge(fatturaElettronicaBody, invoice, charge);
                }
            }
        }

        private void AddCharge(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, Charge charge)
        {
            // Each charge becomes one AC line numbered after the current lineNumber, with unit
            // price and total both equal to the charge amount.
            DettaglioLineeType dettaglioLinee = new DettaglioLineeType();
            lineNumber++;
            dettaglioLinee.NumeroLinea = System.Convert.ToString(lineNumber);
            dettaglioLinee.TipoCessionePrestazione = TipoCessionePrestazioneType.AC;
            dettaglioLinee.TipoCessionePrestazioneSpecified = true;

            //Aggiungo la totalizzazione nella descrizione qualora ci siano due righe di spesa uguali
            dettaglioLinee.Descrizione = AddTotalChargeDescription(invoice, charge, charge.Description);

            if (invoice.Currency.PriceDecimalsNumber > 0)
                dettaglioLinee.PriceDecimalNumber = invoice.Currency.PriceDecimalsNumber;

            dettaglioLinee.PrezzoUnitarioValue = charge.Amount;
            dettaglioLinee.PrezzoTotaleValue = charge.Amount;
            dettaglioLinee.AliquotaIVAValue = charge.TaxRate;
            NaturaType natura;
            // Natura is optional here: a failed decode just leaves it out, even for a zero rate.
            if (TryDecodeVATNature(FatturaPASerializer.AreaPA, charge.TaxCode, out natura))
            {
                dettaglioLinee.Natura = natura;
                dettaglioLinee.NaturaSpecified = true;
            }

            // Adds the GARSAVO entries only when the invoice uses that format, with the charge code
            // looked up in the GARSAVO area.
            GARSAVORigheSpeseAccessorie(invoice, dettaglioLinee, charge.TaxCode, charge.TaxRate, charge.Code);

            // In EFattura a zero-rate charge needs a B2B nature match, and every charge needs a
            // B2B AdditionalCharges match for its TipoSpesa entries; either missing match throws.
            if (xmlFormatType == XmlFormatType.EFattura)
            {
                CodingMatch codingMatch = null;
            
                if (charge.TaxRate == 0)
                {
                    //Valorizzo natura con la sua descrizione se prevista
                    //AreaB2B
                    codingMatch = codingMatches.Find(FatturaPASerializer.AreaB2B, CodingTypes.VATNature, charge.TaxCode).FirstOrDefault();
                    if (codingMatch != null)
                        dettaglioLinee.RiferimentoAmministrazione = codingMatch.CalculateEFatturaDescription(20);
                    else
                        throw new Exception("AddCharge: corrispondenza non trovata per settore B2B - tipologia Natura - codice " + charge.TaxCode);
                }
                codingMatch = codingMatches.Find(FatturaPASerializer.AreaB2B, CodingTypes.AdditionalCharges, charge.Code).FirstOrDefault();
                if (codingMatch != null)
                    AddAltriDatiGestionali(dettaglioLinee, codingMatch.CalculateEFatturaDescription(), "TipoSpesa");
                else
                    throw new Exception("AddCharge: corrispondenza non trovata per settore B2B - tipologia Spese Accessorie - codice " + charge.Code);
            }
            fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee.Add(dettaglioLinee);
        }

        /// <summary>
        /// Aggiunge la totalizzazione del castelletto iva nella descrizione delle spese accessorie
        /// </summary>
        /// <param name="invoice"></param>
        /// <param name="charge"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        private string AddTotalChargeDescription(Invoice invoice, Charge charge, string description)
        {
            // Example: two charges with code "T" of 3.50 and 2.00 give description + " (totale
            // 5.50)". ToString("0.00") uses the current culture, so the separator can be a comma.
            // The sum includes charges that AddCharges skips.
            List<Charge> charges = new List<Charge>();
            foreach (var summary in invoice.Summaries)
            {
                charges.AddRange(summary.Charges);
            }

            if (charges.Where(c => c.Code == charge.Code).Count() > 1)
            {
                var castelletto = charges
                                .Where(c => c.Code == charge.Code)
                                .GroupBy(gb => gb.Code)
                                .Select(gbc => new
                                {
                                    Code = gbc.Key,
                                    TotalAmount = gbc.Sum(ta => ta.Amount)
                                }).FirstOrDefault();

                if (castelletto != null)
                    description = description + " (totale " + castelletto.TotalAmount.ToString("0.00") + ")";
            }
            return description;
        }

        private void AddDatiPagamento(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            if (invoice.Payment != null)
            {
                // One payment block when invoice.Payment exists; none otherwise.
                fatturaElettronicaBody.DatiPagamento = new DatiPagamentoType[1];
                DatiPagamentoType datiPagamento = new DatiPagamentoType();
                // Any condition other than instalments or full payment leaves CondizioniPagamento
                // at the enum default.
                if (invoice.Payment.PaymentCondition == PaymentConditions.PayByInstalments)
                    datiPagamento.CondizioniPagamento = CondizioniPagamentoType.TP01;
                else if (invoice.Payment.PaymentCondition == PaymentConditions.PaymentInFull)
                    datiPagamento.CondizioniPagamento = CondizioniPagamentoType.TP02;
                int detailsIndex = 0;
                DettaglioPagamentoType dettaglioPagamento = null;
                // Sized from Count() and filled by index, so PaymentDetails is enumerated twice
                // and must yield the same details both times.
                datiPagamento.DettaglioPagamento = new DettaglioPagamentoType[invoice.Payment.PaymentDetails.Count()];
                foreach (PaymentDetail paymentDetail in invoice.Payment.PaymentDetails)
                {
                    dettaglioPagamento = new DettaglioPagamentoType();
                    dettaglioPagamento.Beneficiario = paymentDetail.Payee;
                    ModalitaPagamentoType modalitaPagamenti;
                    // Each detail's type code must decode in the PA area, or the serialization
                    // stops.
                    if (TryDecodePaymentMethod(FatturaPASerializer.AreaPA, paymentDetail.TypeCode, out modalitaPagamenti))
                        dettaglioPagamento.ModalitaPagamento = modalitaPagamenti;
                    else
                        throw new Exception("AddDatiPagamento: corrispondenza non trovata per settore PA - tipologia Modalità pagamento - codice " + paymentDetail.TypeCode);
                    // The due date is always marked specified, even when it holds
                    // DateTime.MinValue.
                    dettaglioPagamento.DataScadenzaPagamento = paymentDetail.ExpirationDate;
                    dettaglioPagamento.DataScadenzaPagamentoSpecified = true;
                    dettaglioPagamento.ImportoPagamentoValue = paymentDetail.Amount;
                    if (!string.IsNullOrEmpty(paymentDetail.FinancialInstitution))
                        dettaglioPagamento.IstitutoFinanziario = paymentDetail.FinancialInstitution;
                    if (!string.IsNullOrEmpty(paymentDetail.IBAN))
                        dettaglioPagamento.IBAN = paymentDetail.IBAN;
                    if (!string.IsNullOrEmpty(paymentDetail.ABI))
                        dettaglioPagamento.ABI = paymentDetail.ABI;
                    if (!string.IsNullOrEmpty(paymentDetail.CAB))
                        dettaglioPagamento.CAB = paymentDetail.CAB;
                    if (!string.IsNullOrEmpty(paymentDetail.BIC))
                        dettaglioPagamento.BIC = paymentDetail.BIC;
                    // EFattura also needs a B2B payment-method match, whose description becomes
                    // CodicePagamento.
                    if (xmlFormatType == XmlFormatType.EFattura)
                    {
                        CodingMatch paymentMethod = codingMatches.Find(AreaB2B, CodingTypes.PaymentMethod, paymentDetail.TypeCode).FirstOrDefault();
                        if (paymentMethod != null)
                            dettaglioPagamento.CodicePagamento = paymentMethod.CalculateEFatturaDescription();
                        else
                            throw new Exception("AddDatiPagamento: corrispondenza non trovata per settore B2B - tipologia Modalità pagamento - codice " + paymentDetail.TypeCode);
                    }
                    datiPagamento.DettaglioPagamento[detailsIndex] = dettaglioPagamento;
                    detailsIndex++;
                }
                fatturaElettronicaBody.DatiPagamento[0] = datiPagamento;
            }
        }

        private void SistemaArrotondamentiCastellettoIva(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // For each rate, compares the summed taxable amounts with the summed line totals and
            // stores the difference on the last summary of that rate. Example: rate 22 summaries
            // of 50.01 and 100.00 against line totals of 150.00 give RoundingTaxableAmount 0.01 on
            // the 100.00 summary, which sorts last; equal sums store 0. -1 marks that no rate has
            // been seen yet.
            decimal actualTaxRate = -1;
            decimal actualAmount = 0;
            decimal rowAmount = 0;
            Summary lastSummary = null;
            // Sorting by rate groups equal rates together; the secondary sort decides which
            // summary is last in a group and so receives the difference.
            foreach (Summary summary
                in invoice.Summaries.OrderBy(p => p.TaxRate).ThenBy(x => x.TaxableAmount))
            {
                //Se è la prima riga non ho bisogno di rompere perche non riproprio
                //alcuna totalizzazione
                if (actualTaxRate == -1)
                {
                    // The first summary only opens its group; there is no earlier group to close.
                    actualTaxRate = summary.TaxRate;
                }
                // Al cambio di aliquota vado a vedere se ci sono stati arrotondamenti, e aggiorno il castelletto iva corrispondente
                if (actualTaxRate != summary.TaxRate)
                {
                    // A new rate closes the previous group against the total of the lines carrying
                    // that rate.
                    rowAmount = CalcolaPrezzoTotalePerIva(fatturaElettronicaBody, actualTaxRate);
                    if (actualAmount != rowAmount)
                        lastSummary.RoundingTaxableAmount = actualAmount - rowAmount;
                    else
                        lastSummary.RoundingTaxableAmount = 0;
                    actualTaxRate = summary.TaxRate;
                    actualAmount = 0;
                }
                lastSummary = summary;
                // lastSummary always points at the latest summary of the open group, which is
                // where a difference lands.
                actualAmount += summary.TaxableAmount;
            }
            // Ultima iterazione fuori dal ciclo
            if (actualTaxRate != -1)
            {
                // Closes the final group, which the loop never closes; skipped when there were no
                // summaries.
                rowAmount = CalcolaPrezzoTotalePerIva(fatturaElettronicaBody, actualTaxRate);
                if (actualAmount != rowAmount)
                    lastSummary.RoundingTaxableAmount = actualAmount - rowAmount;
                else
                    lastSummary.RoundingTaxableAmount = 0;
            }
        }

        /// <summary>
        /// Calcola il totale dei prezzi delle righe con l'aliquota indicata
        /// </summary>
        /// <param name="fatturaElettronicaBody"></param>
        /// <param name="TaxRate"></param>
        private decimal CalcolaPrezzoTotalePerIva(FatturaElettronicaBodyType fatturaElettronicaBody, decimal TaxRate)
        {
            decimal rowAmount;
            rowAmount = 0;

            // Every line with this rate counts, including descriptive lines with a zero total and
            // the charge lines added by AddCharges.
            foreach (DettaglioLineeType dettaglioLinee in fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee.Where(p => p.AliquotaIVAValue == TaxRate))
            {
                rowAmount = rowAmount + dettaglioLinee.PrezzoTotaleValue;
            }
            return rowAmount;
        }

        private void AddDatiRiepilogo(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // One DatiRiepilogo entry per invoice summary, in the invoice's order, including any
            // summary AddDettaglioLinea added.
            fatturaElettronicaBody.DatiBeniServizi.DatiRiepilogo = new List<DatiRiepilogoType>();
            foreach (var summary in invoice.Summaries)
            {
                AddRowDatiRiepilogo(fatturaElettronicaBody, invoice, summary);
            }
        }

        private void AddRowDatiRiepilogo(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, Summary summary)
        {
            decimal totalCharges;
            totalCharges = 0;

            DatiRiepilogoType datiRiepilogo = new DatiRiepilogoType
            {
                AliquotaIVAValue = summary.TaxRate,
                ImponibileImportoValue = summary.TaxableAmount,
                ImpostaValue = summary.TaxAmount
            };

            // The rounding is written only when SistemaArrotondamentiCastellettoIva or the caller
            // left a non-zero value.
            if (summary.RoundingTaxableAmount != 0)
            {
                datiRiepilogo.ArrotondamentoValue = summary.RoundingTaxableAmount;
                datiRiepilogo.ArrotondamentoSpecified = true;
            }

            totalCharges = summary.CalculateTotalCharges();

            // SpeseAccessorie is written only when the summary's charges total is not zero.
            if (totalCharges != 0)
            {
                datiRiepilogo.SpeseAccessorieValue = totalCharges;
                datiRiepilogo.SpeseAccessorieSpecified = true;
            }

            // Esigibilita is written for positive rates, and for zero rates only when
            // ChargeabilityTaxZero is set; any other chargeability value leaves it out.
            if (summary.TaxRate > 0 || invoice.AccountingReason.ChargeabilityTaxZero)
            {
                if (invoice.AccountingReason.ChargeabilityTax == ChargeabilityTaxTypes.Deferred)
                {
                    datiRiepilogo.EsigibilitaIVA = EsigibilitaIVAType.D;
                    datiRiepilogo.EsigibilitaIVASpecified = true;
                }
                else if (invoice.AccountingReason.ChargeabilityTax == ChargeabilityTaxTypes.Immediate)
                {
                    datiRiepilogo.EsigibilitaIVA = EsigibilitaIVAType.I;
                    datiRiepilogo.EsigibilitaIVASpecified = true;
                }
                else if (invoice.AccountingReason.ChargeabilityTax == ChargeabilityTaxTypes.SplitPayment)
                {
                    datiRiepilogo.EsigibilitaIVA = EsigibilitaIVAType.S;
                    datiRiepilogo.EsigibilitaIVASpecified = true;
                }
            }
            NaturaType natura = new NaturaType();
            // For a zero rate a failed nature decode silently skips Natura and every
            // RiferimentoNormativo step inside this block.
            if (summary.TaxRate == 0)
                if (TryDecodeVATNature(FatturaPASerializer.AreaPA, summary.TaxCode, out natura))
                {
                    datiRiepilogo.Natura = natura;
                    datiRiepilogo.NaturaSpecified = true;

                    // RiferimentoNormativo is set in steps that overwrite each other: the tax
                    // description, then the B2B description in EFattura when a match exists, then
                    // the GARSAVO reference in that format.
                    datiRiepilogo.RiferimentoNormativo = summary.TaxDescription;

                    if (xmlFormatType == XmlFormatType.EFattura)
                    {
                        CodingMatch codingMatch = codingMatches.Find(AreaB2B, CodingTypes.VATNature, summary.TaxCode).FirstOrDefault();
                        if (codingMatch != null)
                            datiRiepilogo.RiferimentoNormativo = codingMatch.CalculateEFatturaDescription(true, 100);
                    }

                    if (invoice.AssoSofwareFormat)
                    {
                        // GARSAVOCalculateRiferimentoNormativo throws when the GARSAVO match is missing; a
                        // null result, from an incomplete match, falls back to the tax
                        // description.
                        datiRiepilogo.RiferimentoNormativo = GARSAVOCalculateRiferimentoNormativo(invoice, summary.TaxCode, 100);
                        if (datiRiepilogo.RiferimentoNormativo == null)
                        {
                            //forzo riferimento normativo
                            datiRiepilogo.RiferimentoNormativo = summary.TaxDescription;
                        }
                    }
                }
            // A custom description replaces every value chosen above, for every rate.
            if (!String.IsNullOrEmpty(summary.TaxDescriptionPersonalizzata))
            {
                datiRiepilogo.RiferimentoNormativo = summary.TaxDescriptionPersonalizzata;
            }
            fatturaElettronicaBody.DatiBeniServizi.DatiRiepilogo.Add(datiRiepilogo);
        }

        private void AddDatiDDT(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            int deliveryNoteIndex = 0;
            // With no delivery notes the array is empty.
            fatturaElettronicaBody.DatiGenerali.DatiDDT = new DatiDDTType[invoice.DeliveryNoteReferences.Count()];

            foreach (DeliveryNoteReference deliveryNoteReferences in invoice.DeliveryNoteReferences)
            {
                fatturaElettronicaBody.DatiGenerali.DatiDDT[deliveryNoteIndex] = new DatiDDTType
                {
                    NumeroDDT = deliveryNoteReferences.CalculateNumber(),
                    DataDDT = deliveryNoteReferences.Date,
                    RiferimentoNumeroLinea = deliveryNoteReferences.RowNumbers.ToArray()
                };
                deliveryNoteIndex++;
            }

        }

        private void AddDatiOrdineAcquisto(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Purchase orders, contracts, agreements, receipts and linked invoices all go through
            // CreateDatiDocumentiCorrelati, which returns an empty array for an empty sequence.
            fatturaElettronicaBody.DatiGenerali.DatiOrdineAcquisto = CreateDatiDocumentiCorrelati(invoice.OrderPurchaseReferences);
        }

        private void AddDatiFattureCollegate(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoce)
        {
            fatturaElettronicaBody.DatiGenerali.DatiFattureCollegate = CreateDatiDocumentiCorrelati(invoce.LinkedInvoiceReferences);
        }

        private void AddDatiConvenzione(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiConvenzione = CreateDatiDocumentiCorrelati(invoice.AgreementReferences);
        }

        private void AddDatiRicezione(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiRicezione = CreateDatiDocumentiCorrelati(invoice.ReceivingReferences);
        }

        private void AddDatiContratto(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            fatturaElettronicaBody.DatiGenerali.DatiContratto = CreateDatiDocumentiCorrelati(invoice.ContractReferences);
        }
        /// <summary>
        /// Valorizzazione dei tag dell'xml dei dati relativi a ordini di acquisto, contratti, convenzioni contrattuali e  documenti ricevuti
        /// </summary>
        /// <param name="relatedDocumentReferences"></param>
        /// <returns></returns>
        private DatiDocumentiCorrelatiType[] CreateDatiDocumentiCorrelati(IEnumerable<RelatedDocumentReference> relatedDocumentReferences)
        {
            int index = 0;
            DatiDocumentiCorrelatiType datiDocumentiCorrelati = null;
            // Sized from Count() and filled by index, so the sequence is enumerated twice and must
            // yield the same references both times.
            DatiDocumentiCorrelatiType[] datiDocumentiCorrelatis = new DatiDocumentiCorrelatiType[relatedDocumentReferences.Count()];

            foreach (RelatedDocumentReference relatedDocumentReferenza in relatedDocumentReferences)
            {
                datiDocumentiCorrelati = new DatiDocumentiCorrelatiType();
                datiDocumentiCorrelati.IdDocumento = relatedDocumentReferenza.CalculateDocumentId();
                datiDocumentiCorrelati.NumItem = relatedDocumentReferenza.RowNumber;
                // Empty CIG and CUP become null, so XmlSerializer leaves those elements out.
                datiDocumentiCorrelati.CodiceCIG = !string.IsNullOrEmpty(relatedDocumentReferenza.CIG) ? relatedDocumentReferenza.CIG : null;
                datiDocumentiCorrelati.CodiceCUP = !string.IsNullOrEmpty(relatedDocumentReferenza.CUP) ? relatedDocumentReferenza.CUP : null;
                datiDocumentiCorrelati.RiferimentoNumeroLinea = relatedDocumentReferenza.InvoiceRowNumbers.ToArray();

                // DateTime.MinValue stands for no date, so Data is marked specified only for a
                // real date.
                if (relatedDocumentReferenza.Date != DateTime.MinValue)
                {
                    datiDocumentiCorrelati.Data = relatedDocumentReferenza.Date;
                    datiDocumentiCorrelati.DataSpecified = true;
                }
                if (!string.IsNullOrEmpty(relatedDocumentReferenza.ConventionOrderCode))
                {
                    datiDocumentiCorrelati.CodiceCommessaConvenzione = relatedDocumentReferenza.ConventionOrderCode;
                }
                datiDocumentiCorrelatis[index] = datiDocumentiCorrelati;
                index++;
            }
            return datiDocumentiCorrelatis;
        }

        private void AddNote(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            if (!string.IsNullOrEmpty(invoice.Note))
            {
                // A non-empty note becomes one descriptive line numbered after the highest line so
                // far.
                lineNumber++;
                RowDetail rowDetail = new RowDetail()
                {
                    RowType = RowDetailTypes.Descriptive,
                    RowNumber = (int)lineNumber,
                    Description = invoice.Note
                };
                AddDettaglioLinea(fatturaElettronicaBody, invoice, rowDetail);
            }
        }

        private void AddDettaglioLinee(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Resets the shared counter for this invoice; AddDettaglioLinea raises it as rows are
            // added.
            lineNumber = 0;
            fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee = new List<DettaglioLineeType>();
            foreach (RowDetail rowDetail in invoice.RowDetails)
            {
                AddDettaglioLinea(fatturaElettronicaBody, invoice, rowDetail);
            }
        }

        private DettaglioLineeType AddDettaglioLinea(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, RowDetail rowDetail)
        {
            // Builds one DettaglioLinee from a row and appends it to the body. Descriptive and
            // comment rows get zero prices and borrow a rate; other rows pass through a type
            // choice, quantities, prices, discounts, nature and the B2B and GARSAVO extras. The line
            // is also returned so GARSAVOInformationDocumentAdd can keep editing it.
            DettaglioLineeType dettaglioLinee = new DettaglioLineeType();
            dettaglioLinee.NumeroLinea = System.Convert.ToString(rowDetail.RowNumber);

            // Keeps lineNumber at the highest RowNumber seen, so lines numbered afterwards
            // continue after it even when rows arrive out of order.
            if (lineNumber < rowDetail.RowNumber)
                lineNumber = rowDetail.RowNumber;

            if (rowDetail.RowType == RowDetailTypes.Descriptive || rowDetail.RowType == RowDetailTypes.Comment)
            {
                AddDescrizione(dettaglioLinee, rowDetail);
                dettaglioLinee.PrezzoUnitarioValue = 0;
                dettaglioLinee.PrezzoTotaleValue = 0;

                if (invoice.Currency.PriceDecimalsNumber > 0)
                    dettaglioLinee.PriceDecimalNumber = invoice.Currency.PriceDecimalsNumber;

                // Descriptive rows carry no amount but still need a rate; they take the first
                // summary's rate and, for a zero rate, its nature.
                Summary summary = invoice.Summaries.FirstOrDefault();
                if (summary != null)
                {
                    dettaglioLinee.AliquotaIVAValue = summary.TaxRate;
                    NaturaType natura;
                    if ((summary.TaxRate == 0) && TryDecodeVATNature(FatturaPASerializer.AreaPA, summary.TaxCode, out natura))
                    {
                        dettaglioLinee.Natura = natura;
                        dettaglioLinee.NaturaSpecified = true;
                    }
                }
                else
                {
                    // With no summaries the line gets rate 0 and N1, and a zero-rate summary is
                    // added to the invoice with the internal code whose PA nature match points to
                    // N1, so later descriptive rows find it and DatiRiepilogo gets a line. Without
                    // such a mapping it throws.
                    dettaglioLinee.AliquotaIVAValue = 0;
                    dettaglioLinee.Natura = NaturaType.N1;
                    dettaglioLinee.NaturaSpecified = true;
                    CodingMatch codingMatch = codingMatches.FindByDestinationCode(FatturaPASerializer.AreaPA, CodingTypes.VATNature, NaturaType.N1.ToString()).FirstOrDefault();
                    if (codingMatch != null)
                    {
                        invoice.AddSummary(new Summary() { TaxRate = 0, TaxCode = codingMatch.Code });
                    }
                    else
                        throw new Exception("AddDettaglioLinea: corrispondenza non trovata per settore PA - tipologia Natura - codice destinazione " + NaturaType.N1.ToString());
                }

                // In GARSAVO format this adds the ASWTRiga descriptive entry;
                // GARSAVOInformationDocumentAdd removes it again for its own line.
                GARSAVORigheTRiga(invoice, dettaglioLinee, ASWTRigaType.Descrittiva);
            }
            else
            {
                // The type checks form a chain: a 100% first discount wins over complimentary
                // goods, which win over documented charges.
                if (rowDetail.Discount1 == new Decimal(100))
                {
                    dettaglioLinee.TipoCessionePrestazione = TipoCessionePrestazioneType.AB;
                    dettaglioLinee.TipoCessionePrestazioneSpecified = true;
                    GARSAVORigheTRiga(invoice, dettaglioLinee, ASWTRigaType.ScontoMerce);
                }
                else
                    if (rowDetail.ComplimentaryGoods != null)
                {
                    dettaglioLinee.TipoCessionePrestazione = TipoCessionePrestazioneType.AB;
                    dettaglioLinee.TipoCessionePrestazioneSpecified = true;
                    if (rowDetail.ComplimentaryGoods.Type == ComplimentaryGoodsType.Free)
                    {
                        AddScontoMaggiorazione(dettaglioLinee, new Decimal(100), TipoScontoMaggiorazioneType.SC);
                        AddAltriDatiGestionali(dettaglioLinee, rowDetail.ComplimentaryGoods.Description, "Omaggio");
                        GARSAVORigheTRiga(invoice, dettaglioLinee, ASWTRigaType.ScontoMerce);
                    }
                }
                else
                    if (rowDetail.RowAmountType == RowAmountType.DocumentedCharges)
                {
                    dettaglioLinee.TipoCessionePrestazione = TipoCessionePrestazioneType.AC;
                    dettaglioLinee.TipoCessionePrestazioneSpecified = true;
                    GARSAVORigheSpeseAccessorie(invoice, dettaglioLinee, rowDetail.TaxCode, rowDetail.TaxRate, DocumentedChargeCode);
                    if (xmlFormatType == XmlFormatType.EFattura)
                    {
                        // Searches the codings list, not codingMatches; when no coding exists the
                        // TipoSpesa entries are simply left out, whereas AddCharge throws.
                        Coding codiceDocumentate = codings.Where(c => c.Area == AreaB2B)
                            .Where(c => c.CodingType == CodingTypes.AdditionalCharges)
                            .Where(c => c.Code == CodiceAltreSpeseAccessorie).FirstOrDefault();
                        if (codiceDocumentate != null)
                        {
                            AddAltriDatiGestionali(dettaglioLinee, codiceDocumentate.CalculateEFatturaDescription(), "TipoSpesa");
                        }
                    }
                }
                if (!string.IsNullOrEmpty(rowDetail.Description))
                {
                    AddDescrizione(dettaglioLinee, rowDetail);
                }

                // Quantity is written only when not zero, so a row without a quantity leaves the
                // element out.
                Decimal quantita = (Decimal)rowDetail.Quantity;
                if (quantita != 0)
                {
                    dettaglioLinee.QuantitaValue = quantita;
                    dettaglioLinee.QuantitaSpecified = true;
                }
                if (invoice.QuantityDecimalNumber > 0)
                    dettaglioLinee.QuantityDecimalNumber = invoice.QuantityDecimalNumber;
                // GARSAVO format maps the unit through the GARSAVO table and throws on a missing match;
                // otherwise the unit text is copied unchanged.
                if (!string.IsNullOrEmpty(rowDetail.UnitOfMeasurement))
                    if (invoice.AssoSofwareFormat)
                    {
                        string DestinationCode = null;
                        // GARSAVO
                        CodingMatch destinationCodeCodingMatch = codingMatches.Find(FatturaPASerializer.AreaGARSAVO, CodingTypes.UnitOfMeasurement, rowDetail.UnitOfMeasurement).FirstOrDefault();
                        if (destinationCodeCodingMatch != null)
                            DestinationCode = destinationCodeCodingMatch.DestinationCode;
                        else
                            throw new Exception("AddDettaglioLinea: corrispondenza non trovata per settore GARSAVO - tipologia Unità di misura - codice " + rowDetail.UnitOfMeasurement);

                        dettaglioLinee.UnitaMisura = DestinationCode;
                    }
                    else
                    {
                        dettaglioLinee.UnitaMisura = rowDetail.UnitOfMeasurement;
                    }
                // MinValue stands for no date, so each period bound is written only when set.
                if (rowDetail.StartDatePeriod != DateTime.MinValue)
                {
                    dettaglioLinee.DataInizioPeriodoSpecified = true;
                    dettaglioLinee.DataInizioPeriodo = rowDetail.StartDatePeriod;
                }
                if (rowDetail.EndDatePeriod != DateTime.MinValue)
                {
                    dettaglioLinee.DataFinePeriodoSpecified = true;
                    dettaglioLinee.DataFinePeriodo = rowDetail.EndDatePeriod;
                }
                dettaglioLinee.PrezzoUnitarioValue = (Decimal)rowDetail.Price;
                if (invoice.Currency.PriceDecimalsNumber > 0)
                    dettaglioLinee.PriceDecimalNumber = invoice.Currency.PriceDecimalsNumber;

                // Adds the GARSAVO gross price only when it differs from the net price and is not
                // zero.
                GARSAVORighePrLordo(invoice, dettaglioLinee, (Decimal)rowDetail.Price, (Decimal)rowDetail.PriceGross);

                // Row increases are written as MG and discounts as SC, each followed by an GARSAVO
                // row-discount entry.
                foreach (decimal increase in rowDetail.Increases())
                {
                    AddScontoMaggiorazione(dettaglioLinee, increase, TipoScontoMaggiorazioneType.MG);
                    GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoRiga, 0);
                }
                foreach (decimal discount in rowDetail.Discounts())
                {
                    AddScontoMaggiorazione(dettaglioLinee, discount, TipoScontoMaggiorazioneType.SC);
                    GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoRiga, 0);
                }
                // NetAmount rows also receive every invoice-level increase and discount as entries
                // of their own, plus the matching GARSAVO header-discount tags.
                if (rowDetail.RowAmountType == RowAmountType.NetAmount)
                {
                    foreach (Decimal increases in invoice.Increases())
                    {
                        AddScontoMaggiorazione(dettaglioLinee, increases, TipoScontoMaggiorazioneType.MG);
                    }
                    foreach (Decimal increases in invoice.Discounts())
                    {
                        AddScontoMaggiorazione(dettaglioLinee, increases, TipoScontoMaggiorazioneType.SC);
                    }
                    GARSAVORigheSconMagTestata(invoice, dettaglioLinee);
                }
                // The total is taken from the row as it is; it is not recomputed from price,
                // quantity and discounts.
                dettaglioLinee.PrezzoTotaleValue = rowDetail.TotalAmount;

                // OnlyTaxable and Full complimentary goods get an Omaggio entry and their own GARSAVO
                // tag; Free was handled above.
                if (rowDetail.ComplimentaryGoods != null)
                {
                    if (rowDetail.ComplimentaryGoods.Type == ComplimentaryGoodsType.OnlyTaxable)
                    {
                        AddAltriDatiGestionali(dettaglioLinee, rowDetail.ComplimentaryGoods.Description, "Omaggio");
                        GARSAVORigheTRiga(invoice, dettaglioLinee, ASWTRigaType.OmaggioImp);
                    }
                    if (rowDetail.ComplimentaryGoods.Type == ComplimentaryGoodsType.Full)
                    {
                        AddAltriDatiGestionali(dettaglioLinee, rowDetail.ComplimentaryGoods.Description, "Omaggio");
                        GARSAVORigheTRiga(invoice, dettaglioLinee, ASWTRigaType.OmaggioTotale);
                    }
                }

                if (rowDetail.RowAmountType == RowAmountType.Advance)
                {
                    GARSAVORigheTRiga(invoice, dettaglioLinee, ASWTRigaType.Anticipo);
                }

                dettaglioLinee.AliquotaIVAValue = rowDetail.TaxRate;
                if (rowDetail.WithholdingTax)
                {
                    dettaglioLinee.Ritenuta = RitenutaType.SI;
                    dettaglioLinee.RitenutaSpecified = true;
                    GARSAVORigheRitenuta(invoice, dettaglioLinee);
                }

                // For a zero rate a failed nature decode leaves Natura out; the GARSAVO nature entry
                // is still attempted and throws when the GARSAVO table lacks the code.
                if (rowDetail.TaxRate == 0)
                {
                    NaturaType natura;
                    if (TryDecodeVATNature(FatturaPASerializer.AreaPA, rowDetail.TaxCode, out natura))
                    {
                        dettaglioLinee.Natura = natura;
                        dettaglioLinee.NaturaSpecified = true;
                    }
                    GARSAVORigheCodIVA(invoice, dettaglioLinee, rowDetail.TaxCode);
                }

                // EFattura requires a B2B nature match for zero-rate rows, whose description,
                // built with a limit of 20, goes into RiferimentoAmministrazione; complimentary
                // goods with a code add their B2B description when a non-empty match exists.
                if (xmlFormatType == XmlFormatType.EFattura)
                {
                    if (rowDetail.TaxRate == 0)
                    {
                        //Valorizzo natura con la sua descrizione se prevista
                        //AreaB2B
                        CodingMatch codingMatch = codingMatches.Find(FatturaPASerializer.AreaB2B, CodingTypes.VATNature, rowDetail.TaxCode).FirstOrDefault();
                        if (codingMatch != null)
                            dettaglioLinee.RiferimentoAmministrazione = codingMatch.CalculateEFatturaDescription(20);
                        else
                            throw new Exception("AddDettaglioLinea: corrispondenza non trovata per settore B2B - tipologia Natura - codice " + rowDetail.TaxCode);
                    }

                    if (rowDetail.ComplimentaryGoods != null && !string.IsNullOrEmpty(rowDetail.ComplimentaryGoods.Code))
                    {
                        CodingMatch codingMatch = codingMatches.Find(AreaB2B, CodingTypes.ComplimentaryGoods, rowDetail.ComplimentaryGoods.Code).FirstOrDefault();
                        if (codingMatch != null
                            && !string.IsNullOrEmpty(codingMatch.DestinationCode))
                            AddEFatturaComplimentaryGoods(dettaglioLinee, codingMatch);
                    }
                }
                // Product codes, work orders, batches, serial numbers and plates apply only to
                // non-descriptive rows.
                AddProductCodes(invoice, dettaglioLinee, rowDetail);
                AddWorkOrders(invoice, dettaglioLinee, rowDetail);
                AddBatches(invoice, dettaglioLinee, rowDetail);
                AddSerialNumbers(invoice, dettaglioLinee, rowDetail);
                if (rowDetail.LicensePlate != null)
                {
                    AddLicensePlates(dettaglioLinee, rowDetail);
                }
            }

            // A non-empty row value overwrites any B2B nature description written above; anything
            // longer than 20 characters is cut to 20.
            if (!string.IsNullOrEmpty(rowDetail.ReferenceAdministration))
            {
                if (rowDetail.ReferenceAdministration.Length > 20)
                    dettaglioLinee.RiferimentoAmministrazione = rowDetail.ReferenceAdministration.Substring(0, 20);
                else
                    dettaglioLinee.RiferimentoAmministrazione = rowDetail.ReferenceAdministration;
            }

            // Row-level management data is added for every row type, descriptive ones included.
            AddAdditionalManagementData(dettaglioLinee, rowDetail);
            fatturaElettronicaBody.DatiBeniServizi.DettaglioLinee.Add(dettaglioLinee);
            return dettaglioLinee;
        }

        private void AddScontoMaggiorazione(DettaglioLineeType dettaglioLinee, Decimal increase, TipoScontoMaggiorazioneType tipoScontoMaggiorazioneType)
        {
            // Each call adds one percentage-only entry; amounts are never set here.
            if (dettaglioLinee.ScontoMaggiorazione == null)
                dettaglioLinee.ScontoMaggiorazione = new List<ScontoMaggiorazioneType>();
            dettaglioLinee.ScontoMaggiorazione.Add(CreateScontoMaggiorazioneType(increase, tipoScontoMaggiorazioneType));
        }

        private void AddProductCodes(Invoice invoice, DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            // Only goods-and-services rows get article codes; the list is created first so
            // GARSAVORigheTypeArt can append to it.
            if (rowDetail.RowType != RowDetailTypes.GoodsAndServices)
                return;
            if (dettaglioLinee.CodiceArticolo == null)
                dettaglioLinee.CodiceArticolo = new List<CodiceArticoloType>();
            foreach (ProductCode productCode in rowDetail.ProductCodes)
            {
                dettaglioLinee.CodiceArticolo.Add(
                    new CodiceArticoloType
                    {
                        CodiceTipo = productCode.Type,
                        CodiceValore = productCode.Value
                    });

                // In GARSAVO format each product code may add a second, GARSAVO-tagged article entry right
                // after its own.
                GARSAVORigheTypeArt(invoice, dettaglioLinee, productCode.Type, productCode.Value);
            }
        }

        private void AddAltriDatiGestionali(DettaglioLineeType dettaglioLinee, string text, string dataType)
        {
            // One entry with the same TipoDato is added for each piece returned by
            // text.Split(AltriDatiGestionaliRiferimentoTestoSize).
            if (dettaglioLinee.AltriDatiGestionali == null)
                dettaglioLinee.AltriDatiGestionali = new List<AltriDatiGestionaliType>();
            string[] references = text.Split(AltriDatiGestionaliRiferimentoTestoSize);
            foreach (string reference in references)
            {
                dettaglioLinee.AltriDatiGestionali.Add(
                    new AltriDatiGestionaliType
                    {
                        TipoDato = dataType,
                        RiferimentoTesto = reference
                    }
                    );
            }
        }

        private void AddWorkOrders(Invoice invoce, DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            // Work orders produce output only in GARSAVO format, through GARSAVOCommesse.
            if (rowDetail.WorkOrders.Count() > 0)
            {
                foreach (WorkOrder workOrder in rowDetail.WorkOrders)
                {
                    GARSAVOCommesse(invoce, dettaglioLinee, rowDetail, workOrder);
                }
            }
        }

        private void AddBatches(Invoice invoice, DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            if (rowDetail.BatchDetails.Count() > 0)
            {
                // Each batch is written separately. Example: code "L1" and quantity 3 give "L1 qta
                // 3" in a Lotti entry, or an GarsavoLottSca entry in GARSAVO format; the builder is
                // cleared between batches.
                StringBuilder codiceLotto = new StringBuilder();
                foreach (BatchDetail batchDetail in rowDetail.BatchDetails)
                {
                    codiceLotto.Append(batchDetail.Code);
                    codiceLotto.Append(" qta ");
                    codiceLotto.Append(batchDetail.Quantity);
                    if (!invoice.AssoSofwareFormat)
                    {
                        AddAltriDatiGestionali(dettaglioLinee, codiceLotto.ToString(), "Lotti");
                    }
                    else
                    {
                        GARSAVOLotti(invoice, dettaglioLinee, rowDetail, batchDetail);
                    }
                    codiceLotto.Clear();
                }
            }
        }

        private void AddAdditionalManagementData(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            AltriDatiGestionaliType altriDatiGestionaliType = null;
            // Each entry copies the type; the text is cut to 60 characters, and number and date
            // are marked specified only when present.
            if (rowDetail.AdditionalManagementDatas.Count() > 0)
            {
                foreach (AdditionalManagementData additionalManagementData in rowDetail.AdditionalManagementDatas)
                {
                    if (dettaglioLinee.AltriDatiGestionali == null)
                        dettaglioLinee.AltriDatiGestionali = new List<AltriDatiGestionaliType>();
                    altriDatiGestionaliType = new AltriDatiGestionaliType();
                    altriDatiGestionaliType.TipoDato = additionalManagementData.Type;
                    if (!string.IsNullOrEmpty(additionalManagementData.ReferenceText))
                        altriDatiGestionaliType.RiferimentoTesto = AWSFormatTesto(additionalManagementData.ReferenceText, AltriDatiGestionaliRiferimentoTestoSize);
                    if (additionalManagementData.ReferenceNumber.HasValue)
                    {
                        altriDatiGestionaliType.RiferimentoNumeroValue = additionalManagementData.ReferenceNumber.Value;
                        altriDatiGestionaliType.RiferimentoNumeroSpecified = true;
                    }
                    if (additionalManagementData.ReferenceDate.HasValue)
                    {
                        altriDatiGestionaliType.RiferimentoData = additionalManagementData.ReferenceDate.Value;
                        altriDatiGestionaliType.RiferimentoDataSpecified = true;
                    }
                    dettaglioLinee.AltriDatiGestionali.Add(altriDatiGestionaliType);
                }
            }
        }

        private void AddLicensePlates(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            // The plate goes into TARGA entries, split like any other AddAltriDatiGestionali text.
            if (rowDetail.LicensePlate != null)
                AddAltriDatiGestionali(dettaglioLinee, rowDetail.LicensePlate, "TARGA");
        }


        private void AddSerialNumbers(Invoice invoice, DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            // Serial codes are joined with ", " into groups of at most 60 characters. Example:
            // three 25-character codes: the first two make 52, adding the third would make 79, so
            // the 52-character group is flushed and the third starts a new one. Intermediate
            // flushes are skipped in GARSAVO format, but the last group is always added; GARSAVOMatricole
            // adds one entry per code.
            if (rowDetail.SerialNumberDetails.Count() > 0)
            {
                string separatore = ", ";
                IEnumerator<SerialNumberDetail> serialNumberEnum = rowDetail.SerialNumberDetails.GetEnumerator();
                StringBuilder descrizione = new StringBuilder();
                // Count() > 0 guarantees this first MoveNext succeeds, so Current holds the first
                // code.
                serialNumberEnum.MoveNext();
                GARSAVOMatricole(invoice, dettaglioLinee, rowDetail, serialNumberEnum.Current.Code, serialNumberEnum.Current.ExpiryDate);

                descrizione.Append(serialNumberEnum.Current.Code);
                while (serialNumberEnum.MoveNext())
                {
                    if ((descrizione + separatore + serialNumberEnum.Current.Code).Length > AltriDatiGestionaliRiferimentoTestoSize)
                    {
                        if (!invoice.AssoSofwareFormat)
                        {
                            AddAltriDatiGestionali(dettaglioLinee, descrizione.ToString(), "Matricole");
                        }
                        descrizione.Clear();
                        descrizione.Append(serialNumberEnum.Current.Code);
                    }
                    else
                    {
                        descrizione.Append(separatore);
                        descrizione.Append(serialNumberEnum.Current.Code);
                    }
                    GARSAVOMatricole(invoice, dettaglioLinee, rowDetail, serialNumberEnum.Current.Code, serialNumberEnum.Current.ExpiryDate);
                }
                AddAltriDatiGestionali(dettaglioLinee, descrizione.ToString(), "Matricole");

            }
        }

        private void AddDescrizione(DettaglioLineeType dettaglioLinee, RowDetail rowDetail)
        {
            // An empty description leaves Descrizione unset; otherwise invalid XML characters are
            // removed, then the text is cut to 1000 characters.
            if (string.IsNullOrEmpty(rowDetail.Description))
                return;
            string rowDetailDescription = rowDetail.Description.RemoveInvalidXmlChars();
            if (rowDetailDescription.Length > RowDetailDescriptionSize)
            {
                dettaglioLinee.Descrizione = rowDetailDescription.Substring(0, RowDetailDescriptionSize);
            }
            else
            {
                dettaglioLinee.Descrizione = rowDetailDescription;
            }
        }

        private ScontoMaggiorazioneType CreateScontoMaggiorazioneType(decimal value)
        {
            // A negative value becomes a positive MG percentage, anything else an SC percentage.
            // Example: -3 gives 3 MG.
            if (value < 0)
                return this.CreateScontoMaggiorazioneType(value * -1, TipoScontoMaggiorazioneType.MG);
            else
                return this.CreateScontoMaggiorazioneType(value, TipoScontoMaggiorazioneType.SC);
        }

        private ScontoMaggiorazioneType CreateScontoMaggiorazioneType(decimal value, TipoScontoMaggiorazioneType tipoScontoMaggiorazione)
        {
            // Always a percentage entry marked specified; no amount is set.
            return new ScontoMaggiorazioneType
            {
                PercentualeSpecified = true,
                PercentualeValue = value,
                Tipo = tipoScontoMaggiorazione
            };
        }

        #region Gestione GARSAVO

        #region Metodi di utilità
        /// <summary>
        /// Metodo di utilità che calcola carattere per carattere su stringa da inserire nel tag RiferimentoTesto 
        /// e conpreso delimitatori più codice corretta lunghezza
        /// </summary>
        private string AWSCalculateRiferimentoTesto(string codice, string descrizione, int lungMax)
        {
            // Either argument null gives null, which callers either copy into the tag or, in
            // AddRowDatiRiepilogo, replace with the tax description.
            if ((descrizione == null) || (codice == null))
            {
                return null;
            }
            string desOut = null;
            // Room is left for " #", the code and "#". Example: code "TPD01" with lungMax 60
            // leaves 52 characters for the description; "Fattura" fits, giving "Fattura #TPD01#".
            int desLung = lungMax - (codice.Length + 3);
            if (descrizione.Length > desLung)
            {
                desOut = descrizione.Substring(0, desLung);
            }
            else
            {
                desOut = descrizione;
            }
            return desOut + " #" + codice + "#";
        }

        private string AWSFormatTesto(string descrizione, int lungMax)
        {
            // Null passes through; longer text is cut to lungMax characters without any marker.
            if (descrizione == null)
            {
                return descrizione;
            }
            if (descrizione.Length > lungMax)
            {
                return descrizione.Substring(0, lungMax);
            }
            else
            {
                return descrizione;
            }
        }

        /// <summary>
        /// Codice sconto GARSAVO per sconto riga
        /// </summary>
        private const string GARSAVOCodiceScontoRiga = "DI";

        /// <summary>
        /// Codice sconto GARSAVO per sconto a pie' di pagina (pagamento)
        /// </summary>
        private const string GARSAVOCodiceScontoPag = "EAB";

        /// <summary>
        /// Codice 	sconto GARSAVO per sconto testata documento 
        /// </summary>
        private const string GARSAVOCodiceScontoTestataDoc = "TD";

        #endregion

        #region Tags GARSAVO

        private void GARSAVOInformationDocumentAdd(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice)
        {
            // Everything below runs only for GARSAVO-format invoices.
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            // Missing defaults are written back into invoice.GARSAVOInformationDocument, so the
            // invoice object changes as a side effect.
            if (String.IsNullOrEmpty(invoice.GARSAVOInformationDocument.Description))
                invoice.GARSAVOInformationDocument.Description = "Riga ausiliaria contenente informazioni tecniche e aggiuntive del documento";
            lineNumber++;
            RowDetail rowDetail = new RowDetail()
            {
                RowType = RowDetailTypes.Descriptive,
                RowNumber = (int)lineNumber,
                Description = invoice.GARSAVOInformationDocument.Description
            };
            // The line is numbered after every earlier line and built as a descriptive row, taking
            // the rate from the first summary.
            DettaglioLineeType dettaglio =  AddDettaglioLinea(fatturaElettronicaBody, invoice, rowDetail);
            // AddDettaglioLinea has just added an GARSAVO descriptive tag; it is removed so the line
            // carries only the Informazioni tag added next.
            GARSAVORigheTRigaDeleteRigaDescrittiva(dettaglio);
            GARSAVORigheTRiga(invoice, dettaglio, ASWTRigaType.Informazioni);

            // A missing version is filled with a default and written back onto the invoice.
            if (String.IsNullOrEmpty(invoice.GARSAVOInformationDocument.Version))
                invoice.GARSAVOInformationDocument.Version = "Garsavo0100";

            AltriDatiGestionaliType altriDatiGestionali = new AltriDatiGestionaliType();
            // The version entry is always added, as "Versione #" + version + "#", cut to 60
            // characters.
            altriDatiGestionali.TipoDato = "GarsavoRelStd";
            altriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                "Versione #"
                + invoice.GARSAVOInformationDocument.Version
                + "#",
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            GARSAVOAddAltriDatiGestionali(dettaglio, altriDatiGestionali);

            //GarsavoSwHouse
            if (!String.IsNullOrEmpty(invoice.GARSAVOInformationDocument.GarsavoSwHouse))
            {
                altriDatiGestionali = new AltriDatiGestionaliType();
                altriDatiGestionali.TipoDato = "GarsavoSwHouse";
                altriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                  invoice.GARSAVOInformationDocument.GarsavoSwHouse,
                  FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
                GARSAVOAddAltriDatiGestionali(dettaglio, altriDatiGestionali);
            }

            //GarsavoMailDes
            if (!String.IsNullOrEmpty(invoice.Transmitter.Email))
            {
                altriDatiGestionali = new AltriDatiGestionaliType();
                altriDatiGestionali.TipoDato = "GarsavoMailDes";
                altriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                  invoice.Transmitter.Email,
                  FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
                GARSAVOAddAltriDatiGestionali(dettaglio, altriDatiGestionali);
            }

            //GarsavoTipoDoc (Tipo Fattura)
            GARSAVOInformationDocumentAddTypeSale(fatturaElettronicaBody, invoice, dettaglio);

            //GarsavoTratSco (Tipo trattamento sconti)
            altriDatiGestionali = new AltriDatiGestionaliType();
            // The discount-treatment entry is always added with fixed text.
            altriDatiGestionali.TipoDato = "GarsavoTratSco";
            altriDatiGestionali.RiferimentoTesto = "Percentuali in sconti riga #PSR#";
            GARSAVOAddAltriDatiGestionali(dettaglio, altriDatiGestionali);

            //GarsavoDichInt
            if (!String.IsNullOrEmpty(invoice.GARSAVOInformationDocument.GarsavoDichInt_ProtocolYear))
            {
                // Protocol year is the text, the progressive the number; the date is attached only
                // when present.
                altriDatiGestionali = new AltriDatiGestionaliType();
                altriDatiGestionali.TipoDato = "GarsavoDichInt";
                altriDatiGestionali.RiferimentoTesto = AWSFormatTesto(invoice.GARSAVOInformationDocument.GarsavoDichInt_ProtocolYear, FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
                altriDatiGestionali.RiferimentoNumeroValue = invoice.GARSAVOInformationDocument.GarsavoDichInt_Progressive;
                altriDatiGestionali.RiferimentoNumeroSpecified = true;
                //Dipende dal settore, per adesso è uguale DataDocumento
                if (invoice.GARSAVOInformationDocument.GarsavoDichInt_Date != null)
                {
                    altriDatiGestionali.RiferimentoData = invoice.GARSAVOInformationDocument.GarsavoDichInt_Date;
                    altriDatiGestionali.RiferimentoDataSpecified = true;
                }
                GARSAVOAddAltriDatiGestionali(dettaglio, altriDatiGestionali);
            }

            //GarsavoTipoPag
            GARSAVOInformationDocumentAddPayment(fatturaElettronicaBody, invoice, dettaglio);

            //Serializzazione altri dati gestionali esterni
            foreach (AdditionalManagementData additionalManagementData in invoice.GARSAVOInformationDocument.AdditionalManagementDatas)
            {
                // Caller-supplied extra entries go last, each copied like row-level management
                // data.
                altriDatiGestionali = new AltriDatiGestionaliType();
                altriDatiGestionali.TipoDato = additionalManagementData.Type;
                if (!string.IsNullOrEmpty(additionalManagementData.ReferenceText))
                    altriDatiGestionali.RiferimentoTesto = AWSFormatTesto(additionalManagementData.ReferenceText, FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);

                if (additionalManagementData.ReferenceNumber.HasValue)
                {
                    altriDatiGestionali.RiferimentoNumeroValue = additionalManagementData.ReferenceNumber.Value;
                    altriDatiGestionali.RiferimentoNumeroSpecified = true;
                }

                if (additionalManagementData.ReferenceDate.HasValue)
                {
                    altriDatiGestionali.RiferimentoData = additionalManagementData.ReferenceDate.Value;
                    altriDatiGestionali.RiferimentoDataSpecified = true;
                }

                GARSAVOAddAltriDatiGestionali(dettaglio, altriDatiGestionali);
            }

        }
        private void GARSAVOInformationDocumentAddPayment(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, DettaglioLineeType dettaglioLinee)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            if (invoice.Payment == null)
                return;

            // Example: three payment details where the second maps to a null destination give
            // GarsavoTipoPag entries numbered 1 and 2; the skipped detail uses no number.
            int index = 1;
            foreach (PaymentDetail paymentDetail in invoice.Payment.PaymentDetails)
            {
                CodingMatch modEsigibilita = codingMatches.Find(FatturaPASerializer.AreaGARSAVO, CodingTypes.PaymentMethod, paymentDetail.TypeCode).FirstOrDefault();
                // Every payment detail needs an GARSAVO payment-method match; a missing one stops the
                // serialization.
                if (modEsigibilita == null)
                {
                    throw new Exception("GARSAVOInformationDocumentAddPayment: corrispondenza non trovata per settore GARSAVO - tipologia Modalità pagamento - codice " + paymentDetail.TypeCode);
                }
                if (modEsigibilita.DestinationCode == null)
                {
                    continue;
                }
                AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
                v_AltriDatiGestionali.TipoDato = "GarsavoTipoPag";
                v_AltriDatiGestionali.RiferimentoTesto = AWSCalculateRiferimentoTesto(
                    modEsigibilita.DestinationCode,
                    modEsigibilita.Description,
                    FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
                v_AltriDatiGestionali.RiferimentoNumeroValue = index++;
                v_AltriDatiGestionali.RiferimentoNumeroSpecified = true;
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
            }
        }


        /// <summary>
        /// Gestione GARSAVO tipo documento e tipo specifico del documento
        /// non deve comparire qualora non presenti informazioni un messaggio di errore "TipoDocumentodiverso...."
        /// </summary>
        private void GARSAVOInformationDocumentAddTypeSale(FatturaElettronicaBodyType fatturaElettronicaBody, Invoice invoice, DettaglioLineeType dettaglioLinee)
        {
            AltriDatiGestionaliType AltriDatiGestionali = null;
            // Types other than TD01, TD04, TD05 and TD06 keep the default TPD01 "Fattura". The
            // comparisons go through ToString of both enum values.
            String codTPD = "TPD01";
            String desTPD = "Fattura";
            //Fattura
            if (fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.TipoDocumento.ToString() == TipoDocumentoType.TD01.ToString())
            {
                // TD01 becomes TPD04 for a receipt-invoice document type and TPD01 otherwise; TD04
                // becomes TPD52 for a fee credit note and TPD02 otherwise.
                if (invoice.GARSAVOInformationDocument.TypeDocument == AWSTypeDocument.RicevutaFiscale)
                {
                    codTPD = "TPD04";
                    desTPD = "Fattura Ricevuta fiscale";
                }
                else
                {
                    codTPD = "TPD01";
                    desTPD = "Fattura";
                }
            }
            else
            //Nota credito
            if (fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.TipoDocumento.ToString() == TipoDocumentoType.TD04.ToString())
            {
                if (invoice.GARSAVOInformationDocument.TypeDocument == AWSTypeDocument.NotaAccreditoParcella)
                {
                    codTPD = "TPD52";
                    desTPD = "Note di accredito da parcella";
                }
                else
                {
                    codTPD = "TPD02";
                    desTPD = "Nota credito";
                }
            }
            else
            //Nota debito\Rettifica fattura
            if (fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.TipoDocumento.ToString() == TipoDocumentoType.TD05.ToString())
            {
                codTPD = "TPD03";
                desTPD = "Nota debito/ Rettifica fattura";
            }
            else
            //Parcella
            if (fatturaElettronicaBody.DatiGenerali.DatiGeneraliDocumento.TipoDocumento.ToString() == TipoDocumentoType.TD06.ToString())
            {
                codTPD = "TPD51";
                desTPD = "Parcella";
            }

            // Exactly one GarsavoTipoDoc entry is always added, with the code appended by
            // AWSCalculateRiferimentoTesto.
            AltriDatiGestionali = new AltriDatiGestionaliType();
            AltriDatiGestionali.TipoDato = "GarsavoTipoDoc";
            AltriDatiGestionali.RiferimentoTesto = AWSCalculateRiferimentoTesto(codTPD,
                desTPD, FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            // Exactly one character entry is chosen from this chain: the explicit document types
            // first, then delivery notes, then purchase orders, then direct sale as the fallback.
            if (invoice.GARSAVOInformationDocument.TypeDocument == AWSTypeDocument.FatturaParcella)
            {
                //Parcella immediata
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Parcella immediata #CD51#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }
            else
                if (invoice.GARSAVOInformationDocument.TypeDocument == AWSTypeDocument.ProformaParcella)
            {
                //Parcella da proforma
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Parcella da proforma #CD52#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }
            else
                    if (invoice.GARSAVOInformationDocument.TypeDocument == AWSTypeDocument.NotaAccredito)
            {
                //Nota accredito merce
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Reso Merce / Beni(solo in nota credito) #CD11#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }
            else
                        if (invoice.GARSAVOInformationDocument.TypeDocument == AWSTypeDocument.NotaAccreditoParcella)
            {
                //Nota accredito servizi
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Reso Servizi(solo in nota credito) #CD12#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }
            else
                            if (invoice.DeliveryNoteReferences.Count() > 0)
            {
                //Vendita differita
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Vendita Differita(Fatturazione Differita) #CD02#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }
            else
                                if (invoice.OrderPurchaseReferences.Count() > 0)
            {
                //Vendita su ordine ok
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Vendita su Ordine(Fattura da Ordine) #CD04#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }
            else
            {
                //Vendita diretta ok
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = " Vendita Diretta(Fatturazione al Banco) #CD01#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }


            //'Fattura documento di trasporto accompagnatoria ok
            if (invoice.Transport != null)
            {
                // Added in addition to the entry chosen above whenever the invoice has transport
                // data.
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Fattura documento di trasporto(accompagnatoria) #CD03#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }

            //Scorporo a fine fattura
            if (invoice.GARSAVOInformationDocument.IsScorporoFineFattura)
            {
                // Also added in addition, when the scorporo flag is set.
                AltriDatiGestionali = new AltriDatiGestionaliType();
                AltriDatiGestionali.TipoDato = "GarsavoCarDoc";
                AltriDatiGestionali.RiferimentoTesto = "Scorporo a fine fattura #CD13#";
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
            }

        }

        /// <summary>
        /// SCONTI - GARSAVO: Righe sconto merce per Testata Documento
        /// </summary>
        private void GARSAVORigheSconMagTestata(Invoice invoice, DettaglioLineeType dettaglioLinee)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            // Positions count only the non-zero values, in order. Example: only Increase1 and
            // PaymentDiscount set give a TD entry numbered 1 and an EAB entry numbered 2.
            int posiz = 1;
            if (invoice.Increase1 != decimal.Zero)
            {
                GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoTestataDoc, posiz++);
            }
            if (invoice.Discount1 != decimal.Zero)
            {
                GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoTestataDoc, posiz++);
            }
            if (invoice.Increase2 != decimal.Zero)
            {
                GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoTestataDoc, posiz++);
            }
            if (invoice.Discount2 != decimal.Zero)
            {
                GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoTestataDoc, posiz++);
            }

            if (invoice.PaymentIncrease != decimal.Zero)
            {
                GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoPag, posiz++);
            }
            if (invoice.PaymentDiscount != decimal.Zero)
            {
                GARSAVORigheSconMag(invoice, dettaglioLinee, GARSAVOCodiceScontoPag, posiz++);
            }
        }

        /// <summary>
        /// SCONTI - GARSAVO: Righe sconto merce  
        /// </summary>
        private void GARSAVORigheSconMag(Invoice invoice, DettaglioLineeType dettaglioLinee, string tipoSconto, int posiz)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
            v_AltriDatiGestionali.TipoDato = "GarsavoSconMag";
            // Row discounts carry only text; header and payment discounts also carry their
            // position as RiferimentoNumero.
            if (tipoSconto == GARSAVOCodiceScontoRiga)
            {
                v_AltriDatiGestionali.RiferimentoTesto = AWSCalculateRiferimentoTesto(
                    GARSAVOCodiceScontoRiga,
                    "Sconto incondizionato",
                    FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            }
            if ((tipoSconto == GARSAVOCodiceScontoPag) || (tipoSconto == GARSAVOCodiceScontoTestataDoc))
            {
                if (tipoSconto == GARSAVOCodiceScontoTestataDoc)
                {
                    v_AltriDatiGestionali.RiferimentoTesto = AWSCalculateRiferimentoTesto(
                        tipoSconto, "Sconto commerciale", FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
                }
                else
                {
                    v_AltriDatiGestionali.RiferimentoTesto = AWSCalculateRiferimentoTesto(
                        tipoSconto,
                        "Sconto pagamento (vecchio codice X01)",
                        FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
                }

                v_AltriDatiGestionali.RiferimentoNumeroValue = posiz;
                v_AltriDatiGestionali.RiferimentoNumeroSpecified = true;
            }

            GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
        }

        /// <summary>
        /// TRIGA - GARSAVO: Elimino il descrittivo se c'è un tipo riga ASWTRiga descrittiva
        /// </summary>
        private void GARSAVORigheTRigaDeleteRigaDescrittiva(DettaglioLineeType dettaglioLinee)
        {
            // Removes only the first ASWTRiga entry; returning at once means the foreach never
            // advances after the list has changed. The list is not null here because the
            // descriptive line received its GARSAVO tag.
            foreach (AltriDatiGestionaliType AltriDatiGestionali in dettaglioLinee.AltriDatiGestionali)
            {
                if (AltriDatiGestionali.TipoDato == "ASWTRiga")
                {
                    dettaglioLinee.AltriDatiGestionali.Remove(AltriDatiGestionali);
                    return;
                }
            }
        }

        /// <summary>
        /// ASWTRiga - GARSAVO: Serve per avere il formato GARSAVO
        /// </summary>
        private void GARSAVORigheTRiga(Invoice invoice, DettaglioLineeType dettaglioLinee, ASWTRigaType tipoRiga)
        {
            // Each line type maps to a fixed text; a type without a text adds nothing.
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            AltriDatiGestionaliType AltriDatiGestionali = new AltriDatiGestionaliType();
            AltriDatiGestionali.TipoDato = "ASWTRiga";
            if (tipoRiga == ASWTRigaType.Descrittiva)
            {
                AltriDatiGestionali.RiferimentoTesto = "Descrittivo #DE#";
            }
            if (tipoRiga == ASWTRigaType.Informazioni)
            {
                AltriDatiGestionali.RiferimentoTesto = "Informazioni documento #ID#";
            }
            if (tipoRiga == ASWTRigaType.OmaggioTotale)
            {
                AltriDatiGestionali.RiferimentoTesto = "Omaggio senza rivalsa #OS#";
            }
            if (tipoRiga == ASWTRigaType.OmaggioImp)
            {
                AltriDatiGestionali.RiferimentoTesto = "Omaggio con rivalsa #OC#";
            }
            if (tipoRiga == ASWTRigaType.ScontoMerce)
            {
                AltriDatiGestionali.RiferimentoTesto = "Sconto merce #SM#";
            }
            if (tipoRiga == ASWTRigaType.Anticipo)
            {
                AltriDatiGestionali.RiferimentoTesto = "Acconto #AC#";
            }
            if (!String.IsNullOrEmpty(AltriDatiGestionali.RiferimentoTesto))
                GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
        }

        /// <summary>
        /// GARSAVO: Sono i campi di tipo "Art."
        /// </summary>
        private void GARSAVORigheTypeArt(Invoice invoice, DettaglioLineeType dettaglioLinee, string codiceTipo, string codiceValore)
        {
            // Only the listed code types produce an extra GARSAVO article entry; anything else adds
            // nothing.
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            string tagName = null;
            switch (codiceTipo)
            {
                case "CodFornitore":
                    tagName = "GarsavoArtFor";
                    break;
                case "CodCliente":
                    tagName = "GarsavoArtCli";
                    break;
                case "A - Altro":
                case "B - Fornitore":
                case "C - Cliente":
                case "J - EAN - 8":
                case "L - EAN - 13":
                case "I - ISBN":
                case "D - CODE 39":
                case "R - CODABAR":
                case "Y - 2 / 5 INTERLEAVED":
                case "X - 2 / 5":
                case "E - CODE 93":
                case "U - UPC - A":
                case "V - UPC - E":
                case "M - EAN - 128 A":
                case "N - EAN - 128 B":
                case "O - EAN - 128 C":
                case "P - POSTNET":
                case "MYTHO":
                    tagName = "GarsavoCodEan";
                    break;
            }
            // Appends to the CodiceArticolo list that AddProductCodes created.
            if (tagName != null)
                dettaglioLinee.CodiceArticolo.Add(new CodiceArticoloType
                {
                    CodiceTipo = tagName,
                    CodiceValore = codiceValore
                });
        }

        /// <summary>
        /// GARSAVO Prezzo lordo
        /// Nel caso peso e prezzo lordo con diverso prz netto e lordo
        /// </summary>
        /// <param name="invoice"></param>
        /// <param name="dettaglioLinee"></param>
        /// <param name="priceNet">Prezzo netto</param>
        /// <param name="priceGross">Prezzo lordo</param>
        private void GARSAVORighePrLordo(Invoice invoice, DettaglioLineeType dettaglioLinee, Decimal priceNet, Decimal priceGross)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            // No entry when gross equals net or the gross price is zero.
            if (priceNet == priceGross || priceGross == 0.0M)
                return;

            AltriDatiGestionaliType AltriDatiGestionali = new AltriDatiGestionaliType();
            AltriDatiGestionali.TipoDato = "GarsavoPrLordo";
            AltriDatiGestionali.RiferimentoNumeroValue = priceGross;
            AltriDatiGestionali.RiferimentoNumeroSpecified = true;
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
        }

        /// <summary>
        /// In base al codice come primo parametro viene calcolato il riferimento normativo IVA attraverso la tabella GARSAVO
        /// RIFNORMAL 
        /// </summary>
        /// <param name="taxCode"></param>
        /// <returns></returns>
        private string GARSAVOCalculateRiferimentoNormativo(Invoice invoice, String taxCode, int lungMax)
        {
            // Only GARSAVO format has a reference; a missing GARSAVO nature match throws, and an
            // incomplete match yields null through AWSCalculateRiferimentoTesto.
            if (!invoice.AssoSofwareFormat)
            {
                return null;
            }
            string riferimentoNormativo = null;
            CodingMatch descrizioneRiferimento = codingMatches.Find(FatturaPASerializer.AreaGARSAVO, CodingTypes.VATNature, taxCode).FirstOrDefault();
            if (descrizioneRiferimento != null)
                riferimentoNormativo = AWSCalculateRiferimentoTesto(descrizioneRiferimento.DestinationCode, descrizioneRiferimento.Description, lungMax);
            else
                throw new Exception("GARSAVOCalculateRiferimentoNormativo: corrispondenza non trovata per settore GARSAVO - tipologia tipologia Natura - codice " + taxCode);
            return riferimentoNormativo;
        }

        /// <summary>
        /// GARSAVO: Riferimento normativo se il Natura è valorizzato, causale che giustifica il mancato addebito dell'iva
        /// </summary>
        private void GARSAVORigheCodIVA(Invoice invoice, DettaglioLineeType dettaglioLinee, string codIva)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            // Limited to 60 characters by GARSAVOCalculateRiferimentoNormativo and again by
            // AWSFormatTesto.
            string riferimentoNormativo = GARSAVOCalculateRiferimentoNormativo(invoice, codIva,
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);

            AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
            v_AltriDatiGestionali.TipoDato = "GarsavoCodIVA";
            v_AltriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                riferimentoNormativo,
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
        }


        /// <summary>
        /// GARSAVO: Cassa previdenziale
        /// Motivo d'uso: Per GARSAVO utilizzato anche per riscontrare se le righe cassa previdenziale selezionate hanno tutte una aliquota di ritenuta uguale. 
        /// In tal caso ha messo una fattura con riferimento a causale
        /// </summary>
        private void GARSAVORigheRitenuta(Invoice invoice, DettaglioLineeType dettaglioLinee)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            // The entry carries only its TipoDato, as a marker on withholding rows.
            AltriDatiGestionaliType AltriDatiGestionali = new AltriDatiGestionaliType();
            AltriDatiGestionali.TipoDato = "GarsavoCassPre";
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, AltriDatiGestionali);
        }

        /// <summary>
        /// GARSAVO: Spese accessorie
        /// </summary>
        private void GARSAVORigheSpeseAccessorie(Invoice invoice, DettaglioLineeType dettaglioLinee, string taxCode, decimal taxRate, string code)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            CodingMatch codDescSpeAcc = null;
            // Zero-rate charges also get the GARSAVO nature entry, which throws without an GARSAVO match.
            if (taxRate == 0)
            {
                GARSAVORigheCodIVA(invoice, dettaglioLinee, taxCode);
            }

            // The charge code must map in the GARSAVO area, or the serialization stops.
            codDescSpeAcc = codingMatches.Find(FatturaPASerializer.AreaGARSAVO, CodingTypes.AdditionalCharges, code).FirstOrDefault();
            if (codDescSpeAcc == null)
                throw new Exception("GARSAVORigheSpeseAccessorie: corrispondenza non trovata per settore GARSAVO - tipologia Spese Accessorie - codice " + taxCode);

            AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
            v_AltriDatiGestionali.TipoDato = "GarsavoSpAcces";
            v_AltriDatiGestionali.RiferimentoTesto = AWSCalculateRiferimentoTesto(
                codDescSpeAcc.DestinationCode,
                codDescSpeAcc.Description,
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
        }

        /// <summary>
        /// GARSAVO: Commessa
        /// </summary>
        private void GARSAVOCommesse(Invoice invoice, DettaglioLineeType dettaglioLinee, RowDetail rowDetail, WorkOrder workOrder)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            // Work order code as text, cut to 60 characters, and its quantity as the number.
            AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
            v_AltriDatiGestionali.TipoDato = "GarsavoCommess";
            v_AltriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                workOrder.Code,
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            v_AltriDatiGestionali.RiferimentoNumeroValue = workOrder.Quantity;
            v_AltriDatiGestionali.RiferimentoNumeroSpecified = true;
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
        }

        /// <summary>
        /// GARSAVO: Lotti
        /// </summary>
        private void GARSAVOLotti(Invoice invoice, DettaglioLineeType dettaglioLinee, RowDetail rowDetail, BatchDetail batchDetail)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }
            AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
            v_AltriDatiGestionali.TipoDato = "GarsavoLottSca";
            v_AltriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                batchDetail.Code,
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            v_AltriDatiGestionali.RiferimentoNumeroValue = batchDetail.Quantity;
            v_AltriDatiGestionali.RiferimentoNumeroSpecified = true;
            // The expiry date is attached only when present.
            if (batchDetail.ExpiryDate != null)
            {
                v_AltriDatiGestionali.RiferimentoData = batchDetail.ExpiryDate.Value;
                v_AltriDatiGestionali.RiferimentoDataSpecified = true;
            }
            GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
        }

        /// <summary>
        /// GARSAVO: Matricole
        /// </summary>
        private void GARSAVOMatricole(Invoice invoice, DettaglioLineeType dettaglioLinee, RowDetail rowDetail, string codMatricola, DateTime? dataScadenza)
        {
            if (!invoice.AssoSofwareFormat)
            {
                return;
            }

            AltriDatiGestionaliType v_AltriDatiGestionali = new AltriDatiGestionaliType();
            v_AltriDatiGestionali.TipoDato = "GarsavoMatric";
            v_AltriDatiGestionali.RiferimentoTesto = AWSFormatTesto(
                codMatricola,
                FatturaPASerializer.AltriDatiGestionaliRiferimentoTestoSize);
            // The expiry date is attached only when present.
            if (dataScadenza.HasValue)
            {
                v_AltriDatiGestionali.RiferimentoData = dataScadenza.Value;
                v_AltriDatiGestionali.RiferimentoDataSpecified = true;
            }

            GARSAVOAddAltriDatiGestionali(dettaglioLinee, v_AltriDatiGestionali);
        }

        private void GARSAVOAddAltriDatiGestionali(DettaglioLineeType dettaglioLinee, AltriDatiGestionaliType altriDatiGestionali)
        {
            // Creates the list on first use, so these GARSAVO helpers can run in any order on a line.
            if (dettaglioLinee.AltriDatiGestionali == null)
                dettaglioLinee.AltriDatiGestionali = new List<AltriDatiGestionaliType>();
            dettaglioLinee.AltriDatiGestionali.Add(altriDatiGestionali);
        }

        #endregion

        #endregion

        /// <summary>
        /// lista delle codifiche complete eventualmente definite dall'utente
        /// e non presenti nelle tabelle del fatturaPA
        /// </summary>
        /// <param name="area"></param>
        /// <param name="codingType"></param>
        /// <param name="code"></param>
        /// <param name="description"></param>
        void IFatturaPASerializer.AddCoding(string area, CodingTypes codingType, string code, string description)
        {
            // The COM call lands in the same codings list used by the .NET overload.
            this.AddCoding(area, codingType, code, description);
        }

        /// <summary>
        /// Aggiunge un istanza di CodingMatch alla lista mutabile
        /// </summary>
        /// <param name="area"></param>
        /// <param name="codingType"></param>
        /// <param name="code"></param>
        /// <param name="destinationCode"></param>
        /// <param name="description"></param>
        void IFatturaPASerializer.AddCodingMatch(string area, CodingTypes codingType, string code, string destinationCode, string description)
        {
            // Same path as the public AddCodingMatch: builds the match through
            // CodingMatches.CreateCodingMatch and stores it in codingMatches.
            this.AddCodingMatch(CodingMatches.CreateCodingMatch(area, codingType, code, destinationCode, description));
        }

        /// <summary>
        /// Exposes the same Encryption property to COM, so both sides see one setting.
        /// </summary>
        Boolean IFatturaPASerializer.Encryption
        {
            get { return Encryption; }
            set { Encryption = value; }
        }

    }
}
