/*
 * Pairs a batch code with a quantity. The explicit IBatchDetail members forward to the public
 * properties, so COM and .NET callers share the same values, and neither field is checked.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D4E36549-5706-42B1-98FC-9292FB5E1F16")]
    [ProgId("DalveLio.DataObjects.BatchDetail")]
    [ComDefaultInterface(typeof(IBatchDetail))]
    public class BatchDetail : IBatchDetail
    {
        public string Code { get; set; }
        /// <summary>
        /// No range check, so a zero or negative quantity is stored exactly as given.
        /// </summary>
        public decimal Quantity { get; set; }

        #region COM

        string IBatchDetail.Code
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
            }
        }

        decimal IBatchDetail.Quantity
        {
            get
            {
                return Quantity;
            }
            set
            {
                Quantity = value;
            }
        }

        #endregion
    }
}
