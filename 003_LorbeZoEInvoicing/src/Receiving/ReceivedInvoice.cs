/*
 * A received invoice as this library reports it, with ids, status name, dates, and sender and
 * recipient details; the internal setters mean only the library fills it. IsSdiFlow tells whether
 * FlowType is one of the two SDI flow codes. GetRecipientIdWithoutOfficeSuffix strips the part
 * after the last dash of a recipient id, and the receiver uses the result to query the company
 * overview.
 */
using System;

namespace LorbeZo.EInvoicing.Receiving
{
    public class ReceivedInvoice
    {
        /// <summary>
        /// Gets the itemId used for the invoice hub registration
        /// </summary>
        public string HubId { get; internal set; }

        /// <summary>
        /// Gets the name of the last status
        /// </summary>
        /// <remarks>
        /// E.g. Generata, Acquisita, Corrispondenza non trovata, Spedita, Consegnata, Accettata per decorrenza termini, Accettata, Rifiutata, Scartata, Caricata, ...
        /// It represents the gState internal attribute
        /// </remarks>
        public string StatusName { get; internal set; }

        /// <summary>
        /// Gets the last last timestamp
        /// </summary>
        public DateTime LastTimestamp { get; internal set; }

        /// <summary>
        /// Gets the name of the file containing the e-invoicing
        /// </summary>
        public string FileName { get; internal set; }

        /// <summary>
        /// Gets the SDI interchange file name of the e-invoicing
        /// </summary>
        public string SdiId { get; internal set; }

        /// <summary>
        /// Gets the date and time of reception by the e-invoicing platform
        /// </summary>
        public DateTime ReceivedOn { get; internal set; }

        /// <summary>
        /// Gets the progressive identifier of the invoice
        /// </summary>
        public string DocumentNumber { get; internal set; }

        /// <summary>
        /// Gets the issue date of the invoice
        /// </summary>
        public DateTime IssueDate { get; internal set; }

        /// <summary>
        /// Gets the e-invoicing platform id from which the invoice has been sent
        /// </summary>
        public string TransmitterId { get; internal set; }

        /// <summary>
        /// Gets the tax code of the sender as present in the e-invoice
        /// </summary>
        public string SenderId { get; internal set; }

        /// <summary>
        /// Gets the name of the sender as present in the e-invoice
        /// </summary>
        public string SenderName { get; internal set; }

        /// <summary>
        /// Gets the vat number of the invoice recipient
        /// </summary>
        public string RecipientId { get; internal set; }

        /// <summary>
        /// Gets the name of the recipient as present in the e-invoice
        /// </summary>
        public string RecipientName { get; internal set; }

        /// <summary>
        /// Gets the flow type used to send the invoice
        /// </summary>
        public string FlowType { get; internal set; }

        /// <summary>
        /// Indicates if the invoice flow is through Sds
        /// </summary>
        public bool IsSdiFlow()
        {
            // An exact, case-sensitive match on SDIPR or SDIPA; a null FlowType gives false.
            return FlowType == 
                "SDIPR" 
                || FlowType == "SDIPA";
        }

        public static string GetRecipientIdWithoutOfficeSuffix(string recipientId)
        {
            // A null or empty id gives null rather than an empty string.
            if (string.IsNullOrEmpty(recipientId))
                return null;

            // The last dash is used, so only the final segment is dropped: A-B-C gives A-B.
            int index = recipientId.LastIndexOf("-");
            // A dash at index 0 does not count as a separator, so -X returns null, just like an id
            // without any dash.
            if (index > 0)
            {
                return recipientId.Substring(0, index);
            }

            // Returns null here, not the original id, so callers get null for ids without a suffix
            // and must handle it.
            return null;
        }
    }
}
