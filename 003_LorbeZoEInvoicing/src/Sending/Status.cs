/*
 * One entry in an invoice's status history. It carries a name, a description, a source type such
 * as HUB or SDI, codes, and a Unix timestamp in milliseconds; only this library creates and
 * changes it.
 */
using System;

namespace LorbeZo.EInvoicing.Sending
{
    /// <summary>
    /// Defines the invoice status attributes
    /// </summary>
    public class Status
    {
        internal Status()
        {
        }

        /// <summary>
        /// Gets the status name
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the status description
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets the unix timestamp related to the datetime when the status was set
        /// </summary>
        public long Timestamp { get; internal set; }

        /// <summary>
        /// Gets the status source type 
        /// </summary>
        /// <remarks>
        /// Typically 'HUB' or 'SDI' according to StatusSourceTypeConstants
        /// </remarks>
        public string Type { get; internal set; }
        
        /// <summary>
        /// Gets external status identifier
        /// </summary>
        public string ExtId { get; internal set; }

        /// <summary>
        /// Gets the status code
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets the timestamp of the status as DateTime structure
        /// </summary>
        public DateTime GetTimestampAsDateTime()
        {
            // A zero or negative Timestamp becomes DateTime.MinValue. Otherwise the millisecond
            // value is converted to local time.
            return Timestamp.ToLocalDateTime();
        }

        /// <summary>
        /// GetCurrentStatus calls this on the SDI status with the HUB status as source, so it
        /// changes the object kept in the history.
        /// </summary>
        internal void MergeFrom(Status sourceStatus)
        {
            if (string.IsNullOrEmpty(this.Description))
                this.Description = sourceStatus.Description;

            // Only an INVIATO source overwrites ExtId, even when that ExtId is null. Name, Type,
            // Code and Timestamp stay as they were.
            if (sourceStatus.Name == "INVIATO")
                this.ExtId = sourceStatus.ExtId;
        }
    }
}
