/*
 * Dual COM interface for one invoice row: descriptive fields, quantity and price, totals,
 * discounts, increases and tax data, plus lists filled by Add calls. No getters return those
 * lists, so items added here cannot be read back through this interface.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("3BC0F95F-357D-49DC-A7F8-67481472CD54")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRowDetail
    {
        RowDetailTypes RowType { get; set; }

        string Description { get; set; }

        int RowNumber { get; set; }

        string UnitOfMeasurement { get; set; }

        /// <summary>
        /// Quantity and Price are doubles, passed to COM as binary floating point unlike the
        /// CURRENCY amounts, so a value such as 0.1 is held only approximately.
        /// </summary>
        double Quantity { get; set; }

        double Price { get; set; }

        decimal TotalAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// Both period bounds are non-nullable DateTime, so an absent period cannot be expressed by
        /// these properties alone.
        /// </summary>
        DateTime StartDatePeriod { get; set; }

        DateTime EndDatePeriod { get; set; }

        decimal Discount1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal Discount2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal Discount3 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal Discount4 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal Increase1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal Increase2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        decimal TaxRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        string TaxCode { get; set; }

        bool WithholdingTax { get; set; }

        ComplimentaryGoods ComplimentaryGoods { get; set; }

        RowAmountType RowAmountType { get; set; }

        string LicensePlate { get; set; }

        void AddProductCode(string type, string value);

        /// <summary>
        /// The batch quantity marshals as CURRENCY, unlike the row's double Quantity, so it keeps
        /// exactly four decimals.
        /// </summary>
        void AddBatchDetail(string code, [MarshalAs(UnmanagedType.Currency)] decimal quantity);

        void AddSerialNumberDetail(string code);

        /// <summary>
        /// The four AdditionalManagementData adders use distinct names rather than overloads, so
        /// each keeps its own COM dispatch name; the shorter ones take a subset of this full form's
        /// arguments.
        /// </summary>
        void AddAdditionalManagementDataAll(string type, string referenceText, [MarshalAs(UnmanagedType.Currency)] decimal referenceNumber, DateTime referenceDate);

        void AddAdditionalManagementDataText(string type, string referenceText);

        void AddAdditionalManagementDataNumber(string type, string referenceText, [MarshalAs(UnmanagedType.Currency)] decimal referenceNumber);

        void AddAdditionalManagementDataDateTime(string type, string referenceText, DateTime referenceDate);
    }
}
