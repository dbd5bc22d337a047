/*
 * A downloaded invoice file tagged with its platform HubId; Name and Content come from File.
 */
namespace LorbeZo.EInvoicing
{
    /// <summary>
    /// Represents a downloaded file containing an invoice
    /// </summary>
    public class DownloadedInvoiceFile : File
    {
        public string HubId { get; private set; }

        public DownloadedInvoiceFile(string hubId)
        {
            HubId = hubId;
        }
    }
}
