// Against a running platform (by default the stand-in at http://127.0.0.1:5080, or the URL given
// as the first argument): one company sends an invoice to another, the recipient receives it and
// accepts it, and the sender reads its state back.
using System;
using System.Linq;
using System.Text;
using LorbeZo.EInvoicing;
using LorbeZo.EInvoicing.Receiving;
using LorbeZo.EInvoicing.Sending;
using LorbeZo.Security;

// The same URL is passed below as both the read and the write base endpoint, for the sender and
// for the receiver.
string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
var identity = new UserIdentity
{
    Token = "example-token",
    UserId = "example",
    ApplicationIdentity = new ApplicationIdentity { UserAgent = "LorbeZo.EInvoicing.Example", ApplicationCode = "EXAMPLE", ApplicationVersion = "1.0" }
};
const string senderId = "IT01234567890", recipientCompany = "IT09876543210", recipientId = recipientCompany + "-01";
// The time of day as HHmmss makes the document number and file name differ between runs made at
// different seconds of a day.
string number = DateTime.Now.ToString("HHmmss");

var sender = InvoicesSenderFactory.Create(identity, senderId, url, url);
var sent = sender.SendInvoice(new Invoice
{
    TransmitterId = senderId,
    SenderId = senderId,
    RecipientId = recipientId,
    Id = number,
    IssueDate = DateTime.Today,
    FlowType = "SDIPR",
    File = new File { Name = senderId + "_" + number + ".xml", Content = Encoding.UTF8.GetBytes("<FatturaElettronica/>") }
});
Console.WriteLine("Sent {0}: hub id {1}, {2}", sent.FileMetadata.Name, sent.HubId, sent.GetCurrentStatusDescription());

var receiver = InvoicesReceiverFactory.Create(identity, recipientCompany, url, url);
// Single throws unless exactly one CARICATO invoice received for recipientId has the hub id just
// returned, so the run stops if the sent invoice did not arrive.
var received = receiver.ReceiveInvoices(new ReceiveInvoicesSelectionCriteria { RecipientId = recipientId, StatusName = "CARICATO" })
    .Single(r => r.HubId == sent.HubId);
Console.WriteLine("Received {0} number {1} from {2}, status {3}", received.HubId, received.DocumentNumber, received.SenderId, received.StatusName);

// Acceptance comes before the sender's listing, so the state read back is expected to show it.
receiver.AcceptInvoice(received.HubId);
// Again, Single fails unless the sender's listing holds the invoice exactly once.
var state = sender.GetInvoicesStates(new ActiveInvoicesStatesSelectionCriteria { SenderId = senderId }).Single(s => s.HubId == sent.HubId);
Console.WriteLine("Sender's state after acceptance: {0}", state.GetCurrentStatusDescription());
foreach (var message in state.SdiMessages)
    Console.WriteLine("SDI message {0} {1}: {2}", message.Type, message.FileName, message.Description);
