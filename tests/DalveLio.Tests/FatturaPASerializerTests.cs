/*
 * Checks the invoice serializer end to end. Most tests build a serializer and an invoice with the
 * shared Invoices helpers and change only what they test. They then serialize for a PA or private
 * recipient in a SdI version, read the XML back with LINQ to XML and inspect ValidationMessages.
 * Schema breaches come back as messages. Missing coding matches, missing file-name parts and the
 * EFattura format throw System.Exception with an Italian message.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DalveLio;
using DalveLio.DataObjects;
using Xunit;

// The serializer test counts the assemblies that XmlSerializer generates, so no other test runs beside it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalveLio.Tests
{
    public class FatturaPASerializerTests
    {
        /// <summary>
        /// This is the namespace expected on the root of version 1.2 documents. Elements below the
        /// root are looked up by local name with no namespace, so those checks pass only while the
        /// children are written unqualified.
        /// </summary>
        private static readonly XNamespace Ns12 = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2";

        [Fact]
        public void PaInvoiceForSdi12IsFpa12WithNoMessages()
        {
            var serializer = Invoices.CreateSerializer();

            var xml = XDocument.Parse(serializer.SerializeToXmlSdIPA(Invoices.CreateInvoice(), XmlSdIVersion.SDI12));

            Assert.Empty(serializer.ValidationMessages);
            Assert.Equal(Ns12 + "FatturaElettronica", xml.Root.Name);
            Assert.Equal("FPA12", (string)xml.Root.Attribute("versione"));
            Assert.Equal("FPA12", xml.Descendants("FormatoTrasmissione").Single().Value);
            Assert.Equal("UFY9MH", xml.Descendants("CodiceDestinatario").Single().Value);
            Assert.Equal("15/A", xml.Descendants("Numero").Single().Value);
            Assert.Equal("EUR", xml.Descendants("Divisa").Single().Value);
            // Provincia appears for both parties; First takes the earliest in document order,
            // which the test expects to be the sender's MI.
            Assert.Equal("MI", xml.Descendants("Provincia").First().Value);
            // Quantities, prices and rates are expected with two decimals: 2 becomes 2.00 and 50
            // becomes 50.00.
            Assert.Equal("2.00", xml.Descendants("Quantita").Single().Value);
            Assert.Equal("50.00", xml.Descendants("PrezzoUnitario").Single().Value);
            Assert.Equal("22.00", xml.Descendants("DatiRiepilogo").Single().Element("AliquotaIVA").Value);
            Assert.Equal("MP05", xml.Descendants("ModalitaPagamento").Single().Value);
        }

        /// <summary>
        /// SDI121 keeps the version 1.2 namespace and FPR12. SDI11 switches to the older namespace,
        /// with SDI11 as format and 1.1 as versione. The recipient code is six characters for SDI11
        /// and seven otherwise.
        /// </summary>
        [Theory]
        [InlineData(XmlSdIVersion.SDI121, "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2", "FPR12")]
        [InlineData(XmlSdIVersion.SDI11, "http://www.fatturapa.gov.it/sdi/fatturapa/v1.1", "SDI11")]
        public void PrivateRecipientInvoiceFollowsItsVersion(XmlSdIVersion version, string ns, string format)
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.Recipient.Code = version == XmlSdIVersion.SDI11 ? "ABC123" : "ABCDEFG";
            // A withholding tax of 20 at 20% with reason A is expected back as CausalePagamento,
            // and the 1.5 discount as Importo 1.50.
            invoice.WithholdingTax.AmountValue = 20m;
            invoice.WithholdingTax.PercentageValue = 20m;
            invoice.WithholdingTax.ReasonPayment = "A";
            invoice.AddDiscountIncrease(new DiscountIncrease { Amount = 1.5m });

            var xml = XDocument.Parse(serializer.SerializeToXmlSdIPR(invoice, version));

            Assert.Empty(serializer.ValidationMessages);
            Assert.Equal(XName.Get("FatturaElettronica", ns), xml.Root.Name);
            Assert.Equal(format, xml.Descendants("FormatoTrasmissione").Single().Value);
            Assert.Equal(version == XmlSdIVersion.SDI11 ? "1.1" : "FPR12", (string)xml.Root.Attribute("versione"));
            Assert.Equal("A", xml.Descendants("CausalePagamento").Single().Value);
            Assert.Equal("1.50", xml.Descendants("ScontoMaggiorazione").Single().Element("Importo").Value);
        }

        /// <summary>
        /// A recipient code that is too long and a missing CAP do not throw. The test expects an
        /// ERROR message naming CodiceDestinatario, and a message whose XmlPath joins element names
        /// with -&gt; down to the sender's Sede.
        /// </summary>
        [Fact]
        public void InvoiceBreakingTheSchemaGivesMessages()
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.Recipient.Code = "TOO-LONG-CODE";
            invoice.Sender.Office.Location.CAP = null;

            serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12);

            Assert.Contains(serializer.ValidationMessages, m => m.StartsWith("ERROR: ") && m.Contains("CodiceDestinatario"));
            Assert.Contains(serializer.ValidationMessages, m => m.Contains("XmlPath: FatturaElettronica->FatturaElettronicaHeader->CedentePrestatore->Sede"));
        }

        /// <summary>
        /// The added row sets no TaxRate and a TaxCode the test expects to give no nature. The
        /// message must begin with the invoice number and end with the row number; its middle is
        /// not checked.
        /// </summary>
        [Fact]
        public void ZeroRateLineWithoutNatureGivesItsMessage()
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.AddRowDetail(new RowDetail { RowType = RowDetailTypes.GoodsAndServices, RowNumber = 2, Description = "Bollo", Price = 2, TotalAmount = 2m, TaxCode = "UNKNOWN" });

            serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12);

            Assert.Contains(serializer.ValidationMessages, m => m.StartsWith("Fattura numero 15/A del ")
                && m.EndsWith("sulla riga di dettaglio n. 2 con aliquota IVA pari a zero deve essere presente il campo Natura"));
        }

        /// <summary>
        /// With TaxCode ESC, the test expects Natura N4 on both the added line and the added
        /// summary, and the summary's TaxDescription in RiferimentoNormativo.
        /// </summary>
        [Fact]
        public void ZeroRateLineWithNatureIsWrittenWithIt()
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.AddRowDetail(new RowDetail { RowType = RowDetailTypes.GoodsAndServices, RowNumber = 2, Description = "Esente", Price = 2, TotalAmount = 2m, TaxCode = "ESC" });
            invoice.AddSummary(new Summary { TaxCode = "ESC", TaxableAmount = 2m, TaxDescription = "Esente art. 10" });

            var xml = XDocument.Parse(serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12));

            Assert.Empty(serializer.ValidationMessages);
            Assert.Equal("N4", xml.Descendants("DettaglioLinee").Last().Element("Natura").Value);
            var summary = xml.Descendants("DatiRiepilogo").Last();
            Assert.Equal("N4", summary.Element("Natura").Value);
            Assert.Equal("Esente art. 10", summary.Element("RiferimentoNormativo").Value);
        }

        /// <summary>
        /// The same serializer writes two invoices, the forced one first: N2.1 is cut to N2 under
        /// ForceEncodingsVer1_2, then N2.1 is kept unchanged. A cut that leaked into the serializer
        /// would show in the second call.
        /// </summary>
        [Fact]
        public void NatureCutForVersion12StaysWithThatInvoice()
        {
            var serializer = Invoices.CreateSerializer();
            serializer.AddCodingMatch("PA", CodingTypes.VATNature, "N21", "N2.1", "Non soggetta");
            string Natura(bool forceVersion12)
            {
                var invoice = Invoices.CreateInvoice();
                invoice.ForceEncodingsVer1_2 = forceVersion12;
                invoice.AddRowDetail(new RowDetail { RowType = RowDetailTypes.GoodsAndServices, RowNumber = 2, Description = "Art. 7", Price = 2, TotalAmount = 2m, TaxCode = "N21" });
                return XDocument.Parse(serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12)).Descendants("DettaglioLinee").Last().Element("Natura").Value;
            }

            Assert.Equal("N2", Natura(true));
            Assert.Equal("N2.1", Natura(false));
        }

        /// <summary>
        /// The first serialization runs before counting, so any assembly XmlSerializer generates
        /// for SDI12 already exists. A second serializer instance must then add no dynamic
        /// assembly.
        /// </summary>
        [Fact]
        public void SerializerForAVersionIsGeneratedOnceForAllInstances()
        {
            int Generated() => AppDomain.CurrentDomain.GetAssemblies().Count(a => a.IsDynamic);
            Invoices.CreateSerializer().SerializeToXmlSdIPA(Invoices.CreateInvoice(), XmlSdIVersion.SDI12);
            int before = Generated();

            Invoices.CreateSerializer().SerializeToXmlSdIPA(Invoices.CreateInvoice(), XmlSdIVersion.SDI12);

            Assert.Equal(before, Generated());
        }

        /// <summary>
        /// AddBatchDetail is called through IRowDetail with no expiry date, and reading the batch
        /// through IBatchDetail must give DateTime.MinValue.
        /// </summary>
        [Fact]
        public void BatchWithoutExpiryDateReadsAsNoDateThroughCom()
        {
            IRowDetail row = new RowDetail();
            row.AddBatchDetail("L1", 2m);

            IBatchDetail batch = ((RowDetail)row).BatchDetails.Single();

            Assert.Equal(DateTime.MinValue, batch.ExpiryDate);
        }

        /// <summary>
        /// BuildFileName uses the VAT id first and falls back to the fiscal code once the VAT id is
        /// null. Both names keep the IT prefix and the 00001 progressive.
        /// </summary>
        [Fact]
        public void BuildFileNameJoinsCountryIdAndProgressive()
        {
            IFatturaPASerializer serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();

            Assert.Equal("IT01234567890_00001.xml", serializer.BuildFileName(invoice));
            invoice.Transmitter.VatTaxId = null;
            invoice.Transmitter.FiscalCode = "RSSMRA80A01H501U";
            Assert.Equal("ITRSSMRA80A01H501U_00001.xml", serializer.BuildFileName(invoice));
        }

        /// <summary>
        /// Each invoice lacks one part, and each case throws System.Exception with its own message.
        /// An empty country code counts as missing, both ids must be null to fail, and a null
        /// progressive fails too.
        /// </summary>
        [Fact]
        public void BuildFileNameRejectsEachMissingPart()
        {
            IFatturaPASerializer serializer = Invoices.CreateSerializer();

            var noCountry = Invoices.CreateInvoice();
            noCountry.Transmitter.Office.Location.CountryISOCode = "";
            Assert.Equal("Il campo sigla nazione non può essere nullo", Assert.Throws<Exception>(() => serializer.BuildFileName(noCountry)).Message);

            var noId = Invoices.CreateInvoice();
            noId.Transmitter.VatTaxId = null;
            noId.Transmitter.FiscalCode = null;
            Assert.Equal("Il campo partita IVA e Codice fiscale non possono essere entrambi nulli", Assert.Throws<Exception>(() => serializer.BuildFileName(noId)).Message);

            var noProgressive = Invoices.CreateInvoice();
            noProgressive.SendingProgressiveNumber = null;
            Assert.Equal("Il progressivo di invio non può essere nullo", Assert.Throws<Exception>(() => serializer.BuildFileName(noProgressive)).Message);
        }

        /// <summary>
        /// Each unmatched code is expected to throw System.Exception whose message names the
        /// failing step and the code: XX for the fiscal regime, NC for the document type, and RB
        /// for the payment method in sector PA.
        /// </summary>
        [Fact]
        public void CodesWithoutACodingMatchFailAsTheCodeSays()
        {
            var serializer = Invoices.CreateSerializer();

            var regime = Invoices.CreateInvoice();
            regime.AssetsCode = "XX";
            Assert.Equal("FillCedentePrestatore: non è stato possibile decodificare il Regime fiscale - Codice XX",
                Assert.Throws<Exception>(() => serializer.SerializeToXmlSdIPA(regime, XmlSdIVersion.SDI12)).Message);

            var documentType = Invoices.CreateInvoice();
            documentType.DocumentType.Code = "NC";
            Assert.Equal("FillBody: non è stato possibile decodificare la Tipologia documento - Codice NC",
                Assert.Throws<Exception>(() => serializer.SerializeToXmlSdIPA(documentType, XmlSdIVersion.SDI12)).Message);

            var payment = Invoices.CreateInvoice();
            payment.Payment.AddPaymentDetail(new PaymentDetail { TypeCode = "RB", Amount = 1m });
            Assert.Equal("AddDatiPagamento: corrispondenza non trovata per settore PA - tipologia Modalità pagamento - codice RB",
                Assert.Throws<Exception>(() => serializer.SerializeToXmlSdIPA(payment, XmlSdIVersion.SDI12)).Message);
        }

        [Fact]
        public void EFatturaIsNoLongerHandled()
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.Payment = null;

            // The expected message names ValidateXmlAgainstSchema as the step that refuses the
            // EFattura format.
            var ex = Assert.Throws<Exception>(() => serializer.SerializeToXmlEFattura(invoice, XmlSdIVersion.SDI12, XmlEFatturaVersion.TS0100));

            Assert.Equal("ValidateXmlAgainstSchema: il formato EFattura non è più gestito", ex.Message);
        }

        /// <summary>
        /// With a GARSAVO information document, the test expects an extra detail line numbered 2,
        /// after the invoice's single row. Its AltriDatiGestionali texts take the form label
        /// #code#, with BB written as Bonifico #MP05# through the GARSAVO match added above.
        /// </summary>
        [Fact]
        public void GarsavoInvoiceWritesItsAdditionalManagementData()
        {
            var serializer = Invoices.CreateSerializer();
            serializer.AddCodingMatch("GARSAVO", CodingTypes.PaymentMethod, "BB", "MP05", "Bonifico");
            var invoice = Invoices.CreateInvoice();
            invoice.GARSAVOInformationDocument = new GARSAVOInformationDocument { TypeDocument = AWSTypeDocument.Fattura };
            invoice.Discount2 = 3m;
            invoice.PaymentDiscount = 2m;
            invoice.RowDetails.Single().RowAmountType = RowAmountType.NetAmount;

            var xml = XDocument.Parse(serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12));

            var info = xml.Descendants("DettaglioLinee").Last();
            Assert.Equal("2", info.Element("NumeroLinea").Value);
            string Text(string tipoDato) => info.Elements("AltriDatiGestionali").Single(a => a.Element("TipoDato").Value == tipoDato).Element("RiferimentoTesto").Value;
            Assert.Equal("Informazioni documento #ID#", Text("ASWTRiga"));
            Assert.Equal("Versione #Garsavo0100#", Text("GarsavoRelStd"));
            Assert.Equal("Fattura #TPD01#", Text("GarsavoTipoDoc"));
            Assert.Equal("Bonifico #MP05#", Text("GarsavoTipoPag"));
            // The GarsavoSconMag entries of the first detail line are expected in order as 1.00,
            // then 2.00, after Discount2 and PaymentDiscount are set.
            var headerDiscounts = xml.Descendants("DettaglioLinee").First().Elements("AltriDatiGestionali")
                .Where(a => a.Element("TipoDato").Value == "GarsavoSconMag").Select(a => a.Element("RiferimentoNumero").Value);
            Assert.Equal(new[] { "1.00", "2.00" }, headerDiscounts);
        }

        /// <summary>
        /// A null recipient code is written as seven zeros, and the PEC goes into PECDestinatario,
        /// with no validation message.
        /// </summary>
        [Fact]
        public void RecipientWithoutCodeGetsZerosAndItsPec()
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.Recipient.Code = null;
            invoice.Recipient.PEC = "beta@pec.example.it";

            var xml = XDocument.Parse(serializer.SerializeToXmlSdIPR(invoice, XmlSdIVersion.SDI12));

            Assert.Equal("0000000", xml.Descendants("CodiceDestinatario").Single().Value);
            Assert.Equal("beta@pec.example.it", xml.Descendants("PECDestinatario").Single().Value);
            Assert.Empty(serializer.ValidationMessages);
        }

        [Fact]
        public void DiscountsReferencesAndTextsFollowTheirRules()
        {
            var serializer = Invoices.CreateSerializer();
            var invoice = Invoices.CreateInvoice();
            invoice.Sender.CompanyName = "Alfa\u0001 Srl";
            // A discount with rate -5 is expected as type MG with percentage 5.00, and the typed
            // MG amount of 3 as Importo 3.00, in the order added.
            invoice.AddDiscountIncrease(new DiscountIncrease { TaxRate = -5m });
            invoice.AddDiscountIncrease(new DiscountIncrease { Type = "MG", Amount = 3m });
            var row = invoice.RowDetails.Single();
            // The 26-letter reference is expected to be cut to its first 20 letters, A to T. The
            // row's Discount1 of 10 is expected as an SC discount of 10.00.
            row.ReferenceAdministration = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            row.Discount1 = 10m;

            var xml = XDocument.Parse(serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12));

            Assert.Empty(serializer.ValidationMessages);
            Assert.Equal("Alfa Srl", xml.Descendants("CedentePrestatore").Descendants("Denominazione").Single().Value);
            var header = xml.Descendants("DatiGeneraliDocumento").Single().Elements("ScontoMaggiorazione").ToList();
            Assert.Equal(new[] { "MG", "5.00" }, new[] { header[0].Element("Tipo").Value, header[0].Element("Percentuale").Value });
            Assert.Equal(new[] { "MG", "3.00" }, new[] { header[1].Element("Tipo").Value, header[1].Element("Importo").Value });
            var line = xml.Descendants("DettaglioLinee").Single();
            Assert.Equal("ABCDEFGHIJKLMNOPQRST", line.Element("RiferimentoAmministrazione").Value);
            Assert.Equal("SC", line.Element("ScontoMaggiorazione").Element("Tipo").Value);
            Assert.Equal("10.00", line.Element("ScontoMaggiorazione").Element("Percentuale").Value);
        }
    }
}
