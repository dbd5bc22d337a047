/*
 * Holds a reference to a delivery note (number, optional serial and date) together with the
 * invoice row numbers it covers, and makes it creatable from COM through IDeliveryNoteReference.
 * The explicit interface members forward to the public properties, so COM callers and .NET code
 * read and write the same values. CalculateNumber joins number and serial into one text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("6365B447-ADDA-4D4E-9414-F8023FC824C2"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IDeliveryNoteReference)),
        ProgId("DalveLio.DataObjects.DeliveryNodeReference")
    ]
    public class DeliveryNoteReference : IDeliveryNoteReference
    {
        /// <summary>
        /// Created in the constructor and only appended to, so RowNumbers is never null. It keeps
        /// insertion order and accepts duplicates and nulls.
        /// </summary>
        private List<string> rowNumbers;
        public DeliveryNoteReference()
        {
            this.rowNumbers = new List<string>();
        }

        public String Number { get; set; }
        public String Serial { get; set; }
        public DateTime Date { get; set; }

        public void AddRowNumber(string rowNumber)
        {
            this.rowNumbers.Add(rowNumber);
        }

        public IEnumerable<string> RowNumbers
        {
            get { return rowNumbers; }
        }

        /// <summary>
        /// Appends the serial after a slash: Number "125" with Serial "A" gives "125/A". A null or
        /// empty Serial returns Number unchanged, and a null Number with Serial "A" gives "/A".
        /// </summary>
        internal String CalculateNumber()
        {
            var number = this.Number;
            if (!string.IsNullOrEmpty(this.Serial))
            {
                number +=  "/" + this.Serial;
            }
            return number;
        }


        string IDeliveryNoteReference.Number
        {
            set
            {
                this.Number = value;
            }
            get
            {
                return this.Number;
            }
        }

        string IDeliveryNoteReference.Serial
        {
            set
            {
                this.Serial = value;
            }
            get
            {
                return this.Serial;
            }
        }

        DateTime IDeliveryNoteReference.Date
        {
            set
            {
                this.Date = value;
            }
            get
            {
                return this.Date;
            }
        }

        void IDeliveryNoteReference.AddRowNumber(string rowNumber)
        {
            AddRowNumber(rowNumber);
        }
    }
}
