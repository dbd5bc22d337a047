/*
 * Describes one batch (lot) of a detail line: a code, a quantity and an optional expiry date. .NET
 * code sees the expiry date as nullable, while the IBatchDetail members give COM a plain DateTime.
 * The two views therefore differ only in how a missing date is handled.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Rappresenta i dettagli della partita (lotto)
    /// </summary>
    [Guid("D4E36549-5706-42B1-98FC-9292FB5E1F16")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IBatchDetail))]
    [ProgId("DalveLio.DataObjects.BatchDetail")]
    [ComVisible(true)]
    public class BatchDetail : IBatchDetail
    {
        /// <summary>
        /// Codifica del lotto
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Quantità movimentata nel lotto
        /// </summary>
        public decimal Quantity
        {
            get;
            set;
        }

        /// <summary>
        /// Scadenza associata al lotto.
        /// </summary>
        public DateTime? ExpiryDate
        {
            // Null means the batch has no expiry date; the value stays null until a setter assigns
            // a date.
            get;
            set;
        }

        /// <summary>
        /// Codifica del lotto
        /// </summary>
        /// <value>The code.</value>
        string IBatchDetail.Code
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
        /// Quantità movimentata nel lotto
        /// </summary>
        /// <value>The quantity.</value>
        decimal IBatchDetail.Quantity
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

        /// <summary>
        /// Scadenza associata al lotto.
        /// </summary>
        /// <value>The expiry date.</value>
        DateTime IBatchDetail.ExpiryDate
        {
            get
            {
                // COM has no nullable date, so an unset date reads as DateTime.MinValue, which the
                // model uses for no date.
                return this.ExpiryDate ?? DateTime.MinValue;
            }
            set
            {
                this.ExpiryDate = value;
            }
        }
    }
}
