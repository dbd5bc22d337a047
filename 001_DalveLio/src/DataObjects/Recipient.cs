/*
 * Describes the invoice recipient by reusing every field of Subject and adding Code. The
 * IRecipient members forward to those shared properties, so setting a value through IRecipient or
 * through ISubject writes the same storage. The Subject constructor runs first, so a new Recipient
 * already has an Office with a Location.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    /// <summary>
    /// Recipient derives from Subject, which is itself COM-visible. The class therefore answers to
    /// IRecipient by default while still implementing ISubject through inheritance.
    /// </summary>
    [ComVisible(true)]
    [Guid("CDC8FD6B-773E-426B-928D-5638D0786272")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IRecipient))]
    [ProgId("DalveLio.DataObjects.Recipient")]
    public class Recipient : Subject, IRecipient
    {

        #region IRecipient Members

        /// <summary>
        /// Code is the only value Recipient stores itself; all the other IRecipient members reach
        /// properties declared on Subject.
        /// </summary>
        string IRecipient.Code
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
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
        /// Returns the Office instance the Subject constructor created, unless it has been
        /// replaced. A client editing that Office's Location therefore changes what this recipient
        /// holds.
        /// </summary>
        Office IRecipient.Office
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

        public string Code { get; set; }



        /// <summary>
        /// This member sits outside the region but forwards in the same way, to the CodEORI
        /// property inherited from Subject.
        /// </summary>
        string IRecipient.CodEORI {
            get {
                return CodEORI;
            }
            set {
                CodEORI = value;
            }
        }
    }
}
