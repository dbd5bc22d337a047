/*
 * Pairs a payment condition with its payment details; details go in only through AddPaymentDetail
 * and are read back as a get-only array.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("612CED7D-420A-469B-9109-11919290E1EE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPayment
    {
        PaymentConditions PaymentCondition { get; set; }

        void AddPaymentDetail(PaymentDetail paymentDetail);
        PaymentDetail[] PaymentDetails { get; }
    }

}
