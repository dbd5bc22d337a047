/*
 * Downloads an invoice's file, as it was sent, by its platform hub id.
 */
namespace LorbeZo.EInvoicing.Receiving
{
    public interface IInvoicesDownloader
    {
        DownloadedInvoiceFile DownloadInvoice(string hubId);
    }
}
