/*
 * Holds every field of one invoice as a mutable object that callers fill in before it goes to a
 * serializer. The class has no class interface of its own, so COM clients reach it only through
 * IInvoice. Each explicit IInvoice member forwards one-to-one to the public .NET member of the
 * same name, so both views share the same state. The constructor creates the party, currency and
 * tax objects once, and callers fill them in place. Optional parts such as the fiscal
 * representative, transport and payment stay null until assigned. Repeating data is gathered into
 * private lists through Add methods: .NET code reads the lists themselves, while COM code gets
 * array copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// The fixed Guid and ProgId are the identity COM clients create this object by, so changing
    /// either changes the CLSID or ProgId that registered callers look up.
    /// </summary>
    [Guid("3E33FDBC-717C-4D85-9131-369A4ECA85C5")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.Invoice"), ComDefaultInterface(typeof(IInvoice))]
    public class Invoice : IInvoice
    {
        #region Constructor

        public Invoice()
        {
            // Every list and every always-present sub-object is built here, so the Add methods and
            // the get-only properties never meet a null on a fresh invoice. FiscalRepresentative,
            // Intermediary, Transport, Payment and GARSAVOInformationDocument are not created and stay
            // null until a caller sets them.
            DocumentType = new DocumentType();
            Sender = new Sender();
            Transmitter = new Transmitter();
            Recipient = new Recipient();
            WithholdingTax = new WithholdingTax();
            Currency = new Currency();
            AccountingReason = new AccountingReason();
            rowDetails = new List<RowDetail>();
            deliveryNoteReferences = new List<DeliveryNoteReference>();
            orderPurchaseReferences = new List<OrderPurchaseReference>();
            contractReferences = new List<ContractReference>();
            agreementReferences = new List<AgreementReference>();
            receivingReferences = new List<ReceivingReference>();
            linkedInvoiceReferences = new List<LinkedInvoiceReference>();
            insuranceFunds = new List<InsuranceFund>();
            summaries = new List<Summary>();
            discountIncreases = new List<DiscountIncrease>();
            additionalManagementDataHeaders = new List<AdditionalManagementData>();
            reasonDescriptions = new List<string>();
        }

        #endregion

        #region IInvoice Members

        /// <summary>
        /// Explicit implementations only forward to the public properties, so any rule added to a
        /// public getter or setter, like the one on QuantityDecimalNumber, also applies to COM
        /// callers.
        /// </summary>
        bool IInvoice.ForceEncodingsVer1_2
        {
            get
            {
                return ForceEncodingsVer1_2;
            }
            set
            {
                ForceEncodingsVer1_2 = value;
            }
        }

        bool IInvoice.OnlyNewCodingAllowed
        {
            get
            {
                return OnlyNewCodingAllowed;
            }
            set
            {
                OnlyNewCodingAllowed = value;
            }
        }

        bool IInvoice.ForceCalculationRoundingSummaries
        {
            get
            {
                return ForceCalculationRoundingSummaries;
            }
            set
            {
                ForceCalculationRoundingSummaries = value;
            }
        }

        string IInvoice.SendingProgressiveNumber
        {
            get
            {
                return SendingProgressiveNumber;
            }
            set
            {
                SendingProgressiveNumber = value;
            }
        }

        string IInvoice.AssetsCode
        {
            get
            {
                return AssetsCode;
            }
            set
            {
                AssetsCode = value;
            }
        }

        /// <summary>
        /// Sender, Transmitter and Recipient have only getters here and private setters in .NET, so
        /// callers fill the instances the constructor created instead of replacing them.
        /// </summary>
        Sender IInvoice.Sender
        {
            get { return Sender; }
        }
        Transmitter IInvoice.Transmitter
        {
            get { return Transmitter; }
        }
        Recipient IInvoice.Recipient
        {
            get { return Recipient; }
        }
        FiscalRepresentative IInvoice.FiscalRepresentative
        {
            get
            {
                return FiscalRepresentative;
            }
            set
            {
                FiscalRepresentative = value;
            }
        }
        Intermediary IInvoice.Intermediary
        {
            get
            {
                return Intermediary;
            }
            set
            {
                Intermediary = value;
            }
        }
        /// <summary>
        /// Unlike Sender, DocumentType can be replaced, including with null, which discards the
        /// instance the constructor created.
        /// </summary>
        DocumentType IInvoice.DocumentType
        {
            get
            {
                return DocumentType;
            }
            set
            {
                DocumentType = value;
            }
        }
        Currency IInvoice.Currency
        {
            get { return Currency; }
        }
        /// <summary>
        /// COM gets only a getter here, although the public AccountingReason property has a public
        /// setter.
        /// </summary>
        AccountingReason IInvoice.AccountingReason
        {
            get { return AccountingReason; }
        }
        /// <summary>
        /// Nothing assigns a default date, so an unset invoice reports DateTime.MinValue.
        /// </summary>
        DateTime IInvoice.DocumentDate
        {
            get
            {
                return DocumentDate;
            }
            set
            {
                DocumentDate = value;
            }
        }
        string IInvoice.DocumentNumber
        {
            get
            {
                return DocumentNumber;
            }
            set
            {
                DocumentNumber = value;
            }
        }
        string IInvoice.DocumentSerial
        {
            get
            {
                return DocumentSerial;
            }
            set
            {
                DocumentSerial = value;
            }
        }
        WithholdingTax IInvoice.WithholdingTax
        {
            get { return WithholdingTax; }
        }
        decimal IInvoice.StampDuty
        {
            get
            {
                return StampDuty;
            }
            set
            {
                StampDuty = value;
            }
        }
        /// <summary>
        /// A discount or increase left at zero counts as absent in Discounts() and Increases(), so
        /// zero cannot be told apart from "not given".
        /// </summary>
        decimal IInvoice.Discount1
        {
            get
            {
                return Discount1;
            }
            set
            {
                Discount1 = value;
            }
        }
        decimal IInvoice.Discount2
        {
            get
            {
                return Discount2;
            }
            set
            {
                Discount2 = value;
            }
        }
        decimal IInvoice.PaymentDiscount
        {
            get
            {
                return PaymentDiscount;
            }
            set
            {
                PaymentDiscount = value;
            }
        }
        decimal IInvoice.Increase1
        {
            get
            {
                return Increase1;
            }
            set
            {
                Increase1 = value;
            }
        }
        decimal IInvoice.Increase2
        {
            get
            {
                return Increase2;
            }
            set
            {
                Increase2 = value;
            }
        }
        decimal IInvoice.PaymentIncrease
        {
            get
            {
                return PaymentIncrease;
            }
            set
            {
                PaymentIncrease = value;
            }
        }
        decimal IInvoice.TotalAmount
        {
            get
            {
                return TotalAmount;
            }
            set
            {
                TotalAmount = value;
            }
        }
        decimal IInvoice.Rounding
        {
            get
            {
                return Rounding;
            }
            set
            {
                Rounding = value;
            }
        }
        Transport IInvoice.Transport
        {
            get
            {
                return Transport;
            }
            set
            {
                Transport = value;
            }
        }
        string IInvoice.Note
        {
            get
            {
                return Note;
            }
            set
            {
                Note = value;
            }
        }
        Payment IInvoice.Payment
        {
            get
            {
                return Payment;
            }
            set
            {
                Payment = value;
            }
        }
        /// <summary>
        /// Reads go through the public getter, so COM callers also see a stored 1 reported as 2.
        /// </summary>
        int IInvoice.QuantityDecimalNumber
        {
            get
            {
                return QuantityDecimalNumber;
            }
            set
            {
                QuantityDecimalNumber = value;
            }
        }
        void IInvoice.AddRowDetail(RowDetail rowDetail)
        {
            AddRowDetail(rowDetail);
        }
        void IInvoice.AddDeliveryNoteReference(DeliveryNoteReference deliveryNoteReference)
        {
            AddDeliveryNoteReference(deliveryNoteReference);
        }
        /// <summary>
        /// ToArray builds a new array on every read, so changing the array's slots leaves the
        /// invoice untouched. The elements are still the same objects, though, so editing one
        /// changes the invoice.
        /// </summary>
        DeliveryNoteReference[] IInvoice.DeliveryNoteReferences
        {
            get
            {
                return DeliveryNoteReferences.ToArray();
            }
        }
        void IInvoice.AddOrderPurchaseReference(OrderPurchaseReference orderPurchaseReference)
        {
            AddOrderPurchaseReference(orderPurchaseReference);
        }
        OrderPurchaseReference[] IInvoice.OrderPurchaseReferences
        {
            get
            {
                return OrderPurchaseReferences.ToArray();
            }
        }
        void IInvoice.AddContractReference(ContractReference contractReference)
        {
            AddContractReference(contractReference);
        }
        ContractReference[] IInvoice.ContractReferences
        {
            get
            {
                return ContractReferences.ToArray();
            }
        }
        void IInvoice.AddAgreementReference(AgreementReference agreementReference)
        {
            AddAgreementReference(agreementReference);
        }
        AgreementReference[] IInvoice.AgreementReferences
        {
            get
            {
                return AgreementReferences.ToArray();
            }
        }
        void IInvoice.AddReceivingReference(ReceivingReference receivingReference)
        {
            AddReceivingReference(receivingReference);
        }
        ReceivingReference[] IInvoice.ReceivingReferences
        {
            get
            {
                return ReceivingReferences.ToArray();
            }
        }
        void IInvoice.AddLinkedInvoiceReference(LinkedInvoiceReference linkedInvoiceReference)
        {
            AddLinkedInvoiceReference(linkedInvoiceReference);
        }
        LinkedInvoiceReference[] IInvoice.LinkedInvoiceReferences
        {
            get
            {
                return LinkedInvoiceReferences.ToArray();
            }
        }
        void IInvoice.AddInsuranceFund(InsuranceFund insuranceFund)
        {
            AddInsuranceFund(insuranceFund);
        }
        InsuranceFund[] IInvoice.InsuranceFunds
        {
            get
            {
                return InsuranceFunds.ToArray();
            }
        }
        void IInvoice.AddSummary(Summary summary)
        {
            AddSummary(summary);
        }
        Summary[] IInvoice.Summaries
        {
            get
            {
                return Summaries.ToArray();
            }
        }
        /// <summary>
        /// Unlike the other Add members, COM passes two plain strings and the
        /// AdditionalManagementData wrapper is built here. Empty values and repeated calls with the
        /// same data are all appended as given.
        /// </summary>
        void IInvoice.AdditionalManagementDataHeader(string type, string referenceText)
        {
            AdditionalManagementDataHeader(new AdditionalManagementData
            {
                Type = type,
                ReferenceText = referenceText
            });
        }
        void IInvoice.AddReasonDescription(string description)
        {
            AddReasonDescription(description);
        }
        void IInvoice.AddDiscountIncrease(DiscountIncrease discountIncrease)
        {
            AddDiscountIncrease(discountIncrease);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Holds the raw value as set; the QuantityDecimalNumber getter adjusts it on read, so this
        /// field can differ from what callers see.
        /// </summary>
        private int quantityDecimalNumber;
        /// <summary>
        /// The list references are readonly and created once. The Add methods append entries in
        /// call order, nulls and duplicates included, and this class offers no way to remove or
        /// clear them.
        /// </summary>
        private readonly List<RowDetail> rowDetails;
        private readonly List<DeliveryNoteReference> deliveryNoteReferences;
        private readonly List<OrderPurchaseReference> orderPurchaseReferences;
        private readonly List<ContractReference> contractReferences;
        private readonly List<AgreementReference> agreementReferences;
        private readonly List<ReceivingReference> receivingReferences;
        private readonly List<LinkedInvoiceReference> linkedInvoiceReferences;
        private readonly List<InsuranceFund> insuranceFunds;
        private readonly List<Summary> summaries;
        private readonly List<AdditionalManagementData> additionalManagementDataHeaders;
        private readonly List<string> reasonDescriptions;
        private readonly List<DiscountIncrease> discountIncreases;

        #endregion

        #region Public Members

        public bool ForceEncodingsVer1_2
        {
            get; set;
        }

        public bool OnlyNewCodingAllowed
        {
            get; set;
        }

        public bool ForceCalculationRoundingSummaries
        {
            get; set;
        }

        /// <summary>
        /// True exactly when GARSAVOInformationDocument is non-null, with no separate flag, so setting
        /// that property back to null turns this off again.
        /// </summary>
        public bool AssoSofwareFormat
        {
            get
            {
                if (GARSAVOInformationDocument != null)
                {
                    return true;
                }
                return false;
            }
        }

        public string SendingProgressiveNumber
        {
            get; set;
        }

        public string AssetsCode
        {
            get; set;
        }



        public Sender Sender { get; private set; }

        public Transmitter Transmitter { get; private set; }

        public Recipient Recipient { get; private set; }

        /// <summary>
        /// FiscalRepresentative and Intermediary start as null and stay null unless a caller
        /// assigns them, so code reading them must check first.
        /// </summary>
        public FiscalRepresentative FiscalRepresentative { get; set; }

        public Intermediary Intermediary { get; set; }

        public DocumentType DocumentType { get; set; }

        public AccountingReason AccountingReason { get; set; }

        public Currency Currency { get; private set; }

        public DateTime DocumentDate { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSerial { get; set; }

        public WithholdingTax WithholdingTax { get; private set; }

        public decimal StampDuty { get; set; }

        public decimal Discount1 { get; set; }

        public decimal Discount2 { get; set; }

        public decimal PaymentDiscount { get; set; }

        public decimal Increase1 { get; set; }

        public decimal Increase2 { get; set; }

        public decimal PaymentIncrease { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal Rounding { get; set; }

        /// <summary>
        /// Transport and Payment are also null until assigned, unlike the sub-objects the
        /// constructor creates.
        /// </summary>
        public Transport Transport { get; set; }

        public string Note { get; set; }

        public Payment Payment { get; set; }

        public int QuantityDecimalNumber
        {
            get
            {
                // For an int this test holds only for 1. Setting 1 reads back 2, setting 0 reads
                // 0, setting 3 reads 3, and negative values pass through unchanged, while the
                // field itself keeps the 1.
                if (quantityDecimalNumber > 0 && quantityDecimalNumber < 2)
                {
                    return 2;
                }
                return quantityDecimalNumber;
            }
            set
            {
                quantityDecimalNumber = value;
            }
        }




        /// <summary>
        /// Rows keep the order in which they were added; nothing is sorted or renumbered here.
        /// </summary>
        public void AddRowDetail(RowDetail rowDetail)
        {
            rowDetails.Add(rowDetail);
        }

        /// <summary>
        /// Returns the list itself, not a copy, so later AddRowDetail calls show up in a sequence
        /// already obtained. Adding a row while that sequence is being enumerated makes
        /// List&lt;T&gt; throw InvalidOperationException.
        /// </summary>
        public IEnumerable<RowDetail> RowDetails
        {
            get { return rowDetails; }
        }

        /// <summary>
        /// Builds a new list on each call, in the fixed order Discount1, Discount2,
        /// PaymentDiscount, and drops any zero instead of keeping a placeholder. For example, with
        /// Discount1 = 0, Discount2 = 5 and PaymentDiscount = 2 the result is [5, 2], so a position
        /// does not tell which field a value came from. Negative values are kept, because only zero
        /// is skipped.
        /// </summary>
        public IEnumerable<decimal> Discounts()
        {
            var discounts = new List<decimal>();

            if (Discount1 != decimal.Zero)
                discounts.Add(Discount1);
            if (Discount2 != decimal.Zero)
                discounts.Add(Discount2);
            if (PaymentDiscount != decimal.Zero)
                discounts.Add(PaymentDiscount);

            return discounts;
        }

        /// <summary>
        /// Applies the same rule to Increase1, Increase2 and PaymentIncrease. The values 0, 0, 3
        /// give [3], and three zeros give an empty sequence.
        /// </summary>
        public IEnumerable<decimal> Increases()
        {
            var increases = new List<decimal>();

            if (Increase1 != decimal.Zero)
                increases.Add(Increase1);
            if (Increase2 != decimal.Zero)
                increases.Add(Increase2);
            if (PaymentIncrease != decimal.Zero)
                increases.Add(PaymentIncrease);

            return increases;
        }

        public void AddDeliveryNoteReference(DeliveryNoteReference deliveryNoteReference)
        {
            deliveryNoteReferences.Add(deliveryNoteReference);
        }

        /// <summary>
        /// Like RowDetails, this getter and the reference getters below hand out the live list,
        /// while their IInvoice versions return copies.
        /// </summary>
        public IEnumerable<DeliveryNoteReference> DeliveryNoteReferences
        {
            get { return deliveryNoteReferences; }
        }

        public void AddOrderPurchaseReference(OrderPurchaseReference orderPurchaseReference)
        {
            orderPurchaseReferences.Add(orderPurchaseReference);
        }

        public IEnumerable<OrderPurchaseReference> OrderPurchaseReferences
        {
            get { return orderPurchaseReferences; }
        }

        public void AddContractReference(ContractReference contractReference)
        {
            contractReferences.Add(contractReference);
        }

        public IEnumerable<ContractReference> ContractReferences
        {
            get { return contractReferences; }
        }

        public void AddAgreementReference(AgreementReference agreementReference)
        {
            agreementReferences.Add(agreementReference);
        }

        public IEnumerable<AgreementReference> AgreementReferences
        {
            get { return agreementReferences; }
        }

        public void AddReceivingReference(ReceivingReference receivingReference)
        {
            receivingReferences.Add(receivingReference);
        }

        public IEnumerable<ReceivingReference> ReceivingReferences
        {
            get { return receivingReferences; }
        }

        public void AddLinkedInvoiceReference(LinkedInvoiceReference linkedInvoiceReference)
        {
            linkedInvoiceReferences.Add(linkedInvoiceReference);
        }

        public IEnumerable<LinkedInvoiceReference> LinkedInvoiceReferences
        {
            get { return linkedInvoiceReferences; }
        }

        public IEnumerable<InsuranceFund> InsuranceFunds
        {
            get { return insuranceFunds; }
        }

        public void AddInsuranceFund(InsuranceFund insuranceFund)
        {
            insuranceFunds.Add(insuranceFund);
        }

        public void AddSummary(Summary summary)
        {
            summaries.Add(summary);
        }

        public IEnumerable<Summary> Summaries
        {
            get { return summaries; }
        }

        /// <summary>
        /// Named like a property but acts as an Add: each call appends one entry without checking
        /// it.
        /// </summary>
        public void AdditionalManagementDataHeader(AdditionalManagementData aAdditionalManagementDataHeader)
        {
            additionalManagementDataHeaders.Add(aAdditionalManagementDataHeader);
        }
        public IEnumerable<AdditionalManagementData> AdditionalManagementDataHeaders
        {
            get
            {
                return additionalManagementDataHeaders;
            }
        }

        /// <summary>
        /// Assigning a non-null value here is what makes AssoSofwareFormat true.
        /// </summary>
        public GARSAVOInformationDocument GARSAVOInformationDocument { get; set; }

        /// <summary>
        /// Descriptions are kept in call order; null and empty strings are appended like any other.
        /// </summary>
        public void AddReasonDescription(string description)
        {
            reasonDescriptions.Add(description);
        }

        public IEnumerable<string> ReasonDescriptions
        {
            get { return reasonDescriptions; }
        }

        public IEnumerable<DiscountIncrease> DiscountIncreases
        {
            get { return discountIncreases; }
        }

        public void AddDiscountIncrease(DiscountIncrease discountIncrease)
        {
            discountIncreases.Add(discountIncrease);
        }

        /// <summary>
        /// Treats the invoice as self-issued when the sender and recipient share the same
        /// FiscalCode. The comparison uses ordinal, case-sensitive string equality, so "ABC" and
        /// "abc" differ, while two null codes count as equal. Sender and Recipient cannot be null
        /// here, because only the constructor assigns them.
        /// </summary>
        internal bool IsAutoSalesInvoice()
        {
            if (Sender.FiscalCode == Recipient.FiscalCode)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
