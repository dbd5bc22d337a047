/*
 * Gathers everything one electronic invoice needs: schema flags, the parties, document identity,
 * totals and header discounts, rows, payment, references, pension funds, VAT summaries and extra
 * administrative data. Objects exposed get-only must be filled in place, while those with setters
 * can be replaced whole. Repeating parts grow only through their Add methods and some come back as
 * read-only arrays. Every amount is a CURRENCY on the COM side.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("D4CDF891-8101-4416-BEBC-063F01125852")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInvoice
    {
        /// <summary>
        /// Forza la generazione dello schema ver. 1.2
        /// </summary>
        bool ForceEncodingsVer1_2 { get; set; }

        /// <summary>
        /// Indica che il documento è composta da soli dati con le nuove codifiche
        /// </summary>
        bool OnlyNewCodingAllowed { get; set; }

        bool ForceCalculationRoundingSummaries { get; set; }

        /// <summary>
        /// Kept as text, so leading zeros or letters in the progressive survive exactly as given.
        /// </summary>
        string SendingProgressiveNumber { get; set; }

        string AssetsCode { get; set; }

        /// <summary>
        /// Sender, Transmitter and Recipient have no setter: COM clients reach each through its
        /// getter and set its members in place.
        /// </summary>
        Sender Sender { get; }
        Transmitter Transmitter { get; }
        /// <summary>
        /// FiscalRepresentative and Intermediary, unlike the parties above, can be assigned as
        /// whole objects.
        /// </summary>
        FiscalRepresentative FiscalRepresentative { get; set; }
        Intermediary Intermediary { get; set; }
        Recipient Recipient { get; }

        DocumentType DocumentType { get; set; }
        /// <summary>
        /// Currency, AccountingReason and WithholdingTax are get-only as well and are filled
        /// through the returned objects.
        /// </summary>
        Currency Currency { get; }
        AccountingReason AccountingReason { get; }

        /// <summary>
        /// Crosses COM as an OLE Automation date, a double, so any time of day the client sets
        /// travels with it.
        /// </summary>
        DateTime DocumentDate { get; set; }
        string DocumentNumber { get; set; }
        string DocumentSerial { get; set; }
        WithholdingTax WithholdingTax { get; }

        /// <summary>
        /// StampDuty and the discount, increase, total and rounding amounts below marshal as
        /// CURRENCY, a 64-bit integer scaled by 10,000: four decimal places, range about ±922
        /// trillion.
        /// </summary>
        decimal StampDuty { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Two header discounts, two increases and a pair tied to payment are plain numbers, with
        /// no type or reason attached, unlike AddDiscountIncrease entries.
        /// </summary>
        decimal Discount1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        decimal Discount2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        decimal PaymentDiscount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        decimal Increase1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        decimal Increase2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        decimal PaymentIncrease { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal TotalAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal Rounding { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        Transport Transport { get; set; }
        string Note { get; set; }
        int QuantityDecimalNumber { get; set; }
        /// <summary>
        /// Rows go in one at a time and cannot be read back through this interface; each carries an
        /// int RowNumber that the references' AddInvoiceRowNumber calls take as text.
        /// </summary>
        void AddRowDetail(RowDetail rowDetail);
        /// <summary>
        /// Settable; its details grow through the payment's own AddPaymentDetail.
        /// </summary>
        Payment Payment { get; set; }

        /// <summary>
        /// Each reference kind has an Add method, the only way here to put one in, and a get-only
        /// array, so no array can be assigned from COM.
        /// </summary>
        void AddDeliveryNoteReference(DeliveryNoteReference deliveryNoteReference);
        DeliveryNoteReference[] DeliveryNoteReferences { get; }

        void AddOrderPurchaseReference(OrderPurchaseReference orderPurchaseReference);
        OrderPurchaseReference[] OrderPurchaseReferences { get; }

        void AddContractReference(ContractReference contractReference);
        ContractReference[] ContractReferences { get; }

        void AddAgreementReference(AgreementReference agreementReference);
        AgreementReference[] AgreementReferences { get; }

        void AddReceivingReference(ReceivingReference receivingReference);
        ReceivingReference[] ReceivingReferences { get; }

        void AddLinkedInvoiceReference(LinkedInvoiceReference linkedInvoiceReference);
        LinkedInvoiceReference[] LinkedInvoiceReferences { get; }

        void AddInsuranceFund(InsuranceFund insuranceFund);
        InsuranceFund[] InsuranceFunds { get; }

        /// <summary>
        /// Summaries are added one at a time, like the references, and read back as an array.
        /// </summary>
        void AddSummary(Summary summary);
        Summary[] Summaries { get; }

        /// <summary>
        /// Nuovo oggetto inserito nel formato che identifica la gestione dei dati amministrativi
        /// </summary>
        void AdditionalManagementDataHeader(string type, string referenceText);

        /// <summary>
        /// Dati di utenza
        /// </summary>
        GARSAVOInformationDocument GARSAVOInformationDocument { get; set; }

        /// <summary>
        /// Indica il motivo dello sconto e maggiorazione sulla testata
        /// </summary>
        void AddReasonDescription(string description);

        /// <summary>
        /// Sconti e maggiorazioni
        /// </summary>
        void AddDiscountIncrease(DiscountIncrease discountIncrease);
    }
}
