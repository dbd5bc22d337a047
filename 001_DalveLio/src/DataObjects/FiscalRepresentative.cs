/*
 * Fiscal representative as a COM-creatable object. Identity and office data live in the Subject
 * base class, and the explicit IFiscalRepresentative members forward to those inherited properties
 * so COM clients can read and write them.
 */
using System;
using System.Runtime.InteropServices;


namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("416E58F6-796B-4739-8108-9A4DE0376A13"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IFiscalRepresentative)),
        ProgId("DalveLio.DataObjects.FiscalRepresentative")
    ]
    public class FiscalRepresentative : Subject, IFiscalRepresentative
    {

        /// <summary>
        /// VatTaxId and FiscalCode are stored side by side with no check between them, and
        /// whichever the caller sets is kept as given. The same holds for CompanyName against Name
        /// and Surname.
        /// </summary>
        string IFiscalRepresentative.VatTaxId
        {
            set
            {
                this.VatTaxId = value;
            }
            get
            {
                return this.VatTaxId;
            }
        }

        string IFiscalRepresentative.FiscalCode
        {
            set
            {
                this.FiscalCode = value;
            }
            get
            {
                return this.FiscalCode;
            }
        }

        string IFiscalRepresentative.CompanyName
        {
            set
            {
                this.CompanyName = value;
            }
            get
            {
                return this.CompanyName;
            }
        }

        string IFiscalRepresentative.Name
        {
            set
            {
                this.Name = value;
            }
            get
            {
                return this.Name;
            }
        }

        string IFiscalRepresentative.Surname
        {
            set
            {
                this.Surname = value;
            }
            get
            {
                return this.Surname;
            }
        }

        /// <summary>
        /// This Office member has a setter, unlike the same member on Intermediary, so COM callers
        /// can assign a different Office here. The getter returns whatever the base class holds.
        /// </summary>
        Office IFiscalRepresentative.Office
        {
            set
            {
                this.Office = value;
            }
            get
            {
                return this.Office;
            }
        }
    }
}
