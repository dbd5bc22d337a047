/*
 * Carrier party built on Subject that adds a driving licence number. Its ICarrier members forward
 * to the inherited Subject properties and to DrivingLicenseNumber, so through that interface COM
 * sees only the tax identifiers, the names, the licence and the office. The contact fields of
 * Subject stay reachable through the class, or through ISubject, which Carrier inherits from
 * Subject.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8F9731E1-1B08-4AB9-9A03-65296FD6B427")]
    [ProgId("DalveLio.DataObjects.Carrier")]
    [ComDefaultInterface(typeof(ICarrier))]
    public class Carrier : Subject, ICarrier
    {
        /// <summary>
        /// Not part of Subject, so it can be reached only through Carrier or ICarrier.
        /// </summary>
        public string DrivingLicenseNumber { get; set; }

        #region COM

        string ICarrier.VatTaxId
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

        string ICarrier.FiscalCode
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

        string ICarrier.CompanyName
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

        string ICarrier.Name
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

        string ICarrier.Surname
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

        string ICarrier.DrivingLicenseNumber
        {
            get
            {
                return DrivingLicenseNumber;
            }
            set
            {
                DrivingLicenseNumber = value;
            }
        }

        /// <summary>
        /// Reads the Office that Subject's constructor created unless it has been replaced. A write
        /// here replaces the instance that Subject, ISubject and ICarrier all share.
        /// </summary>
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
