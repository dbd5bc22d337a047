/*
 * Declares the COM-facing contracts for the data an electronic invoice carries: who transmits it,
 * who sells and who receives it, the per-rate tax summary with its charges, transport, withholding
 * tax and work orders, plus integer enumerations for row kinds, amount kinds and payment
 * conditions. Every interface is dual, so a COM client may bind early through the vtable or late
 * by name through IDispatch, and each has a fixed GUID that clients record. Implementing classes
 * hold the state; these members only read and write it, except ISummary.AddCharge, which appends
 * to the read-only Charges list. Decimal amounts cross the boundary as COM CURRENCY and dates as
 * COM DATE values.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Schema;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// Contains the transmitter data
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("34B41B36-8203-4C07-85CB-51E22790397A")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)] 
    public interface ITransmitter
    {
        /// <summary>
        /// Identifies the transmitter from the VAT code
        /// </summary>
        string VatTaxId
        {
            // Because the interface is dual, each getter and setter takes a fixed vtable slot in
            // declaration order, so inserting, removing or reordering members here shifts those
            // slots for clients compiled against this GUID.
            get;
            set;
        }

        /// <summary>
        /// Identifies the transmitter from the Fiscal code
        /// </summary>
        string FiscalCode
        {
            // Held apart from VatTaxId, so a transmitter can be identified by either one; the
            // interface neither requires both nor checks the format of either.
            get;
            set;
        }

        /// <summary>
        /// trasmitter company name
        /// </summary>
        string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// trasmitter name
        /// </summary>
        string Name
        {
            // Name, Surname and CompanyName are independent strings, and the interface does not
            // make one exclude the others.
            get;
            set;
        }

        /// <summary>
        /// trasmitter surname
        /// </summary>
        string Surname
        {
            get;
            set;
        }

        /// <summary>
        /// Phone Number
        /// </summary>
        string PhoneNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Email Address
        /// </summary>
        string Email
        {
            get;
            set;
        }

        /// <summary>
        /// trasmitter fiscal regime
        /// </summary>
        string FiscalRegime
        {
            // A free string rather than an enumeration, so any value passes through COM unchecked
            // at this level.
            get;
            set;
        }

        /// <summary>
        /// Office data if applicable
        /// </summary>
        Office Office
        {
            // The same Office type appears on ISender and ISubject, so one Office value can serve
            // any of the three parties.
            get;
            set;
        }
    }

    /// <summary>
    /// Represents the subject that is transmitting the invoice
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("7F03C876-7F4E-459F-A5BD-CFC183DCB2D4")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)] 
    public interface ISender
    {
        /// <summary>
        /// identifies the sender in the administration 
        /// </summary>
        string AdministrationReference
        {
            // Only ISender declares AdministrationReference, the professional register pair and
            // REAEnrollment; ISubject otherwise carries most of the same members.
            get;
            set;
        }

        /// <summary>
        /// Identifaies the country of residency for the seller
        /// </summary>
        /// <remarks>Default value is IT </remarks>
        string CountryISOCode
        {
            // An interface cannot supply a default, so the IT value noted above has to be set by
            // the implementing class.
            get;
            set;
        }

        /// <summary>
        /// VAT identifier for the seller
        /// </summary>
        string VatTaxId
        {
            get;
            set;
        }

        /// <summary>
        /// Fiscal identifier for the seller
        /// </summary>
        string FiscalCode
        {
            get;
            set;
        }

        /// <summary>
        /// Seller's company name
        /// </summary>
        string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// Seller's name if the name is not the company name
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Seller's surname
        /// </summary>
        string Surname
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the phone number to be used by the recipient to contact the seller
        /// </summary>
        string PhoneNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the seller's fax number
        /// </summary>
        string Fax
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the seller's email address
        /// </summary>
        string Email
        {
            get;
            set;
        }

        /// <summary>
        /// The professional register enrolment number if available
        /// </summary>
        string ProfessionalRegisterEnrolmentNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The professional register enrolment date if available
        /// </summary>
        DateTime ProfessionalRegisterEnrolmentDate
        {
            // A non-nullable DateTime always holds a value, so a missing enrolment date cannot be
            // signalled with null; an unset field is DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// The VAT regime to be used by the seller for the invoice components
        /// </summary>
        /// <remarks>The value will be taken from the Enumeration  VatRegime in the DocumentHeader</remarks>
        string FiscalRegime
        {
            get;
            set;
        }

        /// <summary>
        /// the seller's office nformation if available
        /// </summary>
        Office Office
        {
            get;
            set;
        }

        /// <summary>
        /// The seller's details assigning the seller in the national Rea register
        /// </summary>
        REAEnrollment REAEnrollment
        {
            // Neither ITransmitter nor ISubject declares this member, so only the seller can carry
            // REAEnrollment.
            get;
            set;
        }
    }

    /// <summary>
    /// Defines the generic subject involved  in the passive invoice's flow e.g. the user that receives the Invoice
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("8FBF5F9C-1ABE-4543-A412-8E8F828E5BE6")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)] 
    public interface ISubject
    {


        /// <summary>
        /// Identifaies the country of residency for the seller
        /// </summary>
        /// <remarks>Default value is IT </remarks>
        string CountryISOCode
        {
            // ISubject does not inherit from ISender, so to COM the two are unrelated interfaces
            // even where their members match, and a value of one cannot be passed where the other
            // is expected.
            get;
            set;
        }

        /// <summary>
        /// VAT identifier for the seller
        /// </summary>
        string VatTaxId
        {
            get;
            set;
        }

        /// <summary>
        /// Fiscal identifier for the seller
        /// </summary>
        string FiscalCode
        {
            get;
            set;
        }

        /// <summary>
        /// Seller's company name
        /// </summary>
        string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// Seller's name if the name is not the company name
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Seller's surname
        /// </summary>
        string Surname
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the phone number to be used by the recipient to contact the seller
        /// </summary>
        string PhoneNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the seller's fax number
        /// </summary>
        string Fax
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the seller's email address
        /// </summary>
        string Email
        {
            get;
            set;
        }

        /// <summary>
        /// The VAT regime to be used by the seller for the invoice components
        /// </summary>
        /// <remarks>The value will be taken from the Enumeration  VatRegime in the DocumentHeader</remarks>
        string FiscalRegime
        {
            get;
            set;
        }

        /// <summary>
        /// the seller's office nformation if available
        /// </summary>
        Office Office
        {
            get;
            set;
        }

        /// <summary>
        /// PEC is the one member ISubject has that ISender lacks; like the other strings, it is not
        /// checked here.
        /// </summary>
        string PEC
        {

            get;
            set;
        }

        }

    /// <summary>
    /// Defines a detail shown in the invoice's totals, an invoice can have more than one of this passing different types of charges
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6A11061E-60BA-4812-8179-F3AC1BF5A51B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)] 
    public interface ISummary
    {

        /// <summary>
        /// Identifies the tax percentage to be applied to the amount
        /// </summary>
        decimal TaxRate
        {
            // CURRENCY stores a 64-bit integer scaled by 10,000, so a rate of 22.5 travels as
            // 225000, and any digits beyond the fourth decimal place cannot be represented
            // exactly.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// Identifies the tax code used to calculate the tax amount
        /// </summary>
        /// <remarks>Valid values are listed in Codici Tributo : http://www.fatturapa.gov.it/export/fatturazione/it/Normativa/documenti/DocFormatoDelivePA3.1.pdf </remarks>
        string TaxCode
        {
            get;
            set;
        }

        /// <summary>
        /// TaxDescription and TaxDescriptionPersonalizzata are separate strings, and nothing here
        /// says which one an implementation uses.
        /// </summary>
        string TaxDescription { get; set; }

        string TaxDescriptionPersonalizzata { get; set; }

        /// <summary>
        /// Identifies the taxable amount for this total line
        /// </summary>
        decimal TaxableAmount
        {
            // CURRENCY spans roughly plus or minus 922 trillion, so a decimal outside that range
            // cannot be converted when it crosses to COM.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        decimal RoundingTaxableAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// The interface declares no computation linking TaxableAmount, RoundingTaxableAmount,
        /// TaxRate and TaxAmount: with 100 at 22 a client would expect 22, but whatever value is
        /// set is what is stored.
        /// </summary>
        decimal TaxAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// Adds a charge to the invoice summary
        /// </summary>
        void AddCharge(ChargeType chargeType, string code, string description, [MarshalAs(UnmanagedType.Currency)]decimal amount, [MarshalAs(UnmanagedType.Currency)] decimal taxRate, string taxCode);

        /// <summary>
        /// Being get-only, the array cannot be replaced by a COM client, so AddCharge is the only
        /// member this interface offers for adding entries; its amount and taxRate travel as
        /// CURRENCY, like the properties above.
        /// </summary>
        Charge[] Charges
        {
            get;
        }
    }

    /// <summary>
    /// Dual and COM-visible like the other interfaces; its quantities mix an int item count with
    /// CURRENCY weights that keep up to four decimal places.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("DDEE838C-E9C6-4173-B1EB-BA4839AFF7AC")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface ITransport
    {

        string GoodsDescription { get; set; }

        string Vehicle { get; set; }

        string Reason { get; set; }

        /// <summary>
        /// An int crosses COM as a 32-bit integer, so counts above 2,147,483,647 cannot be stored;
        /// zero is both a legal value and the default.
        /// </summary>
        int ItemsNumber { get; set; }

        string UnitOfMeasurement { get; set; }

        /// <summary>
        /// Gross and net weights are independent values, and nothing here requires NetWeights to
        /// stay at or below GrossWeights.
        /// </summary>
        decimal GrossWeights { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal NetWeights { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Non-nullable, like the enrolment date, so it always carries a value, even when none was
        /// set.
        /// </summary>
        DateTime StartDate { get; set; }

        /// <summary>
        /// Carrier and ReturnedAddress declare both accessors, so a client can replace the whole
        /// object, unlike ISummary.Charges.
        /// </summary>
        Carrier Carrier { get; set; }

        ReturnedAddress ReturnedAddress { get; set; }

    }

    /// <summary>
    /// Defines the withholding tax applied to the invoice
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("8D23AE4D-E8D3-4702-9FB2-32A58189037E")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)] 
    public interface IWithholdingTax
    {
        /// <summary>
        /// fixed amount of the withholding
        /// </summary>
        decimal AmountValue
        {
            // The fixed amount and the percentage are independent properties, and the interface
            // does not say which one takes precedence when both are set.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// percentage value of the withholding
        /// </summary>
        decimal PercentageValue
        {
            // A percentage of 20 travels as CURRENCY 200000; four decimal places is the most that
            // can be represented.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// A free string rather than an enumeration, so no reason value is rejected at this level.
        /// </summary>
        string ReasonPayment
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Pairs a Code with a Quantity; Quantity is CURRENCY, so fractional quantities pass, for
    /// example 1.5 as 15000.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("F8C9FA7E-7F0E-40D2-B3A5-79CCCE124174")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IWorkOrder
    {
        string Code
        {
            get;
            set;
        }

        decimal Quantity { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
    }

    /// <summary>
    /// Members start at 1, so default(RowDetailTypes) is 0, which names no member; an uninitialised
    /// field of this type holds that value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("0C3727FB-9147-4C5B-9BB5-B74B584F0CAF")]
    public enum RowDetailTypes
    {
        /// <summary>
        /// The DispId numbers run from 0 and so sit one below each member's value; the enum crosses
        /// COM as its integer value, for example Forfait as 4.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        GoodsAndServices = 1,    //  Normal row that is billed to the customer
        [System.Runtime.InteropServices.DispId(1)]
        Descriptive = 2,         //  Descriptive item will not be charged to the user
        [System.Runtime.InteropServices.DispId(2)]
        Comment = 3,             //  Comment items may be empty has no quantity nor price nor discount and prints the description
        [System.Runtime.InteropServices.DispId(3)]
        Forfait = 4,             //  Special kind of item that is used to sell hours to the customer
        [System.Runtime.InteropServices.DispId(4)]
        OutOfStock = 5,          //  Invitem item kind that will nevere be billed and is used to track and print out of stock messages
    }
    /// <summary>
    /// Same scheme as RowDetailTypes: values run from 1 to 3, and 0 matches none of them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("2A95C048-7310-40CD-A632-D884541A1752")]
    public enum RowAmountType
    {
        [System.Runtime.InteropServices.DispId(0)]
        NetAmount = 1,
        [System.Runtime.InteropServices.DispId(1)]
        DocumentedCharges = 2,
        [System.Runtime.InteropServices.DispId(2)]
        Advance = 3
    }

    /// <summary>
    /// Represents the payment schedule in the invoice and its details, used to split the amount and charges in different parts
    /// </summary>
    /// <remarks>this is usually handy when the client is delaying the payment in different moments of time</remarks>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("F18E61F4-6DD4-4BE1-B19D-36DED87E3BE6")]
    public enum PaymentConditions
    {
        /// <summary>
        /// A number outside 1 to 3 is not rejected by the enum type itself, since a C# enum
        /// variable can hold any value of its underlying int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        PayByInstalments = 1,//  Pay by parts
        [System.Runtime.InteropServices.DispId(1)]
        PaymentInFull = 2,//  Payment in full
        [System.Runtime.InteropServices.DispId(2)]
        AdvancePayment = 3 //  Advance payment
    }
}
