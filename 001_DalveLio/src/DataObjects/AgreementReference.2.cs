/*
 * Agreement reference that takes all its stored fields and its invoice row list from
 * RelatedDocumentReference and adds only the COM surface. Each explicit IAgreementReference member
 * reads or writes the inherited property of the same name, so values set through COM and through
 * .NET are the same data. AddInvoiceRowNumber appends to the inherited row list.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("39491CD0-9D23-46B8-A817-7F2E111AFF70")]
    [ProgId("DalveLio.DataObjects.AgreementReference")]
    [ComDefaultInterface(typeof(IAgreementReference))]    
    public class AgreementReference : RelatedDocumentReference, IAgreementReference
    {
        #region COM

        string IAgreementReference.Number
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
        string IAgreementReference.RowNumber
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

        string IAgreementReference.Serial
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

        DateTime IAgreementReference.Date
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

        string IAgreementReference.CUP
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

        string IAgreementReference.CIG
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
        void IAgreementReference.AddInvoiceRowNumber(string rowNumber)
        {
            AddInvoiceRowNumber(rowNumber);
        }

        #endregion
    }
}
