/*
 * Common base for document references. It holds their identifiers and a list of invoice row
 * numbers, and builds a document id from the number and the serial.
 */
using System;
using System.Collections.Generic;

namespace DalveLio.DataObjects
{
    public class RelatedDocumentReference
    {
        private List<string> invoiceRowNumbers;

        public RelatedDocumentReference()
        {
            invoiceRowNumbers = new List<string>();
        }

        public string Number { get; set; }

        public string RowNumber { get; set; }
        
        public string Serial { get; set; }

        public DateTime Date { get; set; }

        public string CUP { get; set; }

        public string CIG { get; set; }

        public void AddInvoiceRowNumber(string rowNumber)
        {
            invoiceRowNumbers.Add(rowNumber);
        }

        public IEnumerable<string> InvoiceRowNumbers
        {
            get
            {
                return invoiceRowNumbers;
            }
        }

        /// <summary>
        /// Returns null when Number is null or empty. Otherwise it joins Number, "/" and Serial
        /// (when Serial is present) and keeps the first 20 characters. Example: an 18-character
        /// number with Serial "AB" makes 21 characters, so the last serial character is dropped.
        /// </summary>
        internal string CalculateDocumentId()
        {
            if (String.IsNullOrEmpty(this.Number))
            {
                return null;
            }

            string idDocumento = this.Number;
            if (!String.IsNullOrEmpty(this.Serial))
            {
                idDocumento += "/" + this.Serial;
            }

            if (idDocumento.Length > 20)
            {
                idDocumento = idDocumento.Substring(0, 20);
            }
            return idDocumento;
        }
    }
}
