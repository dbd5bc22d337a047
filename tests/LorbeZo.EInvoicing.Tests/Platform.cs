using System;
using System.Text;
using LorbeZo.EInvoicing;
using LorbeZo.EInvoicing.Sending;
using LorbeZo.Security;
using LorbeZoApi;
using Xunit;

namespace LorbeZo.EInvoicing.Tests
{
    /// <summary>
    /// One stand-in of the platform for every test, started in-process on 127.0.0.1. The receiver
    /// built from custom URLs takes its company overview endpoint from the production settings,
    /// so that setting points at the stand-in too.
    /// </summary>
    public sealed class Platform : IDisposable
    {
        private readonly LorbeZoApiServer server = new LorbeZoApiServer();

        public Platform()
        {
            Url = server.Start();
            Environment.SetEnvironmentVariable("LORBEZO_PRODUCTION_COMPANY_OVERVIEW_ENDPOINT", Url);
        }

        public string Url { get; }

        public static UserIdentity Identity(string token = "token") => new UserIdentity
        {
            Token = token,
            UserId = "user",
            ApplicationIdentity = new ApplicationIdentity { UserAgent = "tests", ApplicationCode = "TESTS", ApplicationVersion = "1.0" }
        };

        /// <summary>A company id of its own for each test, so tests don't see each other's invoices.</summary>
        public static string NewCompany() => "IT" + Guid.NewGuid().ToString("N").Substring(0, 11);

        public IInvoicesSender Sender(string company) => InvoicesSenderFactory.Create(Identity(), company, Url, Url);

        public UploadedInvoiceState Send(string senderId, string recipientId, string number = "1", IInvoicesSender through = null)
        {
            var invoice = new Invoice
            {
                TransmitterId = senderId,
                SenderId = senderId,
                RecipientId = recipientId,
                Id = number,
                IssueDate = new DateTime(2026, 3, 15),
                FlowType = "SDIPR",
                File = new File { Name = senderId + "_" + number + ".xml", Content = Encoding.UTF8.GetBytes("<FatturaElettronica>" + number + "</FatturaElettronica>") }
            };
            return (through ?? Sender(senderId)).SendInvoice(invoice);
        }

        public void Dispose() => server.Dispose();
    }

    [CollectionDefinition("Platform")]
    public class PlatformCollection : ICollectionFixture<Platform>
    {
    }
}
