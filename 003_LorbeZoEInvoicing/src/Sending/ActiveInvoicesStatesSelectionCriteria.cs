/*
 * A filter for querying the states of sent invoices, by sender id and by a lower bound on the last
 * status change.
 */
using System;

namespace LorbeZo.EInvoicing.Sending
{
    public class ActiveInvoicesStatesSelectionCriteria
    {
         /// <summary>
        /// Gets or sets the sender id of invoices
        /// </summary>
        public string SenderId { get; set; }

        /// <summary>
        /// Gets or sets the last change date from of the invoice status
        /// </summary>
        /// <remarks>
        /// The last state change date within this range, both inclusive, is selected. Unix datetime format
        /// </remarks>
        public DateTime? LastStatusChangeDateFrom { get; set; }

        internal bool IsEmpty()
        {
            // Empty means there is no sender id and no usable date, and both null and
            // DateTime.MinValue count as unset. Example: criteria holding only a MinValue date are
            // empty.
            return string.IsNullOrEmpty(SenderId)
                && (!LastStatusChangeDateFrom.HasValue
                || LastStatusChangeDateFrom == DateTime.MinValue);
        }
    }    
}
