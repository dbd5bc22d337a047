/*
 * Reads a few identifying fields from an XML invoice document: the transmission format code and
 * the version derived from it, the recipient code, and an optional layout marker in the Causale
 * element. The document comes either from a string or from an already parsed XmlDocument, and each
 * load runs the extraction again. The public properties therefore describe the last loaded
 * document. IsSDILayout and IsEInvoiceLayout classify the document from those fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuanoTec.VxDocEditor
{
    class XmlFileFields
    {
        XmlDocument xmlDocument;
        public string EInvoiceFormatVersion { get; private set; }
        public string FormatVersion { get; private set; }
        public string IdentityEInvoiceLayout { get; private set; }
        public string FormatoTrasmissione { get; private set; }
        public string CodiceDestinatario { get; private set; }
        public const string NodeName_EInvoiceFormatVersion = "Causale";
        // 23 ottobre 2012: Nuovo formato di fatturazione in allegato
        public const string NodeName_Allegati = "Allegati";
        public const string NodeName_NomeAttachment = "NomeAttachment";
        public const string NodeName_FormatoAttachment = "FormatoAttachment";
        public const string NodeName_Attachment = "Attachment"; // Allegato Base64

        bool isSDILayout;
        const string formatPrefixSDI = "SDI";
        const string formatPrefixPA = "FPA";
        const string formatPrefixPR = "FPR";
        public const string NodeName_FormatoTrasmissione = "FormatoTrasmissione";
        public const string NodeName_CodiceDestinatario = "CodiceDestinatario";


        public void Load(string fileContent)
        {
            this.LoadXml(fileContent);
            this.ExtractFields();
        }

        public void LoadXml(string xml)
        {
            xmlDocument = new System.Xml.XmlDocument();
            // Any parse or extraction failure is rethrown as a plain Exception whose Italian
            // message ends with the original message. The inner exception is not kept.
            try
            {
                xmlDocument.LoadXml(xml);
                ExtractFields();
            }
            catch (Exception e)
            {
                throw new System.Exception("Si è verificato un errore in fase di caricamento file xml, verificare che il file sia valido : " + e.Message);
            }
        }

        /// <summary>
        /// Uses the given document as it is, without the error wrapping that LoadXml applies.
        /// </summary>
        public void LoadXmlDocument(XmlDocument xmlDocument)
        {
            this.xmlDocument = xmlDocument;
            ExtractFields();
        }

        private void ExtractFields()
        {
            this.ExtractFormatTransmission();
            this.ExtractRecipientCode();
            this.ExtractEInvoiceFormatVersion();
        }

        private void ExtractEInvoiceFormatVersion()
        {
            // Both fields are reset first, so a document without the marker does not keep values
            // from a previous load.
            IdentityEInvoiceLayout = string.Empty;
            this.EInvoiceFormatVersion = string.Empty;
            XmlNodeList elements = xmlDocument.GetElementsByTagName(NodeName_EInvoiceFormatVersion);
            if (elements.Count > 0)
            {
                var identityCausaleField = elements[0].InnerText;
                // Only the first Causale element is examined, and the marker may appear anywhere
                // in its text. Without the marker, IsEInvoiceLayout returns false.
                int markerIndex = identityCausaleField.IndexOf("Formato #TS");
                if (markerIndex >= 0)
                {
                    this.IdentityEInvoiceLayout = identityCausaleField;
                    // Drops the text up to the end of the marker; e.g. "Formato #TS1.2#" gives
                    // "1.2".
                    this.EInvoiceFormatVersion = IdentityEInvoiceLayout.Remove(0, markerIndex + "Formato #TS".Length).Replace("#", "");
                }
            }
        }

        private void ExtractRecipientCode()
        {
            this.CodiceDestinatario = string.Empty;
            XmlNodeList elements = xmlDocument.GetElementsByTagName(NodeName_CodiceDestinatario);
            if (elements.Count > 0)
            {
                this.CodiceDestinatario = elements[0].InnerText;
            }
        }

        private void ExtractFormatTransmission()
        {
            // The fields are reset first here too. A document with no FormatoTrasmissione element
            // ends up with an empty version and a non-SDI layout.
            this.FormatoTrasmissione = string.Empty;
            this.FormatVersion = string.Empty;
            this.isSDILayout = false;
            XmlNodeList elements = xmlDocument.GetElementsByTagName(NodeName_FormatoTrasmissione);
            if (elements.Count > 0)
            {
                this.FormatoTrasmissione = elements[0].InnerText;
                // The code needs at least four characters: the first three are the prefix and a
                // dot goes after the next one, e.g. "FPR12" gives "12" and then "1.2". Shorter
                // text makes Remove or Insert throw.
                this.FormatVersion = FormatoTrasmissione.Remove(0, 3).Insert(1, ".");

                string formatPrefix = FormatoTrasmissione.Substring(0, 3);
                // The comparison is ordinal and case-sensitive, so "fpr12" still yields a version
                // but is not counted as an SDI layout.
                if (formatPrefix == formatPrefixPA ||
                    formatPrefix == formatPrefixPR ||
                    formatPrefix == formatPrefixSDI)
                {
                    isSDILayout = true;
                }
            }
        }

        internal bool IsEInvoiceLayout()
        {
            return !string.IsNullOrEmpty(this.IdentityEInvoiceLayout);
        }

        internal bool IsSDILayout()
        {
            return isSDILayout;
        }
    }
}
