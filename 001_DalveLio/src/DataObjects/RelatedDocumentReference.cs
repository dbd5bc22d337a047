/*
 * Describes one referenced document together with the invoice rows it covers, and builds a short
 * identifier from its number and serial.
 */
using System;
using System.Collections.Generic;

namespace DalveLio.DataObjects
{
    public class RelatedDocumentReference
    {
        private readonly List<string> invoiceRowNumbers;
        public RelatedDocumentReference()
        {
            invoiceRowNumbers = new List<string>();
        }

        public string Number { get; set; }

        public string RowNumber { get; set; }

        public string Serial { get; set; }

        public DateTime Date { get; set; }

        public string CUP { get; set; }

        public string ConventionOrderCode { get; set; }

        public string CIG { get; set; }

        public void AddInvoiceRowNumber(string rowNumber)
        {
            invoiceRowNumbers.Add(rowNumber);
        }

        public IEnumerable<string> InvoiceRowNumbers
        {
            get { return invoiceRowNumbers; }
        }

        /// <summary>
        /// Returns null when Number is null or empty. Otherwise it joins Number and Serial with "/"
        /// and cuts the result to 20 characters. For example, Number "123" and Serial "A" give
        /// "123/A", and a 25-character result keeps only its first 20.
        /// </summary>
        internal string CalculateDocumentId()
        {
            if (string.IsNullOrEmpty(Number))
            {
                return null;
            }

            string result = Number;
            if (!string.IsNullOrEmpty(Serial))
            {
                result = result + "/" + Serial;
            }
            if (result.Length > 20)
            {
                result = result.Substring(0, 20);
            }
            return result;
        }
    }
}
