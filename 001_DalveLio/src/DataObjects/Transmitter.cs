/*
 * Describes the party that transmits the invoice file. It adds no storage of its own: every
 * ITransmitter member forwards to a property inherited from Subject. A transmitter's data is
 * therefore exactly a Subject's, reached through a narrower interface, and the base constructor
 * gives it an Office with a Location.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    /// <summary>
    /// The default COM interface is ITransmitter. Because the class is a Subject, the object also
    /// implements ISubject, which reaches the same values.
    /// </summary>
    [ComVisible(true)]
    [Guid("8BD47844-31EB-4481-BB78-6DA999570B27")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ITransmitter))]
    [ProgId("DalveLio.DataObjects.Transmitter")]
    public class Transmitter : Subject, ITransmitter
    {
        #region ITransmitter Members

        /// <summary>
        /// VatTaxId and the members after it read and write the inherited Subject properties
        /// directly, so a value set through ISubject shows up here too.
        /// </summary>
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
        /// Returns the Office created by the Subject constructor unless it has been replaced.
        /// Assigning null here leaves the transmitter without an office.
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
}
