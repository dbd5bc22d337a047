/*
 * Lists the invoices a company received (passive invoices) and gives the recipient's outcome on
 * each: accepted, or rejected with a reason.
 */
namespace LorbeZo.EInvoicing.Receiving
{
    public interface IInvoicesReceiver
    {
        ReceivedInvoice[] ReceiveInvoices(ReceiveInvoicesSelectionCriteria selectionCriteria);

        void AcceptInvoice(string hubId);

        void RejectInvoice(string hubId, string reason);
    }
}
