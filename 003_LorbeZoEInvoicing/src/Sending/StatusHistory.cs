/*
 * An ordered list of an invoice's statuses, kept in the order they were added.
 */
using System.Collections.Generic;

namespace LorbeZo.EInvoicing.Sending
{
    public class StatusHistory
    {
        private List<Status> statuses = new List<Status>();

        public void Add(Status status)
        {
            statuses.Add(status); 
        }

        /// <summary>
        /// Gets historical date status collection
        /// </summary>
        public IEnumerable<Status> Statuses
        {
            get
            {
                // Returns the live list, not a copy. UploadedInvoiceState takes the last entry of
                // a type as current, so insertion order matters.
                return statuses;
            }
        }
    }
}
