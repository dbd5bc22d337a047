/*
 * Checks that a serializer made with plain: false returns marked text that decrypts to the XML the
 * plain serializer gives. It also checks that Encrypt and Decrypt round-trip accented letters and
 * the euro sign through IInvoiceFileEncryption, and that the marker counts only at the start of
 * the text.
 */
using DalveLio;
using DalveLio.DataObjects;
using Xunit;

namespace DalveLio.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void DefaultSerializerReturnsMarkedTextThatDecryptsToTheXml()
        {
            IFatturaPASerializer serializer = Invoices.CreateSerializer(plain: false);
            IFatturaPASerializer plain = Invoices.CreateSerializer();

            string encrypted = serializer.SerializeToXmlSdIPA(Invoices.CreateInvoice(), XmlSdIVersion.SDI12);
            string xml = plain.SerializeToXmlSdIPA(Invoices.CreateInvoice(), XmlSdIVersion.SDI12);

            Assert.StartsWith("@825L3:)", encrypted);
            Assert.DoesNotContain("FatturaElettronica", encrypted);
            Assert.Equal(xml, new InvoiceFileEncryption().Decrypt(encrypted));
        }

        [Fact]
        public void EncryptAndDecryptRoundTripThroughTheComInterface()
        {
            IInvoiceFileEncryption encryption = new InvoiceFileEncryption();
            const string text = "<Descrizione>Caffè e perché: 10 € più IVA</Descrizione>";

            string encrypted = encryption.Encrypt(text);

            Assert.StartsWith("@825L3:)", encrypted);
            // Substring(8) drops the eight-character marker, so the body itself must differ from
            // the input text.
            Assert.NotEqual(text, encrypted.Substring(8));
            Assert.Equal(text, encryption.Decrypt(encrypted));
        }

        [Fact]
        public void HasEncryptionIdentifierCodeLooksAtTheStartOnly()
        {
            var encryption = new InvoiceFileEncryption();

            Assert.True(encryption.HasEncryptionIdentifierCode("@825L3:)0A1B"));
            Assert.False(encryption.HasEncryptionIdentifierCode("<?xml version=\"1.0\"?>"));
            // The marker one character in, or only its first four characters, is not recognized.
            Assert.False(encryption.HasEncryptionIdentifierCode("x@825L3:)"));
            Assert.False(encryption.HasEncryptionIdentifierCode("@825"));
        }
    }
}
