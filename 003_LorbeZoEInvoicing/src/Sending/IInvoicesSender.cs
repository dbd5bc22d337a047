/*
 * Sends invoices through the platform and reads back the states of the invoices sent.
 */
namespace LorbeZo.EInvoicing.Sending
{
    public interface IInvoicesSender
    {
        UploadedInvoiceState SendInvoice(Invoice invoice);

        UploadedInvoiceState[] GetInvoicesStates(ActiveInvoicesStatesSelectionCriteria selectionCriteria);
    }
}
