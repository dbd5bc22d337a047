/*
 * Checks an invoice in two independent ways and collects the findings as text. Validate walks the
 * detail lines of an invoice object looking for zero-rate lines without a nature code.
 * ValidateXmlAgainstSchema checks serialized XML against the signature schema plus an invoice
 * schema chosen by format and version, both read from resources embedded in this assembly. Both
 * paths append to one shared list that no validation call clears, so a caller reusing one instance
 * for several invoices must call ClearValidationMessages in between.
 */
namespace DalveLio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// Classe di utilità per la validazione dell'oggetto fattura in base alle regole di e-fattura.
    /// </summary>
    internal class FatturaPAValidator
    {
        /// <summary>
        /// Successione di messaggi di validazione.
        /// </summary>
        private List<string> validationMessages;

        /// <summary>
        /// Inizalizza una nuova istanza di <see cref="FatturaPAValidator"/>.
        /// </summary>
        public FatturaPAValidator()
        {
            this.validationMessages = new List<string>();
        }

        /// <summary>
        /// Ottiene i risultati della validazione.
        /// </summary>
        /// <value>I messaggi della validazione.</value>
        public IEnumerable<string> ValidationMessages
        {
            // Returns the live list rather than a copy, so what a caller sees grows with later
            // validations and empties on ClearValidationMessages.
            get
            {
                return this.validationMessages;
            }
        }

        /// <summary>
        /// Pulisce i messaggi di validazione
        /// </summary>
        public void ClearValidationMessages()
        {
            this.validationMessages.Clear();
        }

        /// <summary>
        /// Esegue la validazione.
        /// </summary>
        /// <param name="fatturaElettronicaType">Oggetto fattura da validare.</param>
        public void Validate(FatturaElettronicaType fatturaElettronicaType)
        {
            // Only the first body is examined. That body, its DatiBeniServizi and its
            // DatiGeneraliDocumento must all be set, or the loop ends with an exception before
            // adding any message.
            string descrizioneFattura = string.Empty;
            foreach(DettaglioLineeType dettaglioLinee in fatturaElettronicaType.FatturaElettronicaBody[0].DatiBeniServizi.DettaglioLinee ){
                            descrizioneFattura = "Fattura numero " + fatturaElettronicaType.FatturaElettronicaBody[0].DatiGenerali.DatiGeneraliDocumento.Numero +
                                    " del " + fatturaElettronicaType.FatturaElettronicaBody[0].DatiGenerali.DatiGeneraliDocumento.Data.ToString();

                if (dettaglioLinee.AliquotaIVAValue == decimal.Zero && dettaglioLinee.NaturaSpecified == false)
                {
                    this.validationMessages.Add(descrizioneFattura + ": sulla riga di dettaglio n. " + dettaglioLinee.NumeroLinea + " con aliquota IVA pari a zero deve essere presente il campo Natura");
                }
            }
        }   
            

        /// <summary>
        /// Esegue la validazione di un xml contro lo schema previsto per il tipo specificato.
        /// </summary>
        /// <param name="xml">L'xml da validare.</param>
        /// <param name="formatType">Il tipo xml.</param>
        /// <param name="xmlSdIVersion">La versione dello schema Xml.</param>
        public void ValidateXmlAgainstSchema(string xml, XmlFormatType formatType, XmlSdIVersion xmlSdIVersion)
        {
            //// Definizione del metodo di callback.
            ValidationEventHandler eventHandler = new ValidationEventHandler(this.ValidationEventHandler);
            // Both resolvers are null, so neither loading nor schema compilation fetches any
            // external DTD, entity or referenced schema; every schema needed must already be in
            // the set.
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            document.Schemas.XmlResolver = null;
            // Both schemas must be in the set before Validate runs. Either lookup throws before
            // any checking if its resource, or the format and version pair, is unknown.
            document.Schemas.Add(GetXmlSchema("xmldsig-core-schema.xsd"));
            document.Schemas.Add(GetXmlSchemaByFormatAndVersion(formatType, xmlSdIVersion));
            // Because a handler is supplied, every warning and error is reported through it
            // instead of the first error being thrown, so the whole document is checked in one
            // pass.
            document.Validate(eventHandler);
        }

        /// <summary>
        /// Restituisce lo schema xml dato un tipo di formato ed eventualmente una versione di xml SdI
        /// </summary>
        /// <param name="formatType">The format type.</param>
        /// <param name="xmlSdIVersion">The XML sd I version.</param>
        /// <returns>Lo schema xml richiesto.</returns>
        private static XmlSchema GetXmlSchemaByFormatAndVersion(XmlFormatType formatType, XmlSdIVersion xmlSdIVersion)
        {
            // Only SDI with SDI11, SDI12 or SDI121 returns a schema; EFattura and any other format
            // or version throw a plain Exception.
            if (formatType == XmlFormatType.EFattura)
            {
                throw new Exception("ValidateXmlAgainstSchema: il formato EFattura non è più gestito");
            }
            else if (formatType == XmlFormatType.SDI)
            {
                if (xmlSdIVersion == XmlSdIVersion.SDI11)
                {
                    return GetXmlSchema("fatturapa_v1.1.xsd");
                }
                else if (xmlSdIVersion == XmlSdIVersion.SDI12)
                {
                    return GetXmlSchema("fatturasdi_v1.2.xsd");
                }
                else if (xmlSdIVersion == XmlSdIVersion.SDI121)
                {
                    return GetXmlSchema("fatturasdi_v1.2.1.xsd");
                }
                else
                {
                    throw new Exception("ValidateXmlAgainstSchema: versione non prevista");
                }
            }
            else
            {
                throw new Exception("ValidateXmlAgainstSchema: formato non previsto");
            }
        }

        /// <summary>
        /// Restituisce lo schema xml dato un nome di file interno
        /// </summary>
        /// <param name="name">il nome dello schema xml in base al file</param>
        /// <returns>Lo schema xml richiesto.</returns>
        private static XmlSchema GetXmlSchema(string name)
        {
            // Resource names take the DalveLio. prefix, e.g. "DalveLio.fatturapa_v1.1.xsd". If no
            // resource has that name, the stream is null and the StreamReader constructor throws.
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DalveLio." + name)))
            {
                return XmlSchema.Read(sr, null);
            }
        }

        /// <summary>
        /// Metodo di callback chiamato dal metodo Validate di XmlReader per segnalare un errore in fase di validazione
        /// </summary>
        /// <param name="sender">Sorgente</param>
        /// <param name="e">Oggetto di tipo ValidationEventArgs contente i dettagli dell'errore</param>
        private void ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            string validationEventDescription = string.Empty;
            //// Qui gestisco gli eventi di validazione
            if (e.Severity == System.Xml.Schema.XmlSeverityType.Warning)
            {
                validationEventDescription = "WARNING: ";
            }
            else if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
            {
                validationEventDescription = "ERROR: ";
            }

            validationEventDescription += e.Message;
            // Only schema validation exceptions carry the offending node in SourceObject, so the
            // path is appended only for them. The finished text is both stored and written to the
            // console.
            XmlSchemaValidationException schemaException = e.Exception as XmlSchemaValidationException;

            if (schemaException != null)
            {
                string xmlPath = this.GetXmlPath((XmlNode)schemaException.SourceObject);
                validationEventDescription += "   XmlPath: " + xmlPath;
            }

            this.validationMessages.Add(validationEventDescription);
            Console.WriteLine(validationEventDescription);
        }

        /// <summary>
        /// Costruisce lo xmlPath dell'elemento che ha generato l'errore.
        /// </summary>
        /// <param name="xmlNode">Il nodo corrente.</param>
        /// <returns>Xml path dell'errore.</returns>
        private string GetXmlPath(XmlNode xmlNode)
        {
            // Joins node names from the top element down to the given node with "->", stopping
            // before the parentless document node. Example: Numero under DatiGeneraliDocumento,
            // DatiGenerali, FatturaElettronicaBody and the root gives
            // root->FatturaElettronicaBody->DatiGenerali->DatiGeneraliDocumento->Numero. An
            // attribute has no ParentNode, so it yields only its own name.
            string strPath = string.Empty;
            XmlNode parentNode = xmlNode.ParentNode;

            if (parentNode != null)
            {
                strPath = xmlNode.Name;

                while (parentNode.ParentNode != null)
                {
                    strPath = parentNode.Name + "->" + strPath;
                    parentNode = parentNode.ParentNode;
                }
            }
            else
            {
                strPath = xmlNode.Name;
            }

            return strPath;
        }
    }
}
