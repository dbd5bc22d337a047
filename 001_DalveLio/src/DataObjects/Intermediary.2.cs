/*
 * Exposes an intermediary to COM through IIntermediary, reusing the identity fields and Office
 * inherited from Subject rather than declaring its own.
 */
using System;
using System.Runtime.InteropServices;
using DalveLio;

namespace DalveLio.DataObjects
{
    [ComDefaultInterface(typeof(IIntermediary))]
    [ComVisible(true)]
    [ProgId("DalveLio.DataObjects.Intermediary")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("635E4E98-D4F3-4744-9486-BBD4784169BE")]
    public class Intermediary: Subject, IIntermediary
    {
        #region IIntermediary Members

        string IIntermediary.VatTaxId { get => VatTaxId; set => VatTaxId = value; }

        string IIntermediary.FiscalCode { get => FiscalCode; set => FiscalCode = value; }

        string IIntermediary.CompanyName { get => CompanyName; set => CompanyName = value; }

        string IIntermediary.Name { get => Name; set => Name = value; }

        string IIntermediary.Surname { get => Surname; set => Surname = value; }

        /// <summary>
        /// Office has only a getter here, so COM clients can read the inherited Office but cannot
        /// replace it through this interface.
        /// </summary>
        Office IIntermediary.Office => Office;
        #endregion
    }
}
