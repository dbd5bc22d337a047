/*
 * Identifies a delivery note by number, serial and date and collects a list of row numbers. Rows
 * are appended through AddRowNumber from .NET or COM and are read back as the internal list
 * itself. CalculateNumber combines the number and the serial into one string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6365B447-ADDA-4D4E-9414-F8023FC824C2")]
    [ProgId("DalveLio.DataObjects.DeliveryNodeReference")]
    [ComDefaultInterface(typeof(IDeliveryNoteReference))]
    public class DeliveryNoteReference : IDeliveryNoteReference
    {
        /// <summary>
        /// Created in the constructor, so RowNumbers is never null, only empty.
        /// </summary>
        private List<string> rowNumbers;

        public DeliveryNoteReference()
        {
            rowNumbers = new List<string>();
        }

        public string Number { get; set; }

        public string Serial { get; set; }

        public DateTime Date { get; set; }

        public void AddRowNumber(string rowNumber)
        {
            rowNumbers.Add(rowNumber);
        }

        /// <summary>
        /// Returns the backing list itself, so enumeration sees rows added later, and adding a row
        /// while enumerating would throw.
        /// </summary>
        public IEnumerable<string> RowNumbers
        {
            get
            {
                return rowNumbers;
            }
        }

        /// <summary>
        /// Adds '/' and the serial only when Serial is non-empty: "123" and "A" give "123/A", and
        /// an empty Serial gives "123". Unlike RelatedDocumentReference.CalculateDocumentId there
        /// is no length limit, and a null Number with Serial "A" gives "/A".
        /// </summary>
        internal string CalculateNumber()
        {
            string number = this.Number;
            if (!String.IsNullOrEmpty(this.Serial))
            {
                number += "/" + this.Serial;
            }
            return number;
        }

        #region COM

        string IDeliveryNoteReference.Number
        {
            get
            {
                return Number;
            }
            set
            {
                Number = value;
            }
        }

        string IDeliveryNoteReference.Serial
        {
            get
            {
                return Serial;
            }
            set
            {
                Serial = value;
            }
        }

        DateTime IDeliveryNoteReference.Date
        {
            get
            {
                return Date;
            }
            set
            {
                Date = value;
            }
        }
   
        void IDeliveryNoteReference.AddRowNumber(string rowNumber)
        {
            AddRowNumber(rowNumber);
        }
        #endregion
    }
}
