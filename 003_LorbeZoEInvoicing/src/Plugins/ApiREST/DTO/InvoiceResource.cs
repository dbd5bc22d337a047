/*
 * One invoice as the platform describes it, for its sender (active) or its recipient (passive).
 * Dates are "yyyy-MM-dd" strings, instants are milliseconds since the Unix epoch.
 */
using System.Collections.Generic;
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    /// <summary>
    /// The same shape serves the passive listing, the active listing and a single active invoice.
    /// Each caller reads only the fields it needs.
    /// </summary>
    internal class InvoiceResource
    {
        public string hubId { get; set; }
        public string documentNumber { get; set; }
        public string issueDate { get; set; }
        public string flowType { get; set; }
        public string transmitterId { get; set; }
        public string senderId { get; set; }
        public string senderName { get; set; }
        public string recipientId { get; set; }
        public string recipientName { get; set; }
        public string fileName { get; set; }
        public string sdiId { get; set; }
        public string statusName { get; set; }
        /// <summary>
        /// Nullable, so a missing key stays null, unlike signed, which falls back to false.
        /// </summary>
        public bool? active { get; set; }
        public bool signed { get; set; }
        /// <summary>
        /// The five instant fields are longs and default to 0 when absent. The translator passes
        /// each one through ToLocalDateTime.
        /// </summary>
        public long receiptDate { get; set; }
        public long sdiDeliveryDate { get; set; }
        public long sdiReceiptDate { get; set; }
        public long recipientDeliveryDate { get; set; }
        public long lastTimestamp { get; set; }
        /// <summary>
        /// Null when the key is absent. The translator keeps the null rather than building empty
        /// metadata.
        /// </summary>
        public FileMetadataResource fileMetadata { get; set; }
        /// <summary>
        /// The list stays null when the key is absent. The translator replaces a null with an empty
        /// list.
        /// </summary>
        public List<StatusResource> statusHistory { get; set; }
        public List<SdiMessageResource> sdiMessages { get; set; }

        public static InvoiceResource FromJson(string json)
        {
            return SerializerFactory<InvoiceResource>.Create(SerializerType.Json).Deserialize(json);
        }
    }

    /// <summary>
    /// Describes the stored invoice file: its name, the name it has on the hub, its hash and its
    /// size.
    /// </summary>
    internal class FileMetadataResource
    {
        public string name { get; set; }
        public string hubName { get; set; }
        public string hash { get; set; }
        public long size { get; set; }
    }

    internal class StatusResource
    {
        public string name { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Copied unchanged into Status.Timestamp, with no conversion to DateTime, unlike the
        /// invoice's own instants.
        /// </summary>
        public long timestamp { get; set; }
        public string type { get; set; }
        public string extId { get; set; }
        public string code { get; set; }
    }
}
