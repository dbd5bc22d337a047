/*
 * Holds a code, a ComplimentaryGoodsType and a description. The explicit IComplimentaryGoods
 * members forward each value to the public properties, so COM and .NET callers read and write the
 * same state with no validation.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DB625F43-CFA5-4230-A737-A45B15932B56")]
    [ProgId("DalveLio.DataObjects.ComplimentaryGoods")]
    [ComDefaultInterface(typeof(IComplimentaryGoods))]
    public class ComplimentaryGoods : IComplimentaryGoods
    {
        public string Code { get; set; }
        /// <summary>
        /// No constructor sets it, so a new object holds the enum's default value until it is
        /// assigned.
        /// </summary>
        public ComplimentaryGoodsType Type { get; set; }
        public string Description { get; set; }

        #region COM

        string IComplimentaryGoods.Code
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

        ComplimentaryGoodsType IComplimentaryGoods.Type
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

        string IComplimentaryGoods.Description
        {
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        #endregion
    }
}
