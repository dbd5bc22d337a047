/*
 * Dual COM interface for one payment entry: payee, method code, due date, amount and bank
 * coordinates. The amount crosses COM as CURRENCY. The due date is a non-nullable DateTime, so it
 * has no empty state.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("338A628A-4EF9-4D50-90A5-8A020EF79F2E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPaymentDetail
    {
        /// <summary>
        /// 2.4.2.16 - Beneficiario
        /// </summary>
        string Payee { get; set; }

        /// <summary>
        /// 2.4.2.17 - ModalitaPagamento
        /// </summary>
        string TypeCode { get; set; }

        /// <summary>
        /// 2.4.2.18 - DataScadenzaPagamento
        /// </summary>
        DateTime ExpirationDate { get; set; }

        /// <summary>
        /// 2.4.2.19 - ImportoPagamento
        /// </summary>
        decimal Amount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Carried as free text beside IBAN, ABI, CAB and BIC; the interface ties none of these
        /// together, so keeping them consistent falls to the caller.
        /// </summary>
        string FinancialInstitution { get; set; }

        /// <summary>
        /// 2.4.2.22 - CodiceIBAN
        /// </summary>
        string IBAN { get; set; }

        /// <summary>
        /// 2.4.2.24 - ABI
        /// </summary>
        string ABI { get; set; }

        /// <summary>
        /// 2.4.2.25 - CAB
        /// </summary>
        string CAB { get; set; }

        /// <summary>
        /// 2.4.2.26 - BIC
        /// </summary>
        string BIC { get; set; }
    }
}
