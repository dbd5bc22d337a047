/*
 * Dual COM interface for a whole invoice, the root that ties the other data objects together.
 * Parties and header blocks hang off it as concrete class types. Some are get-only and are filled
 * in on the object the invoice returns; others are settable and can be replaced. Monetary header
 * values cross COM as CURRENCY. Repeating blocks are built by Add calls, one item per call, and
 * most are read back as arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("D4CDF891-8101-4416-BEBC-063F01125852")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInvoice
    {
        string SendingProgressiveNumber { get; set; }

        string AssetsCode { get; set; }

        /// <summary>
        /// Sender, Transmitter, Recipient, Currency, AccountingReason and WithholdingTax have no
        /// setter, so callers cannot assign a new one and work through the object the getter
        /// returns.
        /// </summary>
        Sender Sender { get; }

        Transmitter Transmitter { get; }

        /// <summary>
        /// This one, along with Intermediary, DocumentType, Transport and Payment, is settable and
        /// can be assigned whole, including null from a COM Nothing.
        /// </summary>
        FiscalRepresentative FiscalRepresentative { get; set; }

        Intermediary Intermediary { get; set; }

        Recipient Recipient { get; }

        DocumentType DocumentType { get; set; }

        Currency Currency { get; }

        AccountingReason AccountingReason { get; }

        /// <summary>
        /// Being a non-nullable DateTime, the document date cannot be left empty; COM clients pass
        /// it as a DATE value.
        /// </summary>
        DateTime DocumentDate { get; set; }

        string DocumentNumber { get; set; }

        string DocumentSerial { get; set; }

        WithholdingTax WithholdingTax { get; }

        /// <summary>
        /// 2.1.1.3.4 - BoolloVirtuale
        /// </summary>
        decimal StampDuty { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.7 - ScontoMaggiorazione.Sconto
        /// </summary>
        decimal Discount1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.8 - ScontoMaggiorazione.Sconto
        /// </summary>
        decimal Discount2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.11 - ScontoMaggiorazione.ScontoPagamentoAnticipato
        /// </summary>
        decimal PaymentDiscount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.9 - ScontoMaggiorazione.Maggiorazione
        /// </summary>
        decimal Increase1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.10 - ScontoMaggiorazione.Maggiorazione
        /// </summary>
        decimal Increase2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.12 - ScontoMaggiorazione.MaggiorazionePagamento
        /// </summary>
        decimal PaymentIncrease { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.5 - ImportoTotaleDocumento
        /// </summary>
        decimal TotalAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// 2.1.1.3.6 - Arrotondamento
        /// </summary>
        decimal Rounding { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        Transport Transport { get; set; }

        string Note { get; set; }

        int QuantityDecimalNumber { get; set; }

        /// <summary>
        /// Rows go in only through this call, one per call; this interface has no member that
        /// returns them.
        /// </summary>
        void AddRowDetail(RowDetail rowDetail);

        Payment Payment { get; set; }

        void AddDeliveryNoteReference(DeliveryNoteReference deliveryNoteReference);

        /// <summary>
        /// Each other Add method pairs with an array getter like this one, which is how clients
        /// read back what the matching Add call collected.
        /// </summary>
        DeliveryNoteReference[] DeliveryNoteReferences { get; }

        void AddOrderPurchaseReference(OrderPurchaseReference orderPurchaseReference);

        OrderPurchaseReference[] OrderPurchaseReferences { get; }

        void AddContractReference(ContractReference contractReference);

        ContractReference[] ContractReferences { get; }

        void AddAgreementReference(AgreementReference agreementReference);

        AgreementReference[] AgreementReferences { get; }

        void AddLinkedInvoiceReference(LinkedInvoiceReference linkedInvoiceReference);

        LinkedInvoiceReference[] LinkedInvoiceReferences { get; }

        void AddInsuranceFund(InsuranceFund insuranceFund);

        InsuranceFund[] InsuranceFunds { get; }

        /// <summary>
        /// Summaries are supplied by the caller here; nothing in this interface derives them from
        /// the rows.
        /// </summary>
        void AddSummary(Summary summary);

        Summary[] Summaries { get; }
    }
}
