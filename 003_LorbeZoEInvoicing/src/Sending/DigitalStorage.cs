/*
 * Digital storage metadata for an invoice being sent: a tax period as an integer and the document
 * issue date.
 */
using System;

namespace LorbeZo.EInvoicing.Sending
{
    public class DigitalStorage
    {
        /// <summary>
        /// Gets or sets the period of tax relevance
        /// </summary>
        public int InvoiceTaxPeriod { get; set; }

        /// <summary>
        /// Gets or sets the document issue date
        /// </summary>
        public DateTime InvoiceIssueDate { get; set; }
    }
}
