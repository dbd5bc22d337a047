/*
 * COM-visible data objects that hold an electronic invoice's parties, references and amounts. Each
 * COM class uses ClassInterfaceType.None and implements its interface explicitly, and every
 * interface member forwards to a public property, so COM clients and .NET code read and write the
 * same storage. Invoice is the root object: its constructor creates the sender, transmitter,
 * recipient, document type, withholding tax, currency, accounting reason and every collection, so
 * on a new invoice these are never null and callers fill them in place. Collections grow only
 * through the Add methods, and COM clients read them back as array copies. ProductCode and
 * SerialNumberDetail are plain .NET classes without COM attributes.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using System.Xml;

    /// <summary>
    /// Plain address holder. With ClassInterfaceType.None, COM clients reach the object only
    /// through ILocation, its default interface, so any new property has to be added both to
    /// ILocation and as a forwarding member here before COM code can see it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.Location")]
    [Guid("E5ED7F34-07E5-4CD2-B562-894CD8EB5B08")]
    [ComDefaultInterface(typeof(ILocation))]
    [ComVisible(true)]
    public class Location : ILocation
    {
        #region ILocation Members
        /// <summary>
        /// Each explicit member forwards to the public auto-property of the same name, so a value
        /// written through COM is what .NET callers read, and the reverse.
        /// </summary>
        string ILocation.Address { get { return this.Address; } set { this.Address = value; } }
        string ILocation.CAP { get { return this.CAP; } set { this.CAP = value; } }
        string ILocation.City { get { return this.City; } set { this.City = value; } }
        string ILocation.Province { get { return this.Province; } set { this.Province = value; } }
        string ILocation.CountryISOCode { get { return this.CountryISOCode; } set { this.CountryISOCode = value; } }
        #endregion

        public string Address { get; set; }

        public string CAP { get; set; }

        public string City { get; set; }

        public string Province { get; set; }

        public string CountryISOCode { get; set; }
    }

    /// <summary>
    /// Recipient declares only Code. Every other IRecipient member forwards to a property inherited
    /// from Subject, which is the same storage that Sender and Transmitter use for their identity
    /// data.
    /// </summary>
    [Guid("CDC8FD6B-773E-426B-928D-5638D0786272")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.Recipient")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IRecipient))]
    public class Recipient : Subject, IRecipient 
    {
        #region IRecipient Members

        /// <summary>
        /// Qualifying with this and leaving it off are equivalent here; both forms reach the same
        /// auto-property.
        /// </summary>
        string IRecipient.Code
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
        string IRecipient.CountryISOCode
        {
            get
            {
                return CountryISOCode;
            }
            set
            {
                CountryISOCode = value;
            }
        }
        string IRecipient.VatTaxId
        {
            get
            {
                return VatTaxId;
            }
            set
            {
                VatTaxId = value;
            }
        }
        string IRecipient.FiscalCode
        {
            get
            {
                return FiscalCode;
            }
            set
            {
                FiscalCode = value;
            }
        }
        string IRecipient.CompanyName
        {
            get
            {
                return CompanyName;
            }
            set
            {
                CompanyName = value;
            }
        }
        string IRecipient.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }
        string IRecipient.Surname
        {
            get
            {
                return Surname;
            }
            set
            {
                Surname = value;
            }
        }
        string IRecipient.PhoneNumber
        {
            get
            {
                return PhoneNumber;
            }
            set
            {
                PhoneNumber = value;
            }
        }
        string IRecipient.Email
        {
            get
            {
                return Email;
            }
            set
            {
                Email = value;
            }
        }
        string IRecipient.FiscalRegime
        {
            get
            {
                return FiscalRegime;
            }
            set
            {
                FiscalRegime = value;
            }
        }
        /// <summary>
        /// The getter hands back the same Office instance that the recipient holds, and Office is a
        /// class. A COM client that changes that office's Location therefore changes this recipient
        /// directly, with no assignment back needed.
        /// </summary>
        Office IRecipient.Office
        {
            get
            {
                return Office;
            }
            set
            {
                this.Office = value;
            }
        }
        string IRecipient.PEC
        {
            get
            {
                return PEC;
            }
            set
            {
                PEC = value;
            }
        }
        #endregion

        /// <summary>
        /// This is the only member Recipient adds to Subject, and COM clients see it only through
        /// IRecipient.Code.
        /// </summary>
        public string Code { get; set; }
    }

    /// <summary>
    /// Wraps exactly one Location. Subject-derived classes expose an Office through their COM
    /// interfaces, and callers reach address fields through it, as in office.Location.City.
    /// </summary>
    [ComVisible(true)]
    [ProgId("DalveLio.DataObjects.Office")]
    [Guid("1C26DC41-092B-40C3-AD43-AB5E28EAA938")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOffice))]
    public class Office : IOffice
    {
        /// <summary>
        /// The Location is created eagerly, so a freshly constructed Office can have its address
        /// fields set at once without a null check. Only an explicit assignment can later replace
        /// it or clear it.
        /// </summary>
        public Office()
        {
            Location = new Location();
        }
        #region IOffice Members
        /// <summary>
        /// Assigning through COM replaces the Location object itself. References to the old
        /// Location that are held elsewhere stop affecting this office.
        /// </summary>
        Location IOffice.Location
        {
            get
            {
                return Location;
            }
            set
            {
                this.Location = value;
            }
        }
        #endregion

        public Location Location { get; set; }
    }

    /// <summary>
    /// Plain holder for register enrolment data: two strings for office and number, a capital
    /// amount and a liquidation state. Sender exposes it through its REAEnrollment property.
    /// </summary>
    [Guid("0876E91E-803B-4439-A968-8DB7D42B91CA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DalveLio.DataObjects.REAEnrollment")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IREAEnrollment))]
    public class REAEnrollment : IREAEnrollment
    {
        string IREAEnrollment.Office
        {
            get
            {
                return this.Office;
            }
            set
            {
                this.Office = value;
            }
        }

        string IREAEnrollment.REANumber
        {
            get
            {
                return REANumber;
            }
            set
            {
                REANumber = value;
            }
        }

        /// <summary>
        /// The Currency marshalling applies to both the getter's return value and the setter's
        /// parameter. COM clients therefore exchange the amount as an OLE Automation CURRENCY,
        /// which is a 64-bit integer scaled by 10,000, rather than as a DECIMAL. At most four
        /// decimal places cross the boundary, so a .NET value of 1000.12345 cannot arrive with its
        /// fifth digit.
        /// </summary>
        decimal IREAEnrollment.PaidUpCapital
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get
            {
                return PaidUpCapital;
            }
            // A value set from COM comes in as CURRENCY and so carries at most four decimal places
            // once stored in the decimal property.
            [param: MarshalAs(UnmanagedType.Currency)]
            set
            {
                PaidUpCapital = value;
            }
        }

        string IREAEnrollment.LiquidationState
        {
            get
            {
                return LiquidationState;
            }
            set
            {
                LiquidationState = value;
            }
        }

        public string Office { get; set; }

        public string REANumber { get; set; }

        /// <summary>
        /// In .NET the amount keeps full decimal precision. Only the COM view through
        /// IREAEnrollment is narrowed to CURRENCY.
        /// </summary>
        public decimal PaidUpCapital { get; set; }

        public string LiquidationState { get; set; }
    }

    /// <summary>
    /// Sender adds an administration reference, a professional register number and date, and a
    /// REAEnrollment to the identity fields it inherits from Subject. Fax, like the other shared
    /// fields, is not declared here, and ISender forwards it to the inherited property.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D9D9043B-DC41-4706-B4C8-C162FB0EDF0B")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISender))]
    [ProgId("DalveLio.DataObjects.Sender")]
    public class Sender : Subject, ISender
    {
        #region ISender Members

        string ISender.AdministrationReference
        {
            get
            {
                return this.AdministrationReference;
            }
            set
            {
                this.AdministrationReference = value;
            }
        }

        string ISender.CountryISOCode
        {
            get
            {
                return CountryISOCode;
            }
            set
            {
                CountryISOCode = value;
            }
        }

        string ISender.VatTaxId
        {
            get
            {
                return VatTaxId;
            }
            set
            {
                VatTaxId = value;
            }
        }

        string ISender.FiscalCode
        {
            get
            {
                return FiscalCode;
            }
            set
            {
                FiscalCode = value;
            }
        }

        string ISender.CompanyName
        {
            get
            {
                return CompanyName;
            }
            set
            {
                CompanyName = value;
            }
        }

        string ISender.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        string ISender.Surname
        {
            get
            {
                return Surname;
            }
            set
            {
                Surname = value;
            }
        }

        string ISender.PhoneNumber
        {
            get
            {
                return PhoneNumber;
            }
            set
            {
                PhoneNumber = value;
            }
        }

        string ISender.Fax
        {
            get
            {
                return Fax;
            }
            set
            {
                Fax = value;
            }
        }

        string ISender.Email
        {
            get
            {
                return Email;
            }
            set
            {
                Email = value;
            }
        }

        string ISender.ProfessionalRegisterEnrolmentNumber
        {
            get
            {
                return ProfessionalRegisterEnrolmentNumber;
            }
            set
            {
                ProfessionalRegisterEnrolmentNumber = value;
            }
        }

        /// <summary>
        /// Nothing in Sender initialises this value, so until it is set it stays at
        /// default(DateTime). Through COM it crosses as the interop representation of DateTime.
        /// </summary>
        DateTime ISender.ProfessionalRegisterEnrolmentDate
        {
            get
            {
                return ProfessionalRegisterEnrolmentDate;
            }
            set
            {
                ProfessionalRegisterEnrolmentDate = value;
            }
        }

        string ISender.FiscalRegime
        {
            get
            {
                return FiscalRegime;
            }
            set
            {
                FiscalRegime = value;
            }
        }

        Office ISender.Office
        {
            get
            {
                return this.Office;
            }
            set
            {
                this.Office = value;
            }
        }

        /// <summary>
        /// Sender never creates a REAEnrollment, so this is null until a caller builds one and
        /// assigns it. Code that reads REAEnrollment.PaidUpCapital must first check for null.
        /// </summary>
        REAEnrollment ISender.REAEnrollment
        {
            get
            {
                return this.REAEnrollment;
            }
            set
            {
                this.REAEnrollment = value;
            }
        }

        #endregion

        public string AdministrationReference { get; set; }

        public string ProfessionalRegisterEnrolmentNumber { get; set; }

        public DateTime ProfessionalRegisterEnrolmentDate { get; set; }

        /// <summary>
        /// Auto-property with no initialiser, unlike Office.Location, which Office's constructor
        /// fills in.
        /// </summary>
        public REAEnrollment REAEnrollment { get; set; }
    }
    
    /// <summary>
    /// Transmitter declares no state of its own. Every ITransmitter member forwards to a property
    /// inherited from Subject, and the interface exposes no Fax, so a transmitter's fax is
    /// reachable only from .NET.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8BD47844-31EB-4481-BB78-6DA999570B27")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ITransmitter))]
    [ProgId("DalveLio.DataObjects.Transmitter")]
    public class Transmitter : Subject, ITransmitter
    {
        #region ITransmitter Members

        string ITransmitter.VatTaxId
        {
            get
            {
                return VatTaxId;
            }
            set
            {
                VatTaxId = value;
            }
        }

        string ITransmitter.FiscalCode
        {
            get
            {
                return FiscalCode;
            }
            set
            {
                FiscalCode = value;
            }
        }

        string ITransmitter.CompanyName
        {
            get
            {
                return CompanyName;
            }
            set
            {
                CompanyName = value;
            }
        }

        string ITransmitter.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        string ITransmitter.Surname
        {
            get
            {
                return Surname;
            }
            set
            {
                Surname = value;
            }
        }

        string ITransmitter.PhoneNumber
        {
            get
            {
                return PhoneNumber;
            }
            set
            {
                PhoneNumber = value;
            }
        }

        string ITransmitter.Email
        {
            get
            {
                return Email;
            }
            set
            {
                Email = value;
            }
        }

        string ITransmitter.FiscalRegime
        {
            get
            {
                return FiscalRegime;
            }
            set
            {
                FiscalRegime = value;
            }
        }

        /// <summary>
        /// Returns the same Office instance held by the transmitter, so changes a COM client makes
        /// to its fields affect this transmitter directly.
        /// </summary>
        Office ITransmitter.Office
        {
            get
            {
                return this.Office;
            }
            set
            {
                this.Office = value;
            }
        }

        #endregion
    }
    
    /// <summary>
    /// Root of the data model. The constructor builds every mandatory sub-object and every list.
    /// Sender, Transmitter, Recipient, Currency and WithholdingTax have private setters and
    /// read-only COM views, so callers can only fill those objects in place and never replace them.
    /// Optional parts such as FiscalRepresentative, Intermediary, Transport and Payment start as
    /// null.
    /// </summary>
    [ComDefaultInterface(typeof(IInvoice))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("DalveLio.DataObjects.Invoice")]
    [Guid("3E33FDBC-717C-4D85-9131-369A4ECA85C5")]
    public class Invoice : IInvoice
    {
        string IInvoice.SendingProgressiveNumber
        {
            get
            {
                return this.SendingProgressiveNumber;
            }

            set
            {
                this.SendingProgressiveNumber = value;
            }
        }


        string IInvoice.AssetsCode
        {
            get
            {
                return this.AssetsCode;
            }

            set
            {
                this.AssetsCode = value;
            }
        }

        /// <summary>
        /// IInvoice has no setter here, and the .NET setter is private. COM clients therefore
        /// populate the Sender created in the constructor and cannot swap it out; Transmitter and
        /// Recipient follow the same pattern.
        /// </summary>
        Sender IInvoice.Sender
        {
            get
            {
                return this.Sender;
            }
        }

        Transmitter IInvoice.Transmitter
        {
            get
            {
                return this.Transmitter;
            }
        }

        Recipient IInvoice.Recipient
        {
            get
            {
                return this.Recipient;
            }
        }

        /// <summary>
        /// The constructor does not create this object, so it stays null until assigned. Unlike
        /// Sender, COM clients may set it here or replace it later.
        /// </summary>
        FiscalRepresentative IInvoice.FiscalRepresentative
        {
            get
            {
                return this.FiscalRepresentative;
            }

            set
            {
                this.FiscalRepresentative = value;
            }
        }
        /// <summary>
        /// Like FiscalRepresentative, this is optional: null on a new invoice and assignable
        /// through COM.
        /// </summary>
        Intermediary IInvoice.Intermediary
        {
            get
            {
                return this.Intermediary;
            }

            set
            {
                Intermediary = value;
            }
        }

        /// <summary>
        /// The constructor creates a DocumentType, but COM clients may replace it, including with
        /// null, so readers cannot assume it is present.
        /// </summary>
        DocumentType IInvoice.DocumentType
        {
            get
            {
                return this.DocumentType;
            }
            set
            {
                DocumentType = value;
            }
        }

        /// <summary>
        /// Read-only on both sides: COM has no setter, and the .NET setter is private. Currency is
        /// always the instance created in the constructor.
        /// </summary>
        Currency IInvoice.Currency
        {
            get
            {
                return this.Currency;
            }
        }

        /// <summary>
        /// Read-only for COM clients, yet the public .NET setter lets managed code replace it,
        /// including with null.
        /// </summary>
        AccountingReason IInvoice.AccountingReason
        {
            get
            {
                return this.AccountingReason;
            }
        }

        DateTime IInvoice.DocumentDate
        {
            get
            {
                return this.DocumentDate;
            }

            set
            {
                this.DocumentDate = value;
            }
        }

        string IInvoice.DocumentNumber
        {
            get
            {
                return this.DocumentNumber;
            }

            set
            {
                this.DocumentNumber = value;
            }
        }

        string IInvoice.DocumentSerial
        {
            get
            {
                return this.DocumentSerial;
            }

            set
            {
                this.DocumentSerial = value;
            }
        }

        /// <summary>
        /// Like Currency, the WithholdingTax object is fixed at construction and can only be edited
        /// in place.
        /// </summary>
        WithholdingTax IInvoice.WithholdingTax
        {
            get
            {
                return this.WithholdingTax;
            }
        }

        decimal IInvoice.StampDuty
        {
            get
            {
                return this.StampDuty;
            }

            set
            {
                this.StampDuty = value;
            }
        }

        decimal IInvoice.Discount1
        {
            get
            {
                return this.Discount1;
            }

            set
            {
                this.Discount1 = value;
            }
        }

        decimal IInvoice.Discount2
        {
            get
            {
                return this.Discount2;
            }

            set
            {
                this.Discount2 = value;
            }
        }

        decimal IInvoice.PaymentDiscount
        {
            get
            {
                return this.PaymentDiscount;
            }
            set
            {
                this.PaymentDiscount = value;
            }
        }

        decimal IInvoice.Increase1
        {
            get
            {
                return this.Increase1;
            }

            set
            {
                this.Increase1 = value;
            }
        }

        decimal IInvoice.Increase2
        {
            get
            {
                return this.Increase2;
            }

            set
            {
                this.Increase2 = value;
            }
        }

        decimal IInvoice.PaymentIncrease
        {
            get
            {
                return this.PaymentIncrease;
            }

            set
            {
                this.PaymentIncrease = value;
            }
        }

        decimal IInvoice.TotalAmount
        {
            get
            {
                return this.TotalAmount;
            }

            set
            {
                this.TotalAmount = value;
            }
        }

        decimal IInvoice.Rounding
        {
            get
            {
                return this.Rounding;
            }

            set
            {
                this.Rounding = value;
            }
        }

        /// <summary>
        /// Transport is not created by the constructor, so it is null until a caller assigns it.
        /// </summary>
        Transport IInvoice.Transport
        {
            get
            {
                return this.Transport;
            }

            set
            {
                this.Transport = value;
            }
        }

        string IInvoice.Note
        {
            get
            {
                return this.Note;
            }

            set
            {
                this.Note = value;
            }
        }

        /// <summary>
        /// Payment is not created by the constructor and stays null until assigned.
        /// </summary>
        Payment IInvoice.Payment
        {
            get
            {
                return this.Payment;
            }

            set
            {
                this.Payment = value;
            }
        }

        /// <summary>
        /// The COM getter reads the public property, not the backing field, so COM clients see the
        /// same adjusted value as .NET callers: a stored 1 is read as 2.
        /// </summary>
        int IInvoice.QuantityDecimalNumber
        {
            get
            {
                return this.QuantityDecimalNumber;
            }

            set
            {
                QuantityDecimalNumber = value;
            }
        }

        /// <summary>
        /// Each COM Add method forwards to the public Add method, which appends to the list created
        /// in the constructor. Items are kept in insertion order, and duplicates and nulls are
        /// accepted.
        /// </summary>
        void IInvoice.AddRowDetail(RowDetail rowDetail)
        {
            AddRowDetail(rowDetail);
        }

        void IInvoice.AddDeliveryNoteReference(DeliveryNoteReference deliveryNoteReference)
        {
            AddDeliveryNoteReference(deliveryNoteReference);
        }

        /// <summary>
        /// ToArray builds a new array on every read. Writing into that array does not change the
        /// invoice's list, so new entries must go through AddDeliveryNoteReference.
        /// </summary>
        DeliveryNoteReference[] IInvoice.DeliveryNoteReferences { get { return this.DeliveryNoteReferences.ToArray(); } }

        void IInvoice.AddOrderPurchaseReference(OrderPurchaseReference orderPurchaseReference)
        {
            AddOrderPurchaseReference(orderPurchaseReference);
        }

        OrderPurchaseReference[] IInvoice.OrderPurchaseReferences { get { return this.OrderPurchaseReferences.ToArray(); } }

        void IInvoice.AddContractReference(ContractReference contractReference)
        {
            AddContractReference(contractReference);
        }

        ContractReference[] IInvoice.ContractReferences { get { return this.ContractReferences.ToArray(); } }

        void IInvoice.AddAgreementReference(AgreementReference agreementReference)
        {
            AddAgreementReference(agreementReference);
        }

        AgreementReference[] IInvoice.AgreementReferences { get { return this.AgreementReferences.ToArray(); } }

        void IInvoice.AddLinkedInvoiceReference(LinkedInvoiceReference linkedInvoiceReference)
        {
            AddLinkedInvoiceReference(linkedInvoiceReference);
        }

        LinkedInvoiceReference[] IInvoice.LinkedInvoiceReferences { get { return this.LinkedInvoiceReferences.ToArray(); } }

        void IInvoice.AddInsuranceFund(InsuranceFund insuranceFund)
        {
            AddInsuranceFund(insuranceFund);
        }

        InsuranceFund[] IInvoice.InsuranceFunds { get { return this.InsuranceFunds.ToArray(); } }

        void IInvoice.AddSummary(Summary summary)
        {
            AddSummary(summary);
        }

        Summary[] IInvoice.Summaries { get { return this.Summaries.ToArray(); } }

        /// <summary>
        /// Backing field for QuantityDecimalNumber. It stores the value exactly as given, and any
        /// adjustment is applied only when the value is read.
        /// </summary>
        int quantityDecimalNumber;

        /// <summary>
        /// Creating every sub-object and list here is what lets callers write through
        /// invoice.Sender or call an Add method on a fresh instance without null checks.
        /// </summary>
        public Invoice()
        {
            this.DocumentType = new DocumentType();
            this.Sender = new Sender();
            this.Transmitter = new Transmitter();
            this.Recipient = new Recipient();
            this.WithholdingTax = new WithholdingTax();
            this.Currency = new Currency();
            this.AccountingReason = new AccountingReason();
            // Each list starts empty rather than null, so enumerating a collection on a new
            // invoice yields nothing instead of throwing.
            this.rowDetails = new List<RowDetail>();
            this.deliveryNoteReferences = new List<DeliveryNoteReference>();
            this.orderPurchaseReferences = new List<OrderPurchaseReference>();
            this.contractReferences = new List<ContractReference>();
            this.agreementReferences = new List<AgreementReference>();
            this.linkedInvoiceReferences = new List<LinkedInvoiceReference>();
            this.insuranceFunds = new List<InsuranceFund>();
            this.summaries = new List<Summary>();
        }


        public string SendingProgressiveNumber { get; set; }

        public string AssetsCode { get; set; }

        /// <summary>
        /// The private setter means only this class can replace the Sender, and in this code only
        /// the constructor does so.
        /// </summary>
        public Sender Sender { get; private set; }

        public Transmitter Transmitter { get; private set; }

        public Recipient Recipient { get; private set; }


        public FiscalRepresentative FiscalRepresentative { get; set; }

        public Intermediary Intermediary { get; set; }


        public DocumentType DocumentType { get; set; }

        /// <summary>
        /// Public setter, though COM sees this property as read-only.
        /// </summary>
        public AccountingReason AccountingReason { get; set; }


        public Currency Currency { get; private set; }


        public DateTime DocumentDate { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSerial { get; set; }


        public WithholdingTax WithholdingTax { get; private set; }

        /// <summary>
        /// Plain decimal with no COM Currency marshalling, unlike REAEnrollment.PaidUpCapital.
        /// </summary>
        public decimal StampDuty { get; set; }

        public decimal Discount1 { get; set; }

        public decimal Discount2 { get; set; }

        public decimal PaymentDiscount { get; set; }

        public decimal Increase1 { get; set; }

        public decimal Increase2 { get; set; }

        public decimal PaymentIncrease { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal Rounding { get; set; }

        public Transport Transport { get; set; }

        public string Note { get; set; }

        public Payment Payment { get; set; }

        /// <summary>
        /// A stored value of 1 is read back as 2, because 1 is the only int strictly between 0 and
        /// 2. Every other value passes through unchanged: 0 reads as 0, 3 as 3, and a negative
        /// value as itself. So 0 stays available to mean "not set", while any positive setting
        /// yields at least two decimals.
        /// </summary>
        public int QuantityDecimalNumber
        {
            get
            {
                if (quantityDecimalNumber > 0 && quantityDecimalNumber < 2) return 2;

                return quantityDecimalNumber;
            }
            set
            {
                quantityDecimalNumber = value;
            }
        }

        /// <summary>
        /// Row list created in the constructor. It can grow only through AddRowDetail, since no
        /// method removes or replaces rows.
        /// </summary>
        private List<RowDetail> rowDetails;
        public void AddRowDetail(RowDetail rowDetail)
        {
            this.rowDetails.Add(rowDetail);
        }
        /// <summary>
        /// Returns the live list typed as IEnumerable rather than a copy. Adding a row while a
        /// caller is still enumerating throws InvalidOperationException on the next iteration step.
        /// </summary>
        public IEnumerable<RowDetail> RowDetails
        {
            get
            {
                return this.rowDetails;
            }
        }


        /// <summary>
        /// Collects the non-zero values among Discount1, Discount2 and PaymentDiscount, always in
        /// that order, so zero means "no discount". For example, Discount1 = 10, Discount2 = 0 and
        /// PaymentDiscount = 2 give [10, 2], and the result no longer records which field each
        /// value came from. Negative values are kept, and a new list is built on every call.
        /// </summary>
        public IEnumerable<decimal> Discounts()
        {
            List<decimal> discounts = new List<decimal>();
            if (Discount1 != 0) discounts.Add(Discount1);
            if (Discount2 != 0) discounts.Add(Discount2);
            if (PaymentDiscount != 0) discounts.Add(PaymentDiscount);
            return discounts;
        }

        /// <summary>
        /// Same rule as Discounts: non-zero values of Increase1, Increase2 and PaymentIncrease in
        /// that fixed order. Increase1 = 0, Increase2 = 5 and PaymentIncrease = 0 give [5], and an
        /// invoice with all three at zero gives an empty sequence.
        /// </summary>
        public IEnumerable<decimal> Increases()
        {
            List<decimal> increases = new List<decimal>();
            if (Increase1 != 0) increases.Add(Increase1);
            if (Increase2 != 0) increases.Add(Increase2);
            if (PaymentIncrease != 0) increases.Add(PaymentIncrease);
            return increases;
        }

        /// <summary>
        /// Like every reference list here, it is created in the constructor and has no remove or
        /// clear method, so its contents only grow.
        /// </summary>
        private List<DeliveryNoteReference> deliveryNoteReferences;
        public void AddDeliveryNoteReference(DeliveryNoteReference deliveryNoteReference)
        {
            this.deliveryNoteReferences.Add(deliveryNoteReference);
        }
        /// <summary>
        /// The live list for .NET callers. COM callers get a separate array copy through IInvoice.
        /// </summary>
        public IEnumerable<DeliveryNoteReference> DeliveryNoteReferences
        {
            get
            {
                return this.deliveryNoteReferences;
            }
        }

        private List<OrderPurchaseReference> orderPurchaseReferences;
        public void AddOrderPurchaseReference(OrderPurchaseReference orderPurchaseReference)
        {
            this.orderPurchaseReferences.Add(orderPurchaseReference);
        }
        public IEnumerable<OrderPurchaseReference> OrderPurchaseReferences
        {
            get
            {
                return this.orderPurchaseReferences;
            }
        }

        private List<ContractReference> contractReferences;
        public void AddContractReference(ContractReference contractReference)
        {
            this.contractReferences.Add(contractReference);
        }
        public IEnumerable<ContractReference> ContractReferences
        {
            get
            {
                return this.contractReferences;
            }
        }

        private List<AgreementReference> agreementReferences;
        public void AddAgreementReference(AgreementReference agreementReference)
        {
            // Unlike the other Add methods, this one omits this., but it reaches the same private
            // field.
            agreementReferences.Add(agreementReference);
        }
        public IEnumerable<AgreementReference> AgreementReferences
        {
            get
            {
                return this.agreementReferences;
            }
        }

        private List<LinkedInvoiceReference> linkedInvoiceReferences;
        public void AddLinkedInvoiceReference(LinkedInvoiceReference linkedInvoiceReference)
        {
            this.linkedInvoiceReferences.Add(linkedInvoiceReference);
        }
        public IEnumerable<LinkedInvoiceReference> LinkedInvoiceReferences
        {
            get
            {
                return this.linkedInvoiceReferences;
            }
        }


        /// <summary>
        /// Insurance fund entries, read back in the order they were added.
        /// </summary>
        private List<InsuranceFund> insuranceFunds;
        public IEnumerable<InsuranceFund> InsuranceFunds
        {
            get
            {
                return this.insuranceFunds;
            }
        }
        public void AddInsuranceFund(InsuranceFund insuranceFund)
        {
            this.insuranceFunds.Add(insuranceFund);
        }


        /// <summary>
        /// Summary entries. The invoice does not compute them from the rows; callers add each one
        /// through AddSummary, and they are kept in insertion order.
        /// </summary>
        private List<Summary> summaries;
        public void AddSummary(Summary summary)
        {
            this.summaries.Add(summary);
        }
        public IEnumerable<Summary> Summaries
        {
            get
            {
                return this.summaries;
            }
        }
    }

    /// <summary>
    /// Pairs a code type with its value. It carries no COM attributes, so it stays out of the
    /// COM-registered types above.
    /// </summary>
    public class ProductCode
    {
        public string Type { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Holds a single code string and, like ProductCode, carries no COM attributes.
    /// </summary>
    public class SerialNumberDetail
    {
        public string Code { get; set; }
    }
}
