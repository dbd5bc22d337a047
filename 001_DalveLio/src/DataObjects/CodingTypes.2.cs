/*
 * Ten coding categories exposed to COM, valued 1 to 10 with each dispatch id one lower. A stored
 * or marshaled field holds the value, not the dispatch id, and a zero-initialised field matches no
 * member.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("5A60C3DF-1E8B-444B-93D4-0613431B9BDF")]
    public enum CodingTypes
    {
        [DispId(0)]
        FiscalRegime = 1,

        [DispId(1)]
        DocumentType = 2,

        [DispId(2)]
        VATNature = 3,

        [DispId(3)]
        PaymentMethod = 4,

        [DispId(4)]
        SalesTypeDocument = 5,

        [DispId(5)]
        SalesTypeCharacteristic = 6,

        [DispId(6)]
        SalesTypeFiscalTreatment = 7,

        [DispId(7)]
        AdditionalCharges = 8,

        [DispId(8)]
        ComplimentaryGoods = 9,

        [DispId(9)]
        InsuranceFundType = 10
    }
}
