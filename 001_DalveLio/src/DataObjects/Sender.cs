/*
 * Describes the invoice sender. It inherits every party field from Subject and adds an
 * administration reference, a professional register enrolment and a REAEnrollment. The ISender
 * members forward to these properties, whether they are declared here or on Subject, so COM and
 * managed code share one set of values. The inherited constructor supplies an Office with a
 * Location.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    /// <summary>
    /// COM clients get ISender as the default interface. Changing the Guid or ProgId breaks clients
    /// registered against the old values.
    /// </summary>
    [ComVisible(true)]
    [Guid("D9D9043B-DC41-4706-B4C8-C162FB0EDF0B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISender))]
    [ProgId("DalveLio.DataObjects.Sender")]
    public class Sender: Subject, ISender
    {
       
        #region ISender Members

        /// <summary>
        /// AdministrationReference is one of the values Sender stores itself rather than inheriting
        /// from Subject.
        /// </summary>
        string ISender.AdministrationReference
        {
            get
            {
                return AdministrationReference;
            }
            set
            {
                AdministrationReference = value;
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

        /// <summary>
        /// Fax forwards to the Fax property declared on Subject, so it holds the same value that
        /// ISubject.Fax returns.
        /// </summary>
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
        /// ProfessionalRegisterEnrolmentDate is not nullable, so a sender with no enrolment date
        /// reads back as default(DateTime). Only a comparison with that value shows that the date
        /// was never set.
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
        /// Unlike Office, REAEnrollment is not created by any constructor, so it stays null until a
        /// client assigns an instance.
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

        /// <summary>
        /// The properties below are what Sender adds to Subject; everything else that ISender
        /// exposes lives on the base class.
        /// </summary>
        public string AdministrationReference { get; set; }

        public string ProfessionalRegisterEnrolmentNumber { get; set; }
        public DateTime ProfessionalRegisterEnrolmentDate { get; set; }
        public REAEnrollment REAEnrollment { get; set; }
    }
}
