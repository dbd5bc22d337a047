/*
 * Holds the transport details of an invoice as a COM object. A COM client reads and writes the
 * ITransport members, and each one forwards to the public auto-property of the same name, so
 * managed code and COM share one set of values. Nothing here validates or derives a value, so each
 * value stays exactly as set.
 */
using System;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// With ClassInterfaceType.None and ComDefaultInterface, COM sees only ITransport. The Guid and
    /// ProgId identify the class to registered clients, so changing either breaks clients that
    /// create it by those ids.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("91189E6D-6431-468C-A2FC-DE417FA5E67D")]
    [System.Runtime.InteropServices.ClassInterface(
        System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(
        typeof(ITransport))]
    [System.Runtime.InteropServices.ProgId("DalveLio.DataObjects.Transport")]
    public class Transport : ITransport
    {
        /// <summary>
        /// Leaves every field at its default: the strings and ReturnedAddress are null, ItemsNumber
        /// and both weights are zero, and StartDate is default(DateTime).
        /// </summary>
        public Transport()
        {
            // No operations
        }

        #region ITransport Members

        string ITransport.GoodsDescription
        {
            get
            {
                return GoodsDescription;
            }
            set
            {
                GoodsDescription = value;
            }
        }

        string ITransport.Vehicle
        {
            get
            {
                return Vehicle;
            }
            set
            {
                Vehicle = value;
            }
        }
        string ITransport.Reason
        {
            get
            {
                return Reason;
            }
            set
            {
                Reason = value;
            }
        }

        int ITransport.ItemsNumber
        {
            get
            {
                return ItemsNumber;
            }
            set
            {
                ItemsNumber = value;
            }
        }

        string ITransport.UnitOfMeasurement
        {
            get
            {
                return UnitOfMeasurement;
            }
            set
            {
                UnitOfMeasurement = value;
            }
        }

        /// <summary>
        /// The weights cross COM with the default decimal marshalling, unlike
        /// REAEnrollment.PaidUpCapital, which is marshalled as Currency.
        /// </summary>
        decimal ITransport.GrossWeights
        {
            get
            {
                return GrossWeights;
            }
            set
            {
                GrossWeights = value;
            }
        }

        decimal ITransport.NetWeights
        {
            get
            {
                return NetWeights;
            }
            set
            {
                NetWeights = value;
            }
        }

        /// <summary>
        /// StartDate is not nullable, so a start date that was never set reads back as
        /// default(DateTime) rather than as missing.
        /// </summary>
        DateTime ITransport.StartDate
        {
            get
            {
                return StartDate;
            }
            set
            {
                StartDate = value;
            }
        }
        Carrier ITransport.Carrier {
            get {
                return this.Carrier;
            }
            set {
                this.Carrier = value;
            }
        }
        /// <summary>
        /// No ReturnedAddress is created here, unlike the Office a Subject creates for itself. A
        /// client must assign one before filling in its fields.
        /// </summary>
        ReturnedAddress ITransport.ReturnedAddress {
            get {
                return this.ReturnedAddress;
            }
            set {
                this.ReturnedAddress = value;
            }
        }
        #endregion
        public string GoodsDescription { get; set; }
        public string Vehicle { get; set; }
        public string Reason { get; set; }
        public int ItemsNumber { get; set; }
        public string UnitOfMeasurement { get; set; }
        public decimal GrossWeights { get; set; }
        public decimal NetWeights { get; set; }
        public DateTime StartDate { get; set; }
        public Carrier Carrier { get; set; }
        public ReturnedAddress ReturnedAddress { get; set; }
    }
}
