/*
 * Builds one serializer loaded with a fixed set of coding matches, and one fully filled invoice,
 * for tests to combine. The two methods don't call each other, but the invoice uses the local
 * codes "ORD", "FT" and "BB", which are keys registered by CreateSerializer, so the two must be
 * changed together. The invoice's nested parts are never assigned here, only written field by
 * field, so the code relies on Invoice creating them itself. SetLocation fills both addresses the
 * same way.
 */
using System;
using DalveLio;
using DalveLio.DataObjects;

namespace DalveLio.Tests
{
    /// <summary>
    /// Builds the serializer and the invoices the tests share, the way a COM caller fills them:
    /// codings first, then an Invoice whose parts are set in place.
    /// </summary>
    internal static class Invoices
    {
        /// <summary>Plain leaves encryption off; otherwise the serializer keeps its defaults.</summary>
        public static IFatturaPASerializer CreateSerializer(bool plain = true)
        {
            // Encryption is written only when plain is true; with plain false the property keeps
            // whatever the constructor set.
            IFatturaPASerializer serializer = new FatturaPASerializer();
            if (plain)
                serializer.Encryption = false;
            // Each match is registered under "PA" and pairs a local code (third argument) with a
            // code and a description. CreateInvoice uses "ORD", "FT" and "BB" as its local codes.
            serializer.AddCodingMatch("PA", CodingTypes.FiscalRegime, "ORD", "RF01", "Ordinario");
            serializer.AddCodingMatch("PA", CodingTypes.DocumentType, "FT", "TD01", "Fattura");
            serializer.AddCodingMatch("PA", CodingTypes.VATNature, "ESC", "N4", "Esente");
            serializer.AddCodingMatch("PA", CodingTypes.PaymentMethod, "BB", "MP05", "Bonifico");
            return serializer;
        }

        /// <summary>
        /// The amounts agree with each other: one row of 2 × 50 = 100 taxable, 22% tax on that
        /// gives 22, and 100 + 22 = 122 is both TotalAmount and the single payment's Amount.
        /// </summary>
        public static Invoice CreateInvoice()
        {
            var invoice = new Invoice
            {
                SendingProgressiveNumber = "00001",
                AssetsCode = "ORD",
                DocumentDate = new DateTime(2026, 3, 15),
                DocumentNumber = "15",
                DocumentSerial = "A",
                TotalAmount = 122m,
            };
            // DocumentType and Currency are written through without being created here. "FT" is
            // the local code matched to the document type in CreateSerializer.
            invoice.DocumentType.Code = "FT";
            invoice.DocumentType.Description = "Vendita";
            invoice.Currency.Acronym = "€";

            // Of its office address, the transmitter only gets a country code. Sender and
            // recipient get full addresses.
            invoice.Transmitter.FiscalCode = "01234567890";
            invoice.Transmitter.VatTaxId = "01234567890";
            invoice.Transmitter.Office.Location.CountryISOCode = "IT";

            invoice.Sender.CountryISOCode = "IT";
            invoice.Sender.VatTaxId = "01234567890";
            invoice.Sender.FiscalCode = "01234567890";
            invoice.Sender.CompanyName = "Alfa Srl";
            // SetLocation stores the values as given, so the lower-case province reaches the
            // invoice unchanged.
            SetLocation(invoice.Sender.Office.Location, "Via Roma 1", "20100", "Milano", "mi");

            invoice.Recipient.Code = "UFY9MH";
            invoice.Recipient.CountryISOCode = "IT";
            invoice.Recipient.VatTaxId = "09876543210";
            invoice.Recipient.FiscalCode = "09876543210";
            invoice.Recipient.CompanyName = "Comune di Beta";
            SetLocation(invoice.Recipient.Office.Location, "Piazza Duomo 2", "00100", "Roma", "RM");

            // TotalAmount 100 equals Quantity 2 × Price 50. TaxRate and TaxCode match the summary
            // added next.
            invoice.AddRowDetail(new RowDetail
            {
                RowType = RowDetailTypes.GoodsAndServices,
                RowNumber = 1,
                Description = "Consulenza",
                Quantity = 2,
                Price = 50,
                TotalAmount = 100m,
                TaxRate = 22m,
                TaxCode = "22",
            });
            // There is one summary for the one tax rate the rows use: 22% on a taxable 100 gives
            // 22.
            invoice.AddSummary(new Summary { TaxRate = 22m, TaxCode = "22", TaxableAmount = 100m, TaxAmount = 22m });

            // Payment is replaced with a new object before any detail is added to it.
            invoice.Payment = new Payment { PaymentCondition = PaymentConditions.PaymentInFull };
            // Amount 122 covers the whole TotalAmount, in line with PaymentInFull. "BB" is the
            // local payment code matched in CreateSerializer.
            invoice.Payment.AddPaymentDetail(new PaymentDetail
            {
                TypeCode = "BB",
                ExpirationDate = new DateTime(2026, 4, 15),
                Amount = 122m,
                IBAN = "IT60X0542811101000000123456",
            });
            return invoice;
        }

        /// <summary>
        /// Fills a Location that already exists, in place. CountryISOCode is always "IT" here,
        /// whatever the other arguments are.
        /// </summary>
        private static void SetLocation(Location location, string address, string cap, string city, string province)
        {
            location.Address = address;
            location.CAP = cap;
            location.City = city;
            location.Province = province;
            location.CountryISOCode = "IT";
        }
    }
}
