/*
 * Describes one SDI notification tied to an invoice, as exposed through
 * UploadedInvoiceState.SdiMessages. The internal setters mean only this library fills it, and no
 * field is validated, so any of them may be null.
 */
namespace LorbeZo.EInvoicing
{
    public class SdiMessage
    {
        /// <summary>
        /// Id of the invoice to which the notification is associated 
        /// </summary>
        public string HubId { get; internal set; }

        /// <summary>
        /// Type of the SDI notification (e.g. NS, MT, EC02, ...)
        /// </summary>
        public string Type { get; internal set; }

        /// <summary>
        /// Notification description
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Name of the file containing the notification
        /// </summary>
        public string FileName { get; internal set; }

        /// <summary>
        /// Notification id univocally identifies it
        /// </summary>
        public string SdiId { get; internal set; }
    }
}
