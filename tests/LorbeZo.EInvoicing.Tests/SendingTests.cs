/*
 * Checks the sending client against the shared platform. It covers the state returned by a send,
 * the listing of states filtered to one sender, how error answers turn into exceptions, and the
 * factory overload that takes its URLs from environment settings. Fresh company ids keep each
 * test's invoices apart on the one server.
 */
using System;
using System.Linq;
using System.Text;
using LorbeZo.EInvoicing.Plugins.ApiREST;
using LorbeZo.EInvoicing.Sending;
using LorbeZo.Security;
using Xunit;

namespace LorbeZo.EInvoicing.Tests
{
    [Collection("Platform")]
    public class SendingTests
    {
        private readonly Platform platform;

        public SendingTests(Platform platform)
        {
            this.platform = platform;
        }

        [Fact]
        public void SendingReturnsTheStateWithHubIdFileMetadataAndCurrentStatus()
        {
            string sender = Platform.NewCompany(), recipient = Platform.NewCompany() + "-01";

            // Platform.Send names the file "<sender>_42.xml" and sets its content to
            // "<FatturaElettronica>42</FatturaElettronica>". The metadata checks below rely on
            // both.
            var state = platform.Send(sender, recipient, "42");

            Assert.False(string.IsNullOrEmpty(state.HubId));
            Assert.Equal("42", state.DocumentNumber);
            Assert.Equal(new DateTime(2026, 3, 15), state.IssueDate);
            Assert.Equal(sender, state.SenderId);
            Assert.Equal(recipient, state.RecipientId);
            Assert.True(state.Active);
            Assert.Equal(sender + "_42.xml", state.FileMetadata.Name);
            // Size is the UTF-8 byte count of that content: 20 + 2 + 21 = 43.
            Assert.Equal(Encoding.UTF8.GetBytes("<FatturaElettronica>42</FatturaElettronica>").Length, state.FileMetadata.Size);
            // Only the hash length of 64 characters is checked, not its value.
            Assert.Equal(64, state.FileMetadata.Hash.Length);
            // Right after sending, the current status is a HUB one. Its name uses an underscore,
            // while its description uses a space.
            Assert.Equal("HUB", state.GetCurrentStatus().Type);
            Assert.Equal("IN_ELABORAZIONE", state.GetCurrentStatusName());
            Assert.Equal("IN ELABORAZIONE", state.GetCurrentStatusDescription());
        }

        [Fact]
        public void StatesComeBackForTheirSenderOnly()
        {
            string sender = Platform.NewCompany(), other = Platform.NewCompany(), recipient = Platform.NewCompany();
            var first = platform.Send(sender, recipient, "1");
            var second = platform.Send(sender, recipient, "2");
            platform.Send(other, recipient, "3");

            var states = platform.Sender(sender).GetInvoicesStates(new ActiveInvoicesStatesSelectionCriteria { SenderId = sender });

            // OrderBy on a bool puts false before true, so second goes last whatever order the
            // platform returns. The invoice sent by other must not appear at all.
            Assert.Equal(new[] { first.HubId, second.HubId }, states.Select(s => s.HubId).OrderBy(h => h == second.HubId));
            Assert.All(states, s => Assert.Equal(sender, s.SenderId));
            // Criteria without SenderId raise ArgumentException, a different type from the plain
            // Exception that server errors give.
            Assert.Throws<ArgumentException>(() => platform.Sender(sender).GetInvoicesStates(new ActiveInvoicesStatesSelectionCriteria()));
        }

        [Fact]
        public void AnErrorAnswerBecomesAnException()
        {
            string sender = Platform.NewCompany();

            // An invoice without a File is answered with 400.
            var noFile = Assert.Throws<Exception>(() => platform.Sender(sender).SendInvoice(new Invoice { SenderId = sender, RecipientId = "IT1" }));
            // An empty token is answered with 401 on any call, here a states query.
            var noToken = Assert.Throws<Exception>(() => InvoicesSenderFactory.Create(Platform.Identity(token: ""), sender, platform.Url, platform.Url)
                .GetInvoicesStates(new ActiveInvoicesStatesSelectionCriteria { SenderId = sender }));

            Assert.Equal("LorbeZo API error 400 (BadRequest): The invoice file is required", noFile.Message);
            // As on the receiving side, the numeric status is kept in Data["StatusCode"].
            Assert.Equal(400, noFile.Data["StatusCode"]);
            Assert.Equal("LorbeZo API error 401 (Unauthorized): Missing bearer token", noToken.Message);
        }

        [Fact]
        public void EnvironmentOverloadsTakeTheirUrlsFromTheSettings()
        {
            // The built-in Test URLs contain "-test." and the Production ones don't.
            Assert.Contains("-test.", new BaseB2BEndpoints(TargetEnvironmnetType.Test).BaseB2bReadEndpoint);
            Assert.DoesNotContain("-test.", new BaseB2BEndpoints(TargetEnvironmnetType.Production).BaseB2WriteEndpoint);
            // These two settings override the Test read and write URLs.
            string[] settings = { "LORBEZO_TEST_B2B_READ_ENDPOINT", "LORBEZO_TEST_B2B_WRITE_ENDPOINT" };
            try
            {
                foreach (string setting in settings)
                    Environment.SetEnvironmentVariable(setting, platform.Url);
                string sender = Platform.NewCompany();
                var invoicesSender = InvoicesSenderFactory.Create(Platform.Identity(), sender, TargetEnvironmnetType.Test);

                // The sender built from the settings is passed through, so the send goes through
                // the overridden URLs.
                var sent = platform.Send(sender, Platform.NewCompany(), through: invoicesSender);

                Assert.Equal(sent.HubId, invoicesSender.GetInvoicesStates(new ActiveInvoicesStatesSelectionCriteria { SenderId = sender }).Single().HubId);
            }
            finally
            {
                // Setting null deletes each variable, so tests that run later see the built-in
                // Test URLs again even when an assert fails.
                foreach (string setting in settings)
                    Environment.SetEnvironmentVariable(setting, null);
            }
        }
    }
}
