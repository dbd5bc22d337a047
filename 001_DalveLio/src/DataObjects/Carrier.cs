/*
 * Holds carrier data for a COM client. The identity fields, the names and the office come from the
 * Subject base class; this class adds only the driving licence number. The explicit ICarrier
 * members forward each read and write to the matching inherited or own property, so COM and .NET
 * code share the same values.
 */
namespace DalveLio.DataObjects
{
    using System.Runtime.InteropServices;

    [Guid("8F9731E1-1B08-4AB9-9A03-65296FD6B427")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ICarrier))]
    [ProgId("DalveLio.DataObjects.Carrier")]
    [ComVisible(true)]
    public class Carrier : Subject, ICarrier
    {
        /// <summary>
        /// Numero della patente
        /// </summary>
        public string DrivingLicenseNumber
        {
            get;
            set;
        }

        #region ICarrier Members

        /// <summary>
        /// VatTaxId, FiscalCode, CompanyName, Name, Surname and Office forward to inherited members
        /// with no check added here.
        /// </summary>
        string ICarrier.VatTaxId
        {
            get
            {
                return this.VatTaxId;
            }
            set
            {
                this.VatTaxId = value;
            }
        }

        string ICarrier.FiscalCode
        {
            get
            {
                return this.FiscalCode;
            }
            set
            {
                this.FiscalCode = value;
            }
        }

        string ICarrier.CompanyName
        {
            get
            {
                return this.CompanyName;
            }
            set
            {
                this.CompanyName = value;
            }
        }

        string ICarrier.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        string ICarrier.Surname
        {
            get
            {
                return this.Surname;
            }
            set
            {
                this.Surname = value;
            }
        }

        /// <summary>
        /// The licence number is a plain string with no format check; null is stored as given.
        /// </summary>
        string ICarrier.DrivingLicenseNumber
        {
            get
            {
                return this.DrivingLicenseNumber;
            }
            set
            {
                this.DrivingLicenseNumber = value;
            }
        }

        Office ICarrier.Office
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
