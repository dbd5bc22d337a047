/*
 * Holds one withholding tax entry for COM clients. The IWithholdingTax members forward to public
 * auto-properties, so the amount, the percentage and the payment reason are stored exactly as
 * given.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    [ComVisible(true)]
    [Guid("D7988E27-964F-4838-9698-560858B964A1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IWithholdingTax))]
    [ProgId("DalveLio.DataObjects.WithholdingTax")]
    public class WithholdingTax : IWithholdingTax {
        #region IWithholdingTax Members

        /// <summary>
        /// AmountValue and PercentageValue are set independently. Nothing here computes one from
        /// the other, so a caller that changes one keeps the other consistent itself.
        /// </summary>
        decimal IWithholdingTax.AmountValue {
            get {
                return AmountValue;
            }
            set {
                AmountValue = value;
            }
        }

        decimal IWithholdingTax.PercentageValue
        {
            get
            {
                return PercentageValue;
            }
            set
            {
                PercentageValue = value;
            }
        }

        string IWithholdingTax.ReasonPayment
        {
            get
            {
                return ReasonPayment;
            }
            set
            {
                ReasonPayment = value;
            }
        }
        #endregion
        public decimal AmountValue { get; set; }
        public decimal PercentageValue { get; set; }
        public string ReasonPayment { get; set; }
    }
}
