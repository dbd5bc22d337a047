/*
 * Turns the platform's invoice resources into the library's objects: ReceivedInvoice for the
 * recipient's (passive) listing, UploadedInvoiceState with its status history and SDI messages for
 * the sender's (active) side, and an Invoice to send into the request body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LorbeZo.EInvoicing.Receiving;
using LorbeZo.EInvoicing.Sending;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO.Translators
{
    /// <summary>
    /// Holds no state, and every translation builds new objects. The listing methods materialize
    /// their results with ToList, so each resource is mapped once even when the result is
    /// enumerated again.
    /// </summary>
    static class InvoiceResourceTranslator
    {
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Maps each invoice of one listing page to a ReceivedInvoice. receiptDate becomes
        /// ReceivedOn and lastTimestamp becomes LastTimestamp, both through ToLocalDateTime. The
        /// "yyyy-MM-dd" issueDate string goes through ToDateTime.
        /// </summary>
        internal static IEnumerable<ReceivedInvoice> TranslatePassiveResources(InvoiceResources resources)
        {
            return Embedded(resources).Select(r => new ReceivedInvoice
            {
                HubId = r.hubId,
                StatusName = r.statusName,
                LastTimestamp = r.lastTimestamp.ToLocalDateTime(),
                FileName = r.fileName,
                SdiId = r.sdiId,
                ReceivedOn = r.receiptDate.ToLocalDateTime(),
                DocumentNumber = r.documentNumber,
                IssueDate = r.issueDate.ToDateTime(),
                TransmitterId = r.transmitterId,
                SenderId = r.senderId,
                SenderName = r.senderName,
                RecipientId = r.recipientId,
                RecipientName = r.recipientName,
                FlowType = r.flowType
            }).ToList();
        }

        /// <summary>
        /// Method-group select over the page, so each element is built exactly as a single resource
        /// would be.
        /// </summary>
        internal static IEnumerable<UploadedInvoiceState> TranslateActiveResources(InvoiceResources resources)
        {
            return Embedded(resources).Select(TranslateActiveResource).ToList();
        }

        /// <summary>
        /// Builds one UploadedInvoiceState. A null statusHistory or sdiMessages becomes an empty
        /// collection, so callers can enumerate both without null checks. A null fileMetadata stays
        /// null.
        /// </summary>
        internal static UploadedInvoiceState TranslateActiveResource(InvoiceResource r)
        {
            var statusHistory = new StatusHistory();
            foreach (var status in r.statusHistory ?? new List<StatusResource>())
            {
                // Keeps the order of the platform's list. The raw long timestamp is copied without
                // conversion.
                statusHistory.Add(new Status
                {
                    Name = status.name,
                    Description = status.description,
                    Timestamp = status.timestamp,
                    Type = status.type,
                    ExtId = status.extId,
                    Code = status.code
                });
            }

            // The SdiMessage objects carry no content. The file bytes come only from
            // SdiMessagesDownloader.
            return new UploadedInvoiceState
            {
                HubId = r.hubId,
                DocumentNumber = r.documentNumber,
                IssueDate = r.issueDate.ToDateTime(),
                StatusHistory = statusHistory,
                FileMetadata = r.fileMetadata == null ? null : new FileMetadata
                {
                    Name = r.fileMetadata.name,
                    HubName = r.fileMetadata.hubName,
                    Hash = r.fileMetadata.hash,
                    Size = r.fileMetadata.size
                },
                FlowType = r.flowType,
                TransmitterId = r.transmitterId,
                SenderId = r.senderId,
                RecipientId = r.recipientId,
                ReceiptDate = r.receiptDate.ToLocalDateTime(),
                SdiDeliveryDate = r.sdiDeliveryDate.ToLocalDateTime(),
                SdiReceiptDate = r.sdiReceiptDate.ToLocalDateTime(),
                RecipientDeliveryDate = r.recipientDeliveryDate.ToLocalDateTime(),
                SdiId = r.sdiId,
                Active = r.active,
                IsSigned = r.signed,
                LastUpdateDate = r.lastTimestamp.ToLocalDateTime(),
                SdiMessages = (r.sdiMessages ?? new List<SdiMessageResource>()).Select(m => new SdiMessage
                {
                    HubId = m.hubId,
                    Type = m.type,
                    Description = m.description,
                    FileName = m.fileName,
                    SdiId = m.sdiId
                }).ToList()
            };
        }

        /// <summary>
        /// Builds the send body. Dates go through FormatDate, so an unset date is sent as null
        /// rather than as year one. The main file and each attachment go through TranslateFile.
        /// </summary>
        internal static SendInvoiceRequest TranslateInvoice(Invoice invoice)
        {
            return new SendInvoiceRequest
            {
                transmitterId = invoice.TransmitterId,
                senderId = invoice.SenderId,
                recipientId = invoice.RecipientId,
                id = invoice.Id,
                issueDate = FormatDate(invoice.IssueDate),
                flowType = invoice.FlowType,
                emailForCourtesyMessage = invoice.EmailForCourtesyMessage,
                digitalStorage = invoice.DigitalStorage == null ? null : new DigitalStorageResource
                {
                    invoiceTaxPeriod = invoice.DigitalStorage.InvoiceTaxPeriod,
                    invoiceIssueDate = FormatDate(invoice.DigitalStorage.InvoiceIssueDate)
                },
                file = TranslateFile(invoice.File),
                attachments = invoice.Attachments.Select(TranslateFile).ToList()
            };
        }

        /// <summary>
        /// A null file maps to a null resource rather than to an empty one.
        /// </summary>
        private static FileResource TranslateFile(File file)
        {
            return file == null ? null : new FileResource { name = file.Name, content = file.Content };
        }

        /// <summary>
        /// DateTime.MinValue, which is also default(DateTime), marks an unset date and gives null.
        /// Any other value keeps only its date part in the invariant "yyyy-MM-dd" form, so a time
        /// of day is dropped.
        /// </summary>
        private static string FormatDate(DateTime date)
        {
            return date == DateTime.MinValue ? null : date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A page whose JSON has no _embedded, or no invoices inside it, yields an empty sequence
        /// instead of throwing.
        /// </summary>
        private static IEnumerable<InvoiceResource> Embedded(InvoiceResources resources)
        {
            return resources._embedded?.invoices ?? new List<InvoiceResource>();
        }
    }
}
