/*
 * Models one document row: descriptive, quantity, price, discount, increase and tax fields, plus
 * four growable lists of product codes, batch details, serial numbers and additional management
 * data. The constructor creates the empty lists and presets the amount type. .NET callers add
 * prebuilt objects through the public Add methods. COM callers pass plain values to the IRowDetail
 * Add methods, which build the object and forward to the same public method. Discounts and
 * Increases turn the numbered fields into lists of only the non-zero ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IRowDetail))]
    [Guid("CBBBAB1F-BAF0-415B-8056-8662937EBC3A")]
    [ProgId("DalveLio.DataObjects.RowDetail")]
    public class RowDetail : IRowDetail
    {
        /// <summary>
        /// Each explicit IRowDetail property forwards to the public property of the same name, so
        /// COM and .NET callers share one set of values.
        /// </summary>
        RowDetailTypes IRowDetail.RowType { get => RowType; set => RowType = value; }
        string IRowDetail.Description { get => Description; set => Description = value; }
        int IRowDetail.RowNumber { get => RowNumber; set => RowNumber = value; }
        string IRowDetail.UnitOfMeasurement { get => UnitOfMeasurement; set => UnitOfMeasurement = value; }
        double IRowDetail.Quantity { get => Quantity; set => Quantity = value; }
        double IRowDetail.Price { get => Price; set => Price = value; }
        decimal IRowDetail.TotalAmount { get => TotalAmount; set => TotalAmount = value; }
        DateTime IRowDetail.StartDatePeriod { get => StartDatePeriod; set => StartDatePeriod = value; }
        DateTime IRowDetail.EndDatePeriod { get => EndDatePeriod; set => EndDatePeriod = value; }
        decimal IRowDetail.Discount1 { get => Discount1; set => Discount1 = value; }
        decimal IRowDetail.Discount2 { get => Discount2; set => Discount2 = value; }
        decimal IRowDetail.Discount3 { get => Discount3; set => Discount3 = value; }
        decimal IRowDetail.Discount4 { get => Discount4; set => Discount4 = value; }
        decimal IRowDetail.Increase1 { get => Increase1; set => Increase1 = value; }
        decimal IRowDetail.Increase2 { get => Increase2; set => Increase2 = value; }
        decimal IRowDetail.TaxRate { get => TaxRate; set => TaxRate = value; }
        string IRowDetail.TaxCode { get => TaxCode; set => TaxCode = value; }
        bool IRowDetail.WithholdingTax { get => WithholdingTax; set => WithholdingTax = value; }
        ComplimentaryGoods IRowDetail.ComplimentaryGoods { get => ComplimentaryGoods; set => ComplimentaryGoods = value;}
        RowAmountType IRowDetail.RowAmountType { get => RowAmountType; set => RowAmountType = value; }
        string IRowDetail.LicensePlate { get => LicensePlate; set => LicensePlate = value; }

        /// <summary>
        /// Wraps the two strings in a new ProductCode and appends it, with no check for null or for
        /// a repeated type.
        /// </summary>
        void IRowDetail.AddProductCode(string type, string value)
        {
            AddProductCode(new ProductCode() { Type = type, Value = value});
        }

        void IRowDetail.AddBatchDetail(string code, decimal quantity)
        {
            AddBatchDetail(new BatchDetail() { Code = code, Quantity = quantity });
        }

        void IRowDetail.AddSerialNumberDetail(string code)
        {
            AddSerialNumberDetail(new SerialNumberDetail() { Code = code});
        }

        /// <summary>
        /// Sets all four fields at once. The Text, Number and DateTime variants below assign only a
        /// subset and leave the other fields as AdditionalManagementData itself initializes them.
        /// </summary>
        void IRowDetail.AddAdditionalManagementDataAll(string type, string referenceText, decimal referenceNumber, DateTime referenceDate)
        {
            AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText, ReferenceNumber = referenceNumber, ReferenceDate = referenceDate });
        }

        void IRowDetail.AddAdditionalManagementDataText(string type, string referenceText)
        {
            AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText});
        }

        void IRowDetail.AddAdditionalManagementDataNumber(string type, string referenceText, decimal referenceNumber)
        {
            AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText, ReferenceNumber = referenceNumber});
        }

        /// <summary>
        /// Skips ReferenceNumber, so a COM caller can send a date without also supplying a number.
        /// </summary>
        void IRowDetail.AddAdditionalManagementDataDateTime(string type, string referenceText, DateTime referenceDate)
        {
            AddAdditionalManagementData(new AdditionalManagementData() { Type = type, ReferenceText = referenceText, ReferenceDate = referenceDate});
        }

        /// <summary>
        /// The Add methods and the enumerable properties use the lists with no null check, so
        /// creating them here is what keeps an early Add from throwing NullReferenceException.
        /// </summary>
        public RowDetail()
        {
            productCodes = new List<ProductCode>();
            batchDetails = new List<BatchDetail>();
            serialNumberDetails = new List<SerialNumberDetail>();
            additionalManagementDatas = new List<AdditionalManagementData>();
            // Rows start as net amounts unless a caller changes RowAmountType afterwards.
            RowAmountType = RowAmountType.NetAmount;
        }        
        
        public RowDetailTypes RowType { get; set; }
        public string Description { get; set; }
        public int RowNumber { get; set; }
        public String  UnitOfMeasurement { get; set; }
        /// <summary>
        /// Quantity and Price are double while TotalAmount and the discount fields are decimal, so
        /// moving a value between them needs an explicit conversion.
        /// </summary>
        public double Quantity { get; set; }
        public double Price { get; set; }
        public decimal TotalAmount { get; set; }
        public DateTime StartDatePeriod { get; set; }
        public DateTime EndDatePeriod { get; set; }
        public decimal Discount1 { get; set; }
        public decimal Discount2 { get; set; }
        public decimal Discount3 { get; set; }
        public decimal Discount4 { get; set; }
        public decimal Increase1 { get; set; }
        public decimal Increase2 { get; set; }
        public decimal TaxRate { get; set; }
        public string TaxCode { get; set; }
        public bool WithholdingTax { get; set; }
        public ComplimentaryGoods ComplimentaryGoods { get; set; }
        public RowAmountType RowAmountType { get; set; }
        public string LicensePlate { get; set; }
        /// <summary>
        /// The row owns these four lists. Only the constructor assigns them; after that they are
        /// only appended to.
        /// </summary>
        private List<ProductCode> productCodes;
        private List<BatchDetail> batchDetails;
        private List<SerialNumberDetail> serialNumberDetails;
        private List<AdditionalManagementData> additionalManagementDatas;

        #region IRowDetail Members

        public void AddProductCode(ProductCode productCode)
        {
            productCodes.Add(productCode);
        }

        /// <summary>
        /// Returns the live list typed as IEnumerable rather than a copy. An enumeration in
        /// progress throws if an item is added meanwhile, and later enumerations see the added
        /// items.
        /// </summary>
        public IEnumerable<ProductCode> ProductCodes
        {
            get { return productCodes; }
        }

        public void AddBatchDetail(BatchDetail batchDetail)
        {
            batchDetails.Add(batchDetail);
        }

        public IEnumerable<BatchDetail> BatchDetails
        {
            get { return batchDetails; }
        }

        public void AddSerialNumberDetail(SerialNumberDetail serialNumberDetail)
        {
            serialNumberDetails.Add(serialNumberDetail);
        }

        public IEnumerable<SerialNumberDetail> SerialNumberDetails
        {
            get { return serialNumberDetails; }
        }

        public void AddAdditionalManagementData(AdditionalManagementData additionalManagementData)
        {
            additionalManagementDatas.Add(additionalManagementData);
        }

        public IEnumerable<AdditionalManagementData> AdditionalManagementDatas
        {
            get { return additionalManagementDatas; }
        }

        /// <summary>
        /// Collects Discount1 to Discount4 in slot order, skipping any equal to zero. For example,
        /// 10, 0, 5, 0 yields [10, 5], so a value's index in the result is not its slot number.
        /// Negative values are kept because only zero is tested, and each call builds a new list,
        /// so four zeros give an empty sequence.
        /// </summary>
        public IEnumerable<decimal> Discounts()
        {
            List<decimal> result = new List<decimal>();
            if(Discount1 != 0)
            {
                result.Add(Discount1);
            }
            if (Discount2 != 0)
            {
                result.Add(Discount2);
            }
            if (Discount3 != 0)
            {
                result.Add(Discount3);
            }
            if (Discount4 != 0)
            {
                result.Add(Discount4);
            }
            return result;
        }

        /// <summary>
        /// Works like Discounts on Increase1 and Increase2: 0 and 3 give [3], and two zeros give an
        /// empty sequence.
        /// </summary>
        public IEnumerable<decimal> Increases()
        {
            List<decimal> result = new List<decimal>();
            if (Increase1 != 0)
            {
                result.Add(Increase1);
            }
            if (Increase2 != 0)
            {
                result.Add(Increase2);
            }
            return result;
        }
        #endregion
    }
}
