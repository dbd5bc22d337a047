/*
 * Downloads the SDI notification files of an invoice.
 */
namespace LorbeZo.EInvoicing
{
    public interface ISdiMessagesDownloader
    {
        DownloadedSdiMessageFile[] DownloadSdiMessages(string invoiceHubId);
    }
}
