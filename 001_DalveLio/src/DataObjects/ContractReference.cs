/*
 * Contract reference exposed to COM through IContractReference. Like the other reference classes,
 * it stores nothing itself: each interface member reads or writes a member inherited from
 * RelatedDocumentReference. The base class therefore decides how values and row numbers are kept.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Rappresenta le informazioni relative al contratto.
    /// </summary>
    [Guid("3D63DD34-16DF-4846-A8AA-DDC4FEB1BA75")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IContractReference))]
    [ProgId("DalveLio.DataObjects.ContractReference")]
    [ComVisible(true)]
    public class ContractReference : RelatedDocumentReference, IContractReference
    {
        #region IContractReference Members

        /// <summary>
        /// All identifiers, RowNumber included, travel as strings, so formats are kept exactly as
        /// the caller sends them.
        /// </summary>
        string IContractReference.Number
        {
            get
            {
                return this.Number;
            }
            set
            {
                this.Number = value;
            }
        }

        string IContractReference.RowNumber
        {
            get
            {
                return this.RowNumber;
            }
            set
            {
                this.RowNumber = value;
            }
        }

        string IContractReference.Serial
        {
            get
            {
                return this.Serial;
            }
            set
            {
                this.Serial = value;
            }
        }

        /// <summary>
        /// No time-zone or date-only conversion is applied to the date on its way through.
        /// </summary>
        DateTime IContractReference.Date
        {
            get
            {
                return this.Date;
            }
            set
            {
                this.Date = value;
            }
        }

        string IContractReference.ConventionOrderCode
        {
            get
            {
                return this.ConventionOrderCode;
            }
            set
            {
                this.ConventionOrderCode = value;
            }
        }

        string IContractReference.CUP
        {
            get
            {
                return this.CUP;
            }
            set
            {
                this.CUP = value;
            }
        }

        string IContractReference.CIG
        {
            get
            {
                return this.CIG;
            }
            set
            {
                this.CIG = value;
            }
        }

        /// <summary>
        /// Takes one invoice row per call, passing each row number straight to the inherited
        /// AddInvoiceRowNumber.
        /// </summary>
        void IContractReference.AddInvoiceRowNumber(string rowNumber)
        {
            this.AddInvoiceRowNumber(rowNumber);
        }
        #endregion
    }
}
