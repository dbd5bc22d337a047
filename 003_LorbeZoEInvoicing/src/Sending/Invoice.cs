/*
 * Describes an invoice to be sent: the parties' ids, document data, flow type, optional digital
 * storage metadata and courtesy email, plus the invoice File and its attachments. Attachments can
 * be added only through AddAttachment, because the public property exposes the private list only
 * as an IEnumerable.
 */
using System;
using System.Collections.Generic;

namespace LorbeZo.EInvoicing.Sending
{
    public class Invoice
    {
        /// <summary>
        /// The Id of the e-invoicing platform to which the invoice will be sent
        /// </summary>
        public string TransmitterId { get; set; }

        /// <summary>
        /// Gets or sets the vat number of the invoice sender
        /// </summary>
        public string SenderId { get; set; }

        /// <summary>
        /// Gets or sets the vat number of the invoice recipient
        /// </summary>
        public string RecipientId { get; set; }

        /// <summary>
        ///  Gets or sets the document number
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///  Gets or sets the issue date
        /// </summary>
        public DateTime IssueDate { get; set; }

        /// <summary>
        /// Gets or sets the file object information
        /// </summary>
        public File File { get; set; }

        /// <summary>
        ///  Gets the attachments collection
        /// </summary>
        public IEnumerable< File> Attachments { get { return attachments; } }

        /// <summary>
        /// The list is created with the instance, so Attachments is never null; an invoice without
        /// attachments yields an empty sequence.
        /// </summary>
        private List< File> attachments = new List< File>();

        /// <summary>
        ///  Gets or sets the flow type
        /// </summary>        
        public string FlowType { get; set; }

        /// <summary>
        ///  Gets or sets the invoice digital storage metadata
        /// </summary>        
        public DigitalStorage DigitalStorage { get; set; }

        /// <summary>
        ///  Gets or sets the email for courtesy message
        /// </summary>        
        public string EmailForCourtesyMessage { get; set; }

        /// <summary>
        /// Add the specified attachment to the list
        /// </summary>
        public void AddAttachment(File file)
        {
            // There is no null or duplicate check. The same File, or a null, can be added, and it
            // appears in Attachments in the order added.
            attachments.Add(file);
        }
    }
}
