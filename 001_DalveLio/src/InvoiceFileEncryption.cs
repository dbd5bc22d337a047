/*
 * Wraps TSCrypto for invoice XML. Encrypt puts a fixed marker in front of the cipher text, and
 * Decrypt strips that marker, when present, before decrypting. The COM interface forwards to the
 * same public methods, and HasEncryptionIdentifierCode lets callers test for the marker without
 * decrypting.
 */
using DalveLio.DataObjects;
using System;
using System.Runtime.InteropServices;

namespace DalveLio
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F5861C7-7728-4DED-A512-356161A93598")]
    [ProgId("DalveLio.DataObjects.InvoiceFileEncryption")]
    [ComDefaultInterface(typeof(IInvoiceFileEncryption))]
    public class InvoiceFileEncryption : IInvoiceFileEncryption
    {
        /// <summary>
        /// Eight characters, compared exactly against the start of the text; text written with one
        /// marker value is recognised only while this value stays the same.
        /// </summary>
        private const string EncryptionIdentifierCode = "@825L3:)";

        string IInvoiceFileEncryption.Encrypt(string xmlInvoiceToEncrypt)
        {
            return Encrypt(xmlInvoiceToEncrypt);
        }

        string IInvoiceFileEncryption.Decrypt(string encryptedXmlInvoice)
        {
            return Decrypt(encryptedXmlInvoice);
        }

        public bool HasEncryptionIdentifierCode(string xmlInvoice)
        {
            int xmlInvoiceStartIndex;
            return HasEncryptionIdentifierCode(xmlInvoice, out xmlInvoiceStartIndex);
        }

        private static bool HasEncryptionIdentifierCode(string xmlInvoice, out int xmlInvoiceStartIndex)
        {
            xmlInvoiceStartIndex = 0;
            if (xmlInvoice.Length >= EncryptionIdentifierCode.Length
                && xmlInvoice.Substring(0, EncryptionIdentifierCode.Length) == InvoiceFileEncryption.EncryptionIdentifierCode)
            {
                // Index of the marker's last character, 7 for the 8-character marker; Decrypt adds
                // 1, so the cipher text starts at index 8.
                xmlInvoiceStartIndex = EncryptionIdentifierCode.Length - 1;
                return true;
            }
            return false;
        }

        public string Encrypt(string xmlInvoiceToEncrypt)
        {
            string encrypted = TSCrypto.Encrypt(xmlInvoiceToEncrypt);
            encrypted = EncryptionIdentifierCode + encrypted;
            return encrypted;
        }

        public string Decrypt(string encryptedXmlInvoice)
        {
            int xmlInvoiceStartIndex;
            if (HasEncryptionIdentifierCode(encryptedXmlInvoice, out xmlInvoiceStartIndex))
            {
                // Text without the marker is passed to TSCrypto unchanged rather than rejected.
                encryptedXmlInvoice = encryptedXmlInvoice.Substring(xmlInvoiceStartIndex + 1);
            }
            string decrypted = TSCrypto.Decrypt(encryptedXmlInvoice);
            return decrypted;
        }

    }
}
