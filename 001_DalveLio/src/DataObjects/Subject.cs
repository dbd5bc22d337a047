/*
 * Holds the fields shared by every party on the invoice, which Sender, Recipient and Transmitter
 * inherit. Each ISubject member forwards to the public auto-property of the same name, so the
 * derived interfaces and ISubject all read and write the same storage. The constructor builds an
 * Office, which in turn builds a Location, so a fresh party is ready for its address fields.
 * IsNaturalPerson, visible only within the assembly, classifies a party by its surname alone.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    [ComVisible(true)]
    [Guid("B26F3714-9311-4AE5-8D52-70758EC9D4B9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISubject))]
    [ProgId("DalveLio.DataObjects.Subject")]
    public class Subject : ISubject
    {
        #region ISubject Members

        string ISubject.CountryISOCode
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

        string ISubject.VatTaxId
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

        string ISubject.FiscalCode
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

        string ISubject.CompanyName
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

        string ISubject.Name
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

        string ISubject.Surname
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

        string ISubject.PhoneNumber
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

        string ISubject.Fax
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

        string ISubject.Email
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

        string ISubject.FiscalRegime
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

        Office ISubject.Office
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
        string ISubject.PEC {
            get {
                return PEC;
            }
            set {
                PEC = value;
            }
        }
        #endregion
        /// <summary>
        /// Creating the Office here gives every derived party a non-null Office and
        /// Office.Location. The derived classes declare no constructors, so this one always runs.
        /// </summary>
        public Subject() {
            Office = new Office();
        }
        public string CountryISOCode { get; set; }
        public string VatTaxId { get; set; }
        public string FiscalCode { get; set; }
        public string CompanyName { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string PhoneNumber { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string FiscalRegime { get; set; }
        public Office Office { get; set; }
        public string PEC { get; set; }
        /// <summary>
        /// CodEORI is stored here for every party, though of the classes shown only Recipient
        /// forwards an interface member to it.
        /// </summary>
        public string CodEORI { get; set; }
        /// <summary>
        /// Treats a party as a natural person exactly when Surname is non-null and non-empty. Any
        /// non-empty surname, even a single space, gives true, while null or "" gives false even
        /// when Name is set. CompanyName is not consulted, and the method is internal, so COM
        /// clients cannot call it.
        /// </summary>
        internal bool IsNaturalPerson()
        {
            return !string.IsNullOrEmpty(Surname);
        }
    }
}
