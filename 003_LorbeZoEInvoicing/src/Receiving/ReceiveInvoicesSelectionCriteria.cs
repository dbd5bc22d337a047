/*
 * A filter for receiving invoices. The recipient id is required, and results can be narrowed by a
 * last status change date, a status name, or both.
 */
using System;

namespace LorbeZo.EInvoicing.Receiving
{
    public class ReceiveInvoicesSelectionCriteria
    {
        /// <summary>
        /// Gets or sets the owner's id (e.g. recipient company tax code)
        /// </summary>
        public string RecipientId { get; set; }

        /// <summary>
        /// Gets or sets the last change date from of the invoice status
        /// </summary>
        /// <remarks>
        /// The last state change date within this range, both inclusive, is selected. Unix datetime format
        /// </remarks>
        public DateTime? LastStatusChangeDateFrom { get; set; }

        /// <summary>
        /// Gets or sets the status name according to the notification 
        /// </summary>
        /// <remarks>
        /// E.g. Generata, Acquisita, Corrispondenza non trovata, Spedita, Consegnata, Accettata per decorrenza termini, Accettata, Rifiutata, Scartata, Caricata, ...
        /// It represents the gState internal attribute
        /// </remarks>
        public string StatusName { get; set; }

        internal bool IsValid()
        {
            // Inside the parentheses && binds tighter than ||, so valid means a recipient plus
            // either a real date or a status name. Example: a recipient with a MinValue date and
            // no status name is invalid.
            return !string.IsNullOrEmpty(RecipientId)
                && (LastStatusChangeDateFrom != null && LastStatusChangeDateFrom != DateTime.MinValue
                || !string.IsNullOrEmpty(StatusName));
        }

        internal bool IsSelectionByLastChangesFrom()
        {
            // True for any date, MinValue included, and this is what makes the receiver run its
            // change check first.
            return LastStatusChangeDateFrom.HasValue;
        }
    }
}
