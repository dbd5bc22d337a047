/*
 * Models one invoice row: descriptive and price fields, optional period dates, up to four
 * discounts and two increases, tax data, and five child lists for product codes, work orders,
 * batches, serial numbers and extra management data. The constructor creates every list and sets
 * RowAmountType to NetAmount, so a row is usable as soon as it exists. Discounts and Increases
 * turn the numbered fields into lists that hold only non-zero values. The COM region forwards
 * properties to the public ones and builds each child object from scalar arguments before
 * appending it through the public Add methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [
        ComVisible(true),
        Guid("CBBBAB1F-BAF0-415B-8056-8662937EBC3A"),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IRowDetail)),
        ProgId("DalveLio.DataObjects.RowDetail")
    ]
    public class RowDetail : IRowDetail
    {
        /// <summary>
        /// All five lists are created in the constructor and only appended to, so their getters
        /// never return null and items keep insertion order.
        /// </summary>
        private List<ProductCode> productCodes;
        private List<WorkOrder> workOrders;
        private List<BatchDetail> batchDetails;
        private List<SerialNumberDetail> serialNumberDetails;
        private List<AdditionalManagementData> additionalManagementDatas;
        public RowDetail()
        {
            productCodes = new List<ProductCode>();
            workOrders = new List<WorkOrder>();
            batchDetails = new List<BatchDetail>();
            serialNumberDetails = new List<SerialNumberDetail>();
            additionalManagementDatas = new List<AdditionalManagementData>();
            // A row whose amount type is never set, for example one filled from COM without that
            // property, reports NetAmount.
            RowAmountType= DalveLio.DataObjects.RowAmountType.NetAmount;                     
        }

        /// <summary>
        /// Tipologia di riga. Si rileva che la tipologia di riga è riferita ad alcune
        /// fattispecie particolari che generalmente devono trovare applicazione a
        /// seguito di un apposito accordo tra le parti.
        /// </summary>
        public RowDetailTypes RowType { get; set; }
        /// <summary>
        /// Denominazione del bene o servizio oggetto della cessione o della
        /// prestazione. In questo campo può essere inserito ogni tipo di
        /// informazione ritenuta utile. La lunghezza massima e di 1000 caratteri.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// ReferenceAdministration is stored as given; this class neither uses nor checks it.
        /// </summary>
        public string ReferenceAdministration { get; set; }

        /// <summary>
        /// Numero progressivo.
        /// </summary>
        public int RowNumber { get; set; }
        /// <summary>
        /// Unità di misura. La lunghezza massima è di 10 caratteri.
        /// </summary>
        public string UnitOfMeasurement { get; set; }
        /// <summary>
        /// Quantità di cessioni di beni o prestazioni di servizi. Si rileva che il campo è
        /// obbligatorio, tranne nei casi in cui la quantità non sia nota, cioè per prestatori
        /// in regime di contabilità semplificata  Nel caso di fatturazione delle cessioni di
        /// gas o di energia elettrica è possibile utilizzare anche un valore negativo.
        /// </summary>
        public double Quantity { get; set; }
        /// <summary>
        /// Prezzo unitario. Nel caso di fatturazione delle cessioni di gas o di energia
        /// elettrica è possibile utilizzare anche un valore negativo. E’ possibile inserire
        /// fino a 8 cifre decimali, senza prevedere un valore massimo
        /// </summary>
        public double PriceGross { get; set; }
        /// <summary>
        /// Price is a double like PriceGross and Quantity, so fractional values such as 0.1 are not
        /// held exactly, while the amount fields are decimal. Nothing here computes Price from
        /// PriceGross and the discounts.
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// Il campo prezzo totale indica l'importo derivante dalla moltiplicazione del
        /// campo quantità per il campo prezzo unitario sempre al netto di IVA, al lordo
        /// degli sconti e maggiorazioni di prezzo e degli altri elementi di calcolo.
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// Both period dates default to DateTime.MinValue when unset, and nothing checks that the
        /// start comes before the end.
        /// </summary>
        public DateTime StartDatePeriod { get; set; }
        public DateTime EndDatePeriod { get; set; }
        /// <summary>
        /// A discount or increase of zero counts as absent, because Discounts and Increases leave
        /// it out. The slots therefore need not be filled in order.
        /// </summary>
        public decimal Discount1 { get; set; }
        public decimal Discount2 { get; set; }
        public decimal Discount3 { get; set; }
        public decimal Discount4 { get; set; }
        public decimal Increase1 { get; set; }
        public decimal Increase2 { get; set; }
        /// <summary>
        /// TaxRate and TaxCode are stored independently; no check here ties a code to a rate.
        /// </summary>
        public decimal TaxRate { get; set; }
        public string TaxCode { get; set; }
        public bool WithholdingTax { get; set; }
        public ComplimentaryGoods ComplimentaryGoods { get; set; }
        public RowAmountType RowAmountType { get; set; }
        public string LicensePlate { get; set; }

        /// <summary>
        /// Appends without checking for duplicates or null. The same applies to every Add method in
        /// this class.
        /// </summary>
        public void AddProductCode(ProductCode productCode)
        {
            productCodes.Add(productCode);
        }

        /// <summary>
        /// Returns the live list typed as IEnumerable, not a copy. Items added later appear when an
        /// earlier result is enumerated again.
        /// </summary>
        public IEnumerable<ProductCode> ProductCodes
        {
            get { return productCodes; }
        }

        public void AddWorkOrder(WorkOrder workOrder)
        {
            workOrders.Add(workOrder);
        }

        public IEnumerable<WorkOrder> WorkOrders
        {
            get { return workOrders; }
        }
        /// <summary>
        /// Informazioni collegate alla garanzia offerta dal produttore
        /// </summary>
        /// <param name="batchDetail"></param>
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
            get
            {
                return serialNumberDetails;
            }
        }

        public void AddAdditionalManagementData(AdditionalManagementData additionalManagementData)
        {
            additionalManagementDatas.Add(additionalManagementData);
        }

        public IEnumerable<AdditionalManagementData> AdditionalManagementDatas
        {
            get
            {
                return additionalManagementDatas;
            }
        }


        #region - Methods for Discounts e Increases -
        /// <summary>
        /// Returns the non-zero discounts in slot order. With Discount1 = 10, Discount2 = 0,
        /// Discount3 = 5 and Discount4 = 0 the result is 10, 5. Negative values are kept, since
        /// only zero is tested, and a new list is built on every call.
        /// </summary>
        public IEnumerable<Decimal> Discounts()
        {
            List<Decimal> discounts = new List<Decimal>();
            if (Discount1 != Decimal.Zero)
            {
                discounts.Add(Discount1);
            }
            if (Discount2 != Decimal.Zero)
            {
                discounts.Add(Discount2);
            }
            if (Discount3 != Decimal.Zero)
            {
                discounts.Add(Discount3);
            }
            if (Discount4 != Decimal.Zero)
            {
                discounts.Add(Discount4);
            }
            return discounts;
        }

        /// <summary>
        /// Works like Discounts over the two increase slots. Increase1 = 0 and Increase2 = 3 give a
        /// list holding only 3, and both zero give an empty list.
        /// </summary>
        public IEnumerable<Decimal> Increases()
        {
            List<Decimal> increases = new List<Decimal>();
            if (Increase1 != Decimal.Zero)
            {
                increases.Add(Increase1);
            }
            if (Increase2 != Decimal.Zero)
            {
                increases.Add(Increase2);
            }
            return increases;
        }

        #endregion

        #region - Implementation of Interface Methods -

        /// <summary>
        /// Each explicit IRowDetail member forwards to the public property of the same name, so
        /// values written from COM are the ones .NET code reads. None of them adds a check or a
        /// conversion.
        /// </summary>
        RowDetailTypes IRowDetail.RowType
        {
            set
            {
                this.RowType = value;
            }
            get
            {
                return this.RowType;
            }
        }

        string IRowDetail.Description
        {
            set
            {
                this.Description = value;
            }
            get
            {
                return this.Description;
            }
        }
        /// <summary>
        /// RowNumber is set by the caller. The class does not number rows itself or check that
        /// numbers are unique.
        /// </summary>
        int IRowDetail.RowNumber
        {
            set
            {
                this.RowNumber = value;
            }
            get
            {
                return this.RowNumber;
            }
        }

        string IRowDetail.UnitOfMeasurement
        {
            set
            {
                this.UnitOfMeasurement = value;
            }
            get
            {
                return this.UnitOfMeasurement;
            }
        }

        /// <summary>
        /// Quantity and the prices pass through COM as double, unchanged, and negative values are
        /// accepted.
        /// </summary>
        double IRowDetail.Quantity
        {
            set
            {
                this.Quantity = value;
            }
            get
            {
                return this.Quantity;
            }
        }

        double IRowDetail.PriceGross
        {
            set
            {
                this.PriceGross = value;
            }
            get
            {
                return this.PriceGross;
            }
        }

        double IRowDetail.Price
        {
            set
            {
                this.Price = value;
            }
            get
            {
                return this.Price;
            }
        }

        /// <summary>
        /// TotalAmount is set by the caller and is never computed from Quantity and Price.
        /// </summary>
        decimal IRowDetail.TotalAmount
        {
            set
            {
                this.TotalAmount = value;
            }
            get
            {
                return this.TotalAmount;
            }
        }

        DateTime IRowDetail.StartDatePeriod
        {
            set
            {
                this.StartDatePeriod = value;
            }
            get
            {
                return this.StartDatePeriod;
            }
        }

        DateTime IRowDetail.EndDatePeriod
        {
            set
            {
                this.EndDatePeriod = value;
            }
            get
            {
                return this.EndDatePeriod;
            }
        }

        decimal IRowDetail.Discount1
        {
            set
            {
                this.Discount1 = value;
            }
            get
            {
                return this.Discount1;
            }
        }

        decimal IRowDetail.Discount2
        {
            set
            {
                this.Discount2 = value;
            }
            get
            {
                return this.Discount2;
            }
        }

        decimal IRowDetail.Discount3
        {
            set
            {
                this.Discount3 = value;
            }
            get
            {
                return this.Discount3;
            }
        }

        decimal IRowDetail.Discount4
        {
            set
            {
                this.Discount4 = value;
            }
            get
            {
                return this.Discount4;
            }
        }

        decimal IRowDetail.Increase1
        {
            set
            {
                this.Increase1 = value;
            }
            get
            {
                return this.Increase1;
            }
        }

        decimal IRowDetail.Increase2
        {
            set
            {
                this.Increase2 = value;
            }
            get
            {
                return this.Increase2;
            }
        }

        decimal IRowDetail.TaxRate
        {
            set
            {
                this.TaxRate = value;
            }
            get
            {
                return this.TaxRate;
            }
        }

        string IRowDetail.TaxCode
        {
            set
            {
                this.TaxCode = value;
            }
            get
            {
                return this.TaxCode;
            }
        }

        bool IRowDetail.WithholdingTax
        {
            set
            {
                this.WithholdingTax = value;
            }
            get
            {
                return this.WithholdingTax;
            }
        }

        ComplimentaryGoods IRowDetail.ComplimentaryGoods
        {
            set
            {
                this.ComplimentaryGoods = value;
            }
            get
            {
                return this.ComplimentaryGoods;
            }
        }

        /// <summary>
        /// Setting this replaces the NetAmount default given by the constructor.
        /// </summary>
        RowAmountType IRowDetail.RowAmountType
        {
            set
            {
                this.RowAmountType = value;
            }
            get
            {
                return this.RowAmountType;
            }
        }

        string IRowDetail.LicensePlate
        {
            set
            {
                this.LicensePlate = value;
            }
            get
            {
                return this.LicensePlate;
            }
        }

        /// <summary>
        /// These COM methods take scalars rather than the child types, so each one builds the child
        /// object here and appends it through the matching public Add method.
        /// </summary>
        void IRowDetail.AddProductCode(string type, string value)
        {
            this.AddProductCode(new ProductCode { Type = type, Value= value});
        }

        /// <summary>
        /// The work order quantity is a decimal, unlike the row's double Quantity.
        /// </summary>
        void IRowDetail.AddWorkOrder(string code, decimal quantity)
        {
            this.AddWorkOrder(new WorkOrder { Code = code, Quantity = quantity });
        }

        /// <summary>
        /// The COM signatures use a non-nullable DateTime, so a batch without an expiry goes
        /// through this method, which sets ExpiryDate to null. AddBatchDetailDate covers the dated
        /// case.
        /// </summary>
        void IRowDetail.AddBatchDetail(string code, decimal quantity)
        {
            this.AddBatchDetail(new BatchDetail { Code = code, Quantity = quantity, ExpiryDate = null });
        }

        void IRowDetail.AddBatchDetailDate(string code, decimal quantity, DateTime expiryDate)
        {
            this.AddBatchDetail(new BatchDetail { Code = code, Quantity = quantity, ExpiryDate = expiryDate });
        }

        /// <summary>
        /// Same split as for batches: this method records no expiry, and AddSerialNumberDetailDate
        /// records one.
        /// </summary>
        void IRowDetail.AddSerialNumberDetail(string code)
        {
            this.AddSerialNumberDetail(new SerialNumberDetail { Code = code, ExpiryDate = null });
        }

        void IRowDetail.AddSerialNumberDetailDate(string code, DateTime expiryDate)
        {
            this.AddSerialNumberDetail(new SerialNumberDetail { Code = code, ExpiryDate = expiryDate });
        }

        /// <summary>
        /// Sets all four reference fields at once. The narrower variants below set only the type,
        /// the text and at most one more field.
        /// </summary>
        void IRowDetail.AddAdditionalManagementDataAll(string type, string referenceText, decimal referenceNumber, DateTime referenceDate)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData { Type = type, ReferenceText = referenceText, ReferenceNumber = referenceNumber, ReferenceDate = referenceDate });
        }

        /// <summary>
        /// Only type and text are set; ReferenceNumber and ReferenceDate keep the defaults of
        /// AdditionalManagementData.
        /// </summary>
        void IRowDetail.AddAdditionalManagementDataText(string type, string referenceText)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData { Type = type, ReferenceText = referenceText });
        }

        /// <summary>
        /// Leaves ReferenceDate at its default, so a number can be recorded without a date.
        /// </summary>
        void IRowDetail.AddAdditionalManagementDataNumber(string type, string referenceText, decimal referenceNumber)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData { Type = type, ReferenceText = referenceText, ReferenceNumber = referenceNumber});
        }

        /// <summary>
        /// Leaves ReferenceNumber at its default, so a date can be recorded without a number.
        /// </summary>
        void IRowDetail.AddAdditionalManagementDataDateTime(string type, string referenceText, DateTime referenceDate)
        {
            this.AddAdditionalManagementData(new AdditionalManagementData { Type = type, ReferenceText = referenceText, ReferenceDate = referenceDate });
        }
        #endregion
    }
}
