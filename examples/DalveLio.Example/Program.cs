// Fills one invoice to a public administration, serializes it for SdI 1.2 and prints the file
// name, the XML and any validation messages.
using System;
using DalveLio;
using DalveLio.DataObjects;

IFatturaPASerializer serializer = new FatturaPASerializer();
// Encryption is turned off so that the string printed below is the XML itself.
serializer.Encryption = false;
// Each match maps a code used on the invoice to the SdI code for sector PA. The serializer tests
// show that a code with no match makes serialization throw.
serializer.AddCodingMatch("PA", CodingTypes.FiscalRegime, "ORD", "RF01", "Regime ordinario");
serializer.AddCodingMatch("PA", CodingTypes.DocumentType, "FT", "TD01", "Fattura");
serializer.AddCodingMatch("PA", CodingTypes.PaymentMethod, "BB", "MP05", "Bonifico");

var invoice = new Invoice
{
    SendingProgressiveNumber = "00001",
    AssetsCode = "ORD",
    DocumentDate = new DateTime(2026, 3, 15),
    DocumentNumber = "15",
    TotalAmount = 122m,
};
invoice.DocumentType.Code = "FT";
invoice.Currency.Acronym = "€";
invoice.Transmitter.FiscalCode = "01234567890";
invoice.Transmitter.VatTaxId = "01234567890";
invoice.Transmitter.Office.Location.CountryISOCode = "IT";

invoice.Sender.CountryISOCode = "IT";
invoice.Sender.VatTaxId = "01234567890";
invoice.Sender.FiscalCode = "01234567890";
invoice.Sender.CompanyName = "Alfa Srl";
var senderLocation = invoice.Sender.Office.Location;
senderLocation.Address = "Via Roma 1";
senderLocation.CAP = "20100";
senderLocation.City = "Milano";
senderLocation.Province = "MI";
senderLocation.CountryISOCode = "IT";

invoice.Recipient.Code = "UFY9MH";
invoice.Recipient.CountryISOCode = "IT";
invoice.Recipient.FiscalCode = "80012345678";
invoice.Recipient.CompanyName = "Comune di Beta";
var recipientLocation = invoice.Recipient.Office.Location;
recipientLocation.Address = "Piazza Duomo 2";
recipientLocation.CAP = "00100";
recipientLocation.City = "Roma";
recipientLocation.Province = "RM";
recipientLocation.CountryISOCode = "IT";

// Worked totals: 2 at 50 gives the line amount of 100, and the 22% summary adds 22. 100 plus 22 is
// the 122 of TotalAmount and of the single payment detail.
invoice.AddRowDetail(new RowDetail
{
    RowType = RowDetailTypes.GoodsAndServices,
    RowNumber = 1,
    Description = "Consulenza",
    Quantity = 2,
    Price = 50,
    TotalAmount = 100m,
    TaxRate = 22m,
});
invoice.AddSummary(new Summary { TaxRate = 22m, TaxableAmount = 100m, TaxAmount = 22m });
invoice.Payment = new Payment { PaymentCondition = PaymentConditions.PaymentInFull };
invoice.Payment.AddPaymentDetail(new PaymentDetail { TypeCode = "BB", ExpirationDate = new DateTime(2026, 4, 15), Amount = 122m });

string xml = serializer.SerializeToXmlSdIPA(invoice, XmlSdIVersion.SDI12);

// Per the serializer tests, the name joins the transmitter's country code, its VAT id (or its
// fiscal code when the VAT id is null), an underscore and the progressive, so here it is
// IT01234567890_00001.xml.
Console.WriteLine(serializer.BuildFileName(invoice));
Console.WriteLine(xml);
// Schema errors do not throw: they are collected in ValidationMessages during the serialization
// above.
foreach (string message in serializer.ValidationMessages)
    Console.WriteLine(message);
Console.WriteLine(serializer.ValidationMessages.Length + " validation messages");
