/*
 * Contract reference that takes all its stored fields and its invoice row list from
 * RelatedDocumentReference and adds only the COM surface. Each explicit IContractReference member
 * reads or writes the inherited property of the same name, so values set through COM and through
 * .NET are the same data. AddInvoiceRowNumber appends to the inherited row list.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3D63DD34-16DF-4846-A8AA-DDC4FEB1BA75")]
    [ProgId("DalveLio.DataObjects.ContractReference")]
    [ComDefaultInterface(typeof(IContractReference))]
    public class ContractReference : RelatedDocumentReference, IContractReference
    {
        #region COM

        string IContractReference.Number
        {
            get
            {
                return Number;
            }
            set
            {
                Number = value;
            }
        }

        /// <summary>
        /// RowNumber is a single string on the reference itself, kept apart from the list that
        /// AddInvoiceRowNumber fills.
        /// </summary>
        string IContractReference.RowNumber
        {
            get
            {
                return RowNumber;
            }
            set
            {
                RowNumber = value;
            }
        }

        string IContractReference.Serial
        {
            get
            {
                return Serial;
            }
            set
            {
                Serial = value;
            }
        }

        DateTime IContractReference.Date
        {
            get
            {
                return Date;
            }
            set
            {
                Date = value;
            }
        }


        string IContractReference.CUP
        {
            get
            {
                return CUP;
            }
            set
            {
                CUP = value;
            }
        }

        string IContractReference.CIG
        {
            get
            {
                return CIG;
            }
            set
            {
                CIG = value;
            }
        }

        /// <summary>
        /// Forwards to the base list, which appends with no check for duplicates or null.
        /// </summary>
        void IContractReference.AddInvoiceRowNumber(string rowNumber)
        {
            AddInvoiceRowNumber(rowNumber);
        }

        #endregion
    }
}
