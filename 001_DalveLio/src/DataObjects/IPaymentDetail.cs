/*
 * Describes one payment: payee, method code, due date, amount, and the bank by name, IBAN, ABI,
 * CAB and BIC. Amount crosses COM as CURRENCY with four decimals, and the bank codes stay text so
 * leading zeros survive.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("338A628A-4EF9-4D50-90A5-8A020EF79F2E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPaymentDetail
    {
        string Payee { get; set; }
        string TypeCode { get; set; }
        DateTime ExpirationDate { get; set; }
        decimal Amount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        string FinancialInstitution { get; set; }
        string IBAN { get; set; }
        string ABI { get; set; }
        string CAB { get; set; }
        string BIC { get; set; }
    }
}
