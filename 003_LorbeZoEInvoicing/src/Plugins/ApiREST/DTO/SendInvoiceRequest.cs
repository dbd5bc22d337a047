/*
 * The body that sends an invoice: its parties, document data, flow type, digital storage data,
 * courtesy email, the invoice file and its attachments.
 */
using System.Collections.Generic;
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    internal class SendInvoiceRequest
    {
        public string transmitterId { get; set; }
        public string senderId { get; set; }
        public string recipientId { get; set; }
        public string id { get; set; }
        public string issueDate { get; set; }
        public string flowType { get; set; }
        public string emailForCourtesyMessage { get; set; }
        public DigitalStorageResource digitalStorage { get; set; }
        public FileResource file { get; set; }
        public List<FileResource> attachments { get; set; }

        public string ToJson()
        {
            return SerializerFactory<SendInvoiceRequest>.Create(SerializerType.Json).Serialize(this);
        }
    }

    internal class DigitalStorageResource
    {
        public int invoiceTaxPeriod { get; set; }
        public string invoiceIssueDate { get; set; }
    }
}
