/*
 * Holds the identity and contact data of one party: country, tax identifiers, company or personal
 * names, phone, fax, email, fiscal regime, PEC and an office. Carrier and FiscalRepresentative
 * derive from it, reuse its properties and add narrower COM interfaces. The explicit ISubject
 * members forward one to one to the public properties, so state set over COM and over .NET is
 * shared. A subject counts as a natural person only when it has a surname.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B26F3714-9311-4AE5-8D52-70758EC9D4B9")]
    [ProgId("DalveLio.DataObjects.Subject")]
    [ComDefaultInterface(typeof(ISubject))]
    public class Subject :  ISubject
    {
        /// <summary>
        /// None of these strings is validated or trimmed, and each starts as null.
        /// </summary>
        public string CountryISOCode { get; set; }
        public string VatTaxId { get; set; }
        public string FiscalCode { get; set; }
        public string CompanyName { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }

        public string PhoneNumber { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Stored as free text, with no check against any list of codes.
        /// </summary>
        public string FiscalRegime { get; set; }

        public Office Office { get; set; }

        public string PEC { get; set; }

        public Subject()
        {
            // Creating the Office here means a new subject, and every derived party, starts with a
            // non-null Office; a later assignment can still replace it with null.
            this.Office = new Office();
        }
        /// <summary>
        /// Decided only by Surname: a non-empty surname means a person even when CompanyName is
        /// also set, and a Name on its own does not count.
        /// </summary>
        internal bool IsNaturalPerson()
        {
            return !String.IsNullOrEmpty(Surname);
        }

        #region COM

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

        string ISubject.PEC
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
    }    
}
