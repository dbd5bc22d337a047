/*
 * Fiscal representative party that inherits every field, and the COM ISubject implementation, from
 * Subject, and adds nothing of its own. Its IFiscalRepresentative members forward to the inherited
 * tax identifiers, names and office. COM clients using this interface see only that subset, while
 * contact details, PEC and fiscal regime stay reachable through the class or through ISubject.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("416E58F6-796B-4739-8108-9A4DE0376A13")]
    [ProgId("DalveLio.DataObjects.FiscalRepresentative")]
    [ComDefaultInterface(typeof(IFiscalRepresentative))]
    public class FiscalRepresentative : Subject, IFiscalRepresentative
    {
        #region COM

        string IFiscalRepresentative.VatTaxId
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

        string IFiscalRepresentative.FiscalCode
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

        string IFiscalRepresentative.CompanyName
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

        string IFiscalRepresentative.Name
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

        string IFiscalRepresentative.Surname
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

        /// <summary>
        /// Subject's constructor creates the Office instance; setting it here also replaces the one
        /// seen through Subject and ISubject.
        /// </summary>
        Office IFiscalRepresentative.Office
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
