/*
 * Exercises the receiving side against the shared in-process platform. Invoices are first sent
 * with Platform.Send, then listed, accepted, rejected, downloaded or summarised through the
 * receiver, company overview, downloader and SDI message factories. Each test makes fresh company
 * ids, and the receiving recipient id is the company id plus "-01", so tests running against one
 * server see only their own invoices. Results are matched through the HubId that sending returned.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using LorbeZo.EInvoicing.Receiving;
using LorbeZo.EInvoicing.Sending;
using Xunit;

namespace LorbeZo.EInvoicing.Tests
{
    /// <summary>
    /// xUnit hands the same Platform instance to every class in this collection, through the
    /// constructor.
    /// </summary>
    [Collection("Platform")]
    public class ReceivingTests
    {
        private readonly Platform platform;

        public ReceivingTests(Platform platform)
        {
            this.platform = platform;
        }

        /// <summary>
        /// A new receiver is built on each call, with the default identity and the platform URL for
        /// both of its endpoints.
        /// </summary>
        private IInvoicesReceiver Receiver(string company) => InvoicesReceiverFactory.Create(Platform.Identity(), company, platform.Url, platform.Url);

        [Fact]
        public void ReceivingMoreInvoicesThanOnePageReturnsThemAll()
        {
            string sender = Platform.NewCompany(), company = Platform.NewCompany(), recipient = company + "-01";
            // 23 sends are meant to exceed one page of results. Assert.Equal compares sequences in
            // order, so the listing must be complete and in sending order.
            var sent = Enumerable.Range(1, 23).Select(n => platform.Send(sender, recipient, n.ToString()).HubId).ToList();

            var received = Receiver(company).ReceiveInvoices(new ReceiveInvoicesSelectionCriteria { RecipientId = recipient, StatusName = "CARICATO" });

            Assert.Equal(sent, received.Select(r => r.HubId));
            var first = received[0];
            // Tuples compare element by element, so one assert checks four fields of the first
            // invoice.
            Assert.Equal((sender, recipient, "1", "SDIPR"), (first.SenderId, first.RecipientId, first.DocumentNumber, first.FlowType));
            Assert.Equal(new DateTime(2026, 3, 15), first.IssueDate);
            Assert.True(first.IsSdiFlow());
        }

        [Fact]
        public void LastStatusChangeDateFromListsOnlyLaterChanges()
        {
            string company = Platform.NewCompany(), recipient = company + "-01";
            platform.Send(Platform.NewCompany(), recipient, "1");
            // The pauses put the first send strictly before the cut-off and the second strictly
            // after it, so neither can share the cut-off's timestamp.
            Thread.Sleep(5);
            var criteria = new ReceiveInvoicesSelectionCriteria { RecipientId = recipient, LastStatusChangeDateFrom = DateTime.Now };

            // Only the first invoice exists and it changed before the cut-off, so the list is
            // empty.
            Assert.Empty(Receiver(company).ReceiveInvoices(criteria));
            Thread.Sleep(5);
            var later = platform.Send(Platform.NewCompany(), recipient, "2");

            // Both invoices have the same recipient, yet only the one sent after the cut-off is
            // listed.
            Assert.Equal(new[] { later.HubId }, Receiver(company).ReceiveInvoices(criteria).Select(r => r.HubId));
            // The overview for the same cut-off flags only the passive (received) side, since this
            // company sent nothing.
            var overview = CompanyOverviewsFactory.Create(Platform.Identity(), company, platform.Url).GetCompanyOverview(company, criteria.LastStatusChangeDateFrom.Value);
            Assert.True(overview.ThereArePassiveInvoicesModified);
            Assert.False(overview.ThereAreActiveInvoicesModified);
            Assert.True(overview.PassiveInvoicesTimestamp > criteria.LastStatusChangeDateFrom.Value);
        }

        [Fact]
        public void AcceptAndRejectShowForBothPartiesAndInTheNotifications()
        {
            string sender = Platform.NewCompany(), company = Platform.NewCompany(), recipient = company + "-01";
            var accepted = platform.Send(sender, recipient, "1");
            var rejected = platform.Send(sender, recipient, "2");
            var receiver = Receiver(company);

            // The first invoice is accepted and the second is rejected with a reason, which is
            // checked in the notification below.
            receiver.AcceptInvoice(accepted.HubId);
            receiver.RejectInvoice(rejected.HubId, "Importo errato");

            // A cut-off far in the past lets both invoices through, whatever their change times.
            var listed = receiver.ReceiveInvoices(new ReceiveInvoicesSelectionCriteria { RecipientId = recipient, LastStatusChangeDateFrom = new DateTime(2000, 1, 1) });
            // The receiver's list uses the forms ACCETTATO/RIFIUTATO, while the sender's states
            // below use ACCETTATA/RIFIUTATA.
            Assert.Equal("ACCETTATO", listed.Single(r => r.HubId == accepted.HubId).StatusName);
            Assert.Equal("RIFIUTATO", listed.Single(r => r.HubId == rejected.HubId).StatusName);

            var states = platform.Sender(sender).GetInvoicesStates(new ActiveInvoicesStatesSelectionCriteria { SenderId = sender });
            Assert.Equal("ACCETTATA", states.Single(s => s.HubId == accepted.HubId).GetCurrentStatusDescription());
            var rejectedState = states.Single(s => s.HubId == rejected.HubId);
            Assert.Equal("RIFIUTATA", rejectedState.GetCurrentStatusDescription());
            Assert.True(rejectedState.HasSdiMessages());
            // Only the rejection produces an SDI message, of type "NE".
            Assert.Equal("NE", rejectedState.SdiMessages.Single().Type);

            var notifications = SdiMessagesDownloaderFactory.Create(Platform.Identity(), sender, platform.Url).DownloadSdiMessages(rejected.HubId);
            var notification = notifications.Single();
            Assert.Equal((rejected.HubId, "NE"), (notification.InvoiceHubId, notification.Type));
            // The rejection reason ends the description, and the raw content is UTF-8 XML carrying
            // the outcome element.
            Assert.EndsWith("Importo errato", notification.Description);
            Assert.Contains("<Esito>EC02</Esito>", Encoding.UTF8.GetString(notification.Content));
            // An invoice that is already rejected can't be accepted afterwards.
            Assert.Throws<Exception>(() => receiver.AcceptInvoice(rejected.HubId));
        }

        [Fact]
        public void DownloadReturnsTheFileAsSent()
        {
            string sender = Platform.NewCompany();
            var sent = platform.Send(sender, Platform.NewCompany(), "7");

            // The downloader is built for the sending company, which can fetch its own file by
            // HubId.
            var file = InvoicesDownloaderFactory.Create(Platform.Identity(), sender, platform.Url, platform.Url).DownloadInvoice(sent.HubId);

            Assert.Equal(sent.HubId, file.HubId);
            Assert.Equal(sender + "_7.xml", file.Name);
            // The bytes are exactly those Platform.Send encoded for number "7".
            Assert.Equal("<FatturaElettronica>7</FatturaElettronica>", Encoding.UTF8.GetString(file.Content));
        }

        [Fact]
        public void UnknownHubIdGivesAnException()
        {
            string company = Platform.NewCompany();

            // Assert.Throws<Exception> matches only the exact Exception type, so the client has to
            // throw plain Exception here, not a subclass.
            var download = Assert.Throws<Exception>(() => InvoicesDownloaderFactory.Create(Platform.Identity(), company, platform.Url, platform.Url).DownloadInvoice("missing"));
            var accept = Assert.Throws<Exception>(() => Receiver(company).AcceptInvoice("missing"));

            // The message format is "LorbeZo API error <code> (<status name>): <server message>".
            Assert.Equal("LorbeZo API error 404 (NotFound): Invoice not found: missing", download.Message);
            // The status code is kept in Data as an int, so it compares equal to 404.
            Assert.Equal(404, accept.Data["StatusCode"]);
        }
    }
}
