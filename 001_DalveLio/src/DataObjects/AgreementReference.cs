/*
 * Agreement document reference exposed to COM through IAgreementReference. It adds no state or
 * logic of its own: every interface property and the row-number method forward to members
 * inherited from RelatedDocumentReference. It differs from the other reference classes only in its
 * COM identity and interface.
 */
namespace DalveLio.DataObjects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Classe che rappresenta i dettagli del riferimento alla docuemtno contratto.
    /// Il produttore descrive che il dato è facoltativo, purtroppo però nella guida di implementazione
    /// è previsto come obbligatorio in caso di immobiliare, la versione Xsd 1.2.1
    /// conferma la correttezza della nostra interpretazione.
    /// </summary>
    [Guid("39491CD0-9D23-46B8-A817-7F2E111AFF70")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAgreementReference))]
    [ProgId("DalveLio.DataObjects.AgreementReference")]
    [ComVisible(true)]
    public class AgreementReference : RelatedDocumentReference, IAgreementReference
    {
        #region IAgreementReference Members

        /// <summary>
        /// Number, RowNumber and Serial are kept as text, so leading zeros or letters survive
        /// unchanged.
        /// </summary>
        string IAgreementReference.Number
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

        string IAgreementReference.RowNumber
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

        string IAgreementReference.Serial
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
        /// The date crosses COM as a plain DateTime with no conversion.
        /// </summary>
        DateTime IAgreementReference.Date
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

        string IAgreementReference.ConventionOrderCode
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

        /// <summary>
        /// CUP and CIG are opaque strings here; no format or length check is made before they reach
        /// the base class.
        /// </summary>
        string IAgreementReference.CUP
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

        string IAgreementReference.CIG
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
        /// Each call passes one row number to the inherited AddInvoiceRowNumber, so linking an
        /// agreement to several invoice rows takes one call per row.
        /// </summary>
        void IAgreementReference.AddInvoiceRowNumber(string rowNumber)
        {
            this.AddInvoiceRowNumber(rowNumber);
        }
        #endregion
    }
}
