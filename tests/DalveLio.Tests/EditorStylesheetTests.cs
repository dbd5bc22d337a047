/*
 * Serializes a private-recipient invoice that carries a GARSAVO information document, once per SDI
 * version, and runs the XML through two editor stylesheets. The general stylesheet must render the
 * invoice as HTML without the GarsavoRelStd line, while the GARSAVO stylesheet must also show that
 * line.
 */
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using DalveLio;
using DalveLio.DataObjects;
using Xunit;

namespace DalveLio.Tests
{
    /// <summary>The editor's stylesheets, loaded from a file as the editor loads them, on invoices of both versions.</summary>
    public class EditorStylesheetTests
    {
        /// <summary>
        /// Loads the stylesheet from the editor folder under the current directory, passes no
        /// stylesheet arguments, and returns the transformed output as a string.
        /// </summary>
        private static string Transform(string stylesheet, string xml)
        {
            var transform = new XslCompiledTransform();
            transform.Load(Path.Combine("editor", stylesheet));
            using var writer = new StringWriter();
            using (var reader = XmlReader.Create(new StringReader(xml)))
                transform.Transform(reader, null, writer);
            return writer.ToString();
        }

        [Theory]
        [InlineData(XmlSdIVersion.SDI12, "FPR12")]
        [InlineData(XmlSdIVersion.SDI11, "1.1")]
        public void StylesheetsRenderTheInvoiceAsHtml(XmlSdIVersion version, string versione)
        {
            var serializer = Invoices.CreateSerializer();
            serializer.AddCodingMatch("GARSAVO", CodingTypes.PaymentMethod, "BB", "MP05", "Bonifico");
            var invoice = Invoices.CreateInvoice();
            invoice.Recipient.Code = "ABC123";
            invoice.GARSAVOInformationDocument = new GARSAVOInformationDocument { TypeDocument = AWSTypeDocument.Fattura };
            string xml = serializer.SerializeToXmlSdIPR(invoice, version);

            string html = Transform("fatturasdi_v1.2.xsl", xml);
            string garsavo = Transform("fatturasdi_v1.2_garsavo.xsl", xml);

            Assert.StartsWith("<html>", html);
            // The heading expects FPR12 for SDI12 and 1.1 for SDI11, the same values the
            // serializer tests read from the versione attribute.
            Assert.Contains("<h1>Fattura elettronica " + versione + "</h1>", html);
            Assert.Contains("<b>Alfa Srl", html);
            Assert.Contains("numero 15/A del 2026-03-15", html);
            Assert.Contains("<td>Consulenza</td>", html);
            Assert.DoesNotContain("GarsavoRelStd", html);
            Assert.Contains("<td>Consulenza</td>", garsavo);
            Assert.Contains("GarsavoRelStd: Versione #Garsavo0100#", garsavo);
        }
    }
}
