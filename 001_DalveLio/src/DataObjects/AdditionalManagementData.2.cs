/*
 * Carries one typed reference, made of text, a number and a date, as additional management data.
 * The .NET properties use a nullable number and a nullable date to mean absent. The COM interface
 * uses plain decimal and DateTime, so its getters map null to fixed sentinel values and its
 * setters always store a real value.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("67B175F8-2604-49F7-83CC-FEFC919D4B56")]
    [ProgId("DalveLio.DataObjects.AdditionalManagementData")]
    [ComDefaultInterface(typeof(IAdditionalManagementData))]
    public class AdditionalManagementData : IAdditionalManagementData
    {
        public string Type { get; set; }

        public string ReferenceText { get; set; }
        public decimal? ReferenceNumber { get; set; }
        public DateTime? ReferenceDate { get; set; }

        #region COM

        string IAdditionalManagementData.Type
        {
            get
            {
                return Type;
            }
            set
            {
                Type = value;
            }
        }

        string IAdditionalManagementData.ReferenceText
        {
            get
            {
                return ReferenceText;
            }
            set
            {
                ReferenceText = value;
            }
        }

        decimal IAdditionalManagementData.ReferenceNumber
        {
            get
            {
                if (ReferenceNumber != null)
                    return ReferenceNumber.Value;
                // An unset number reads through COM as int.MinValue (-2147483648), widened to
                // decimal, so COM callers must test for that value rather than for null.
                return int.MinValue;
            }
            set 
            {
                // Any COM write makes the number non-null; writing the sentinel back then stores
                // -2147483648 as a real number.
                ReferenceNumber = value;
            }
        }

        DateTime IAdditionalManagementData.ReferenceDate
        {
            get
            {
                if (ReferenceDate != null)
                    return ReferenceDate.Value;
                // An unset date reads through COM as DateTime.MaxValue; as with the number, any
                // COM write stores a non-null date.
                return DateTime.MaxValue;
            }
            set
            {
                ReferenceDate = value;
            }
        }

        #endregion

        public AdditionalManagementData()
        {
            // Both start as absent, which the COM getters turn into their sentinels.
            ReferenceNumber = null;
            ReferenceDate = null;
        }
    }

}
