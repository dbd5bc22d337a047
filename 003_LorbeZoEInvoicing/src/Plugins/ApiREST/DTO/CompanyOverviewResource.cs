/*
 * A company's overview as the platform gives it; timestamps in milliseconds since the Unix epoch.
 */
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    /// <summary>
    /// The lower-case property names match the JSON keys, so deserialization maps them without
    /// renaming.
    /// </summary>
    internal class CompanyOverviewResource
    {
        public string itemId { get; set; }
        public string taxId { get; set; }
        public bool activeInvoicesModified { get; set; }
        public bool passiveInvoicesModified { get; set; }
        public bool rejectedInvoicesModified { get; set; }
        /// <summary>
        /// Each of the three timestamps is a long and stays 0 when its key is missing.
        /// </summary>
        public long activeInvoicesTimestamp { get; set; }
        public long passiveInvoicesTimestamp { get; set; }
        public long rejectedInvoicesTimestamp { get; set; }

        /// <summary>
        /// Any JSON that does not fit this shape surfaces as whatever the Json serializer does on
        /// failure.
        /// </summary>
        public static CompanyOverviewResource FromJson(string json)
        {
            return SerializerFactory<CompanyOverviewResource>.Create(SerializerType.Json).Deserialize(json);
        }
    }
}
