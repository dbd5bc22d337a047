/*
 * Groups the transport data of a document: goods description, vehicle, reason, item count, unit,
 * gross and net weights, start date and carrier. COM clients reach it through ITransport, whose
 * members forward to the public auto-properties below, so both views share one set of values.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.Transport")]
    [ComVisible(true)]
    [Guid("91189E6D-6431-468C-A2FC-DE417FA5E67D")]
    [ComDefaultInterface(typeof(ITransport))]
    public class Transport: ITransport
    {
        string ITransport.GoodsDescription { get => GoodsDescription; set => GoodsDescription = value; }

        string ITransport.Vehicle { get => Vehicle; set => Vehicle = value; }

        string ITransport.Reason { get => Reason; set => Reason = value; }

        int ITransport.ItemsNumber { get => ItemsNumber; set => ItemsNumber = value; }

        string ITransport.UnitOfMeasurement { get => UnitOfMeasurement; set => UnitOfMeasurement = value; }

        decimal ITransport.GrossWeights { get => GrossWeights; set => GrossWeights = value; }

        decimal ITransport.NetWeights { get => NetWeights; set => NetWeights = value; }

        /// <summary>
        /// StartDate stays DateTime.MinValue until assigned, since a DateTime cannot be null.
        /// </summary>
        DateTime ITransport.StartDate { get => StartDate; set => StartDate = value; }

        Carrier ITransport.Carrier { get => Carrier; set => Carrier = value; }

        /// <summary>
        /// No property checks its value: NetWeights is not compared with GrossWeights, and
        /// ItemsNumber may be zero or negative.
        /// </summary>
        public string GoodsDescription { get; set; }
        public string Vehicle { get; set; }
        public string Reason { get; set; }
        public int ItemsNumber { get; set; }
        public string UnitOfMeasurement { get; set; }
        public decimal GrossWeights { get; set; }
        public decimal NetWeights { get; set; }
        public DateTime StartDate { get; set; }
        public Carrier Carrier { get; set; }
    }
}
