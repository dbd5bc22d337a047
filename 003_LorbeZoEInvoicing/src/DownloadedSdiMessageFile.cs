/*
 * Carries one downloaded SDI notification: the invoice id, message id, type and description given
 * to the constructor, plus the file Name and Content inherited from File.
 */
namespace LorbeZo.EInvoicing
{
    /// <summary>
    /// Represents a downloaded file containing an SDI message
    /// </summary>
    public class DownloadedSdiMessageFile : File
    {
        /// <summary>
        /// Only the four notification fields are set here. Name and Content stay null until they
        /// are assigned through the public setters inherited from File.
        /// </summary>
        public DownloadedSdiMessageFile(string invoiceHubId, string messageId, string type, string description)
        {
            InvoiceHubId = invoiceHubId;
            MessageId = messageId;
            Type = type;
            Description = description;
        }

        /// <summary>
        /// Id of the invoice to which the notification is associated 
        /// </summary>
        public string InvoiceHubId { get; private set; }

        /// <summary>
        /// Notification id univocally identifies it
        /// </summary>
        public string MessageId { get; private set; }

        /// <summary>
        /// Type of the SDI notification (e.g. NS, MT, EC02, ...)
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Notification description
        /// </summary>
        public string Description { get; private set; }
    }
}
