/*
 * Holds an order code and a quantity for a COM client. The explicit IWorkOrder members forward to
 * the public auto-properties, so .NET and COM share one pair of values.
 */
namespace DalveLio.DataObjects
{
    using System.Runtime.InteropServices;

    [Guid("B0FE1B6A-9554-4185-96DE-9E8873C6BF53")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IWorkOrder))]
    [ProgId("DalveLio.DataObjects.WorkOrder")]
    [ComVisible(true)]
    public class WorkOrder : IWorkOrder
    {
        #region IWorkOrder Members

        string IWorkOrder.Code
        {
            get
            {
                return this.Code;
            }
            set
            {
                this.Code = value;
            }
        }

        /// <summary>
        /// Quantity is stored with no check, so zero or negative amounts are kept as given.
        /// </summary>
        decimal IWorkOrder.Quantity
        {
            get
            {
                return this.Quantity;
            }
            set
            {
                this.Quantity = value;
            }
        }
        #endregion

        /// <summary>
        /// Codice ordine
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Ottiene o imposta la quantità dell’ordine
        /// </summary>
        /// <value>Quantità dell’ordine.</value>
        public decimal Quantity
        {
            get;
            set;
        }
    }
}
