/*
 * Stores a withholding amount, a percentage and a payment reason, exposed to COM through
 * IWithholdingTax, whose members forward to the public properties.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IWithholdingTax))]
    [ProgId("DalveLio.DataObjects.WithholdingTax")]
    [Guid("D7988E27-964F-4838-9698-560858B964A1")]
    [ComVisible(true)]
    public class WithholdingTax : IWithholdingTax
    {
        decimal IWithholdingTax.AmountValue { get => AmountValue; set => AmountValue = value; }
        decimal IWithholdingTax.PercentageValue { get => PercentageValue; set => PercentageValue = value; }
        string IWithholdingTax.ReasonPayment { get => ReasonPayment; set => ReasonPayment = value; }

        /// <summary>
        /// AmountValue and PercentageValue are independent, so setting one does not compute the
        /// other.
        /// </summary>
        public decimal AmountValue { get; set; }
        public decimal PercentageValue { get; set; }
        public string ReasonPayment { get; set; }
    }
}
