/*
 * Describes one invoice row: type, description, line number, unit, quantity and prices, line
 * total, service period, four discounts and two increases, VAT rate and nature, withholding flag,
 * free goods, amount type and licence plate. Add methods build lists of product codes, work
 * orders, batches, serial numbers and administrative data. Quantity and prices are doubles, while
 * the total, discounts, rate and the quantities passed to Add methods marshal as CURRENCY with
 * four decimals. Rows join an invoice through IInvoice.AddRowDetail.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    /// <summary>
    /// COM has no method overloading, so each set of arguments gets its own name: AddBatchDetail or
    /// AddBatchDetailDate, AddSerialNumberDetail or its Date form, and four
    /// AddAdditionalManagementData variants for text, number, date or all three. TotalAmount is
    /// documented as Quantity times Price but is only stored here; with doubles, 3 × 0.1 gives
    /// 0.30000000000000004, which fits CURRENCY only as 0.3000 after losing the digits past the
    /// fourth decimal. An exempt item still sets TaxRate to 0.00 and gives its nature in TaxCode.
    /// </summary>
    [ComVisible(true), Guid("3BC0F95F-357D-49DC-A7F8-67481472CD54")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRowDetail
    {
        /// <summary>
        /// NatuValoreLinea --> Tipo linea
        /// </summary>
        RowDetailTypes RowType { get; set; }
        /// <summary>
        /// Descrizione
        /// </summary>
        string Description { get; set; }
        /// <summary>
        /// RiferimentoAmministrazione
        /// </summary>
        string ReferenceAdministration { get; set; }
        /// <summary>
        /// NumeroLinea
        /// </summary>
        int RowNumber { get; set; }
        /// <summary>
        /// UnitaMisura
        /// </summary>
        string UnitOfMeasurement { get; set; }
        /// <summary>
        /// Quantita
        /// </summary>
        double Quantity { get; set; }
        /// <summary>
        /// PrezzoLordo
        /// </summary>
        double PriceGross { get; set; }
        /// <summary>
        /// PrezzoUnitario
        /// </summary>
        double Price { get; set; }
        /// <summary>
        /// ImportoLinea  (Quantita * PrezzoUnitario)
        /// </summary>
        decimal TotalAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// DataInizioPeriodo
        /// </summary>
        DateTime StartDatePeriod { get; set; }
        /// <summary>
        /// DataFinePeriodo
        /// </summary>
        DateTime EndDatePeriod { get; set; }
        /// <summary>
        /// Sconto1
        /// </summary>
        decimal Discount1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Sconto2
        /// </summary>
        decimal Discount2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Sconto3
        /// </summary>
        decimal Discount3 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Sconto4
        /// </summary>
        decimal Discount4 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Maggiorazione1
        /// </summary>
        decimal Increase1 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Maggiorazione2
        /// </summary>
        decimal Increase2 { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// AliquotaIVA (se l'articolo e' in esenzione scrivere nr 0.00)
        /// </summary>
        decimal TaxRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// NaturaIVA
        /// </summary>
        string TaxCode { get; set; }
        /// <summary>
        /// SoggettoARitenuta
        /// </summary>
        bool WithholdingTax { get; set; }
        /// <summary>
        /// Tipo = TipoBeniGratuiti
        /// </summary>
        ComplimentaryGoods ComplimentaryGoods { get; set; }
        /// <summary>
        /// TipoRiga
        /// </summary>
        RowAmountType RowAmountType { get; set; }

        /// <summary>
        /// Targa Automezzo
        /// </summary>
        string LicensePlate { get; set; }
        /// <summary>
        /// Lista codici articoli (RifCodBene)
        /// </summary>
        void AddProductCode(string type, string value);
        /// <summary>
        /// Commessa di riferimento.
        /// </summary>
        void AddWorkOrder(string code, [MarshalAs(UnmanagedType.Currency)] decimal quantity);
        /// <summary>
        /// Lotto (tracciabilita)
        /// </summary>
        void AddBatchDetail(string code, [MarshalAs(UnmanagedType.Currency)] decimal quantity);
        /// <summary>
        /// Lotto (tracciabilita)
        /// </summary>
        void AddBatchDetailDate(string code, [MarshalAs(UnmanagedType.Currency)] decimal quantity, DateTime expiryDate);
        /// <summary>
        /// Indica il dettaglio relativo al numero seriale del prodotto oggetto della fornitura.
        /// </summary>
        void AddSerialNumberDetail(string code);
        /// <summary>
        /// Indica il dettaglio relativo al numero seriale del prodotto oggetto della fornitura.
        /// </summary>
        void AddSerialNumberDetailDate(string code, DateTime expiryDate);
        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataAll(string type, string referenceText,
            [MarshalAs(UnmanagedType.Currency)] decimal referenceNumber, DateTime referenceDate);
        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataText(string type, string referenceText);
        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataNumber(string type, string referenceText, [MarshalAs(UnmanagedType.Currency)] decimal referenceNumber);
        /// <summary>
        /// Indica i dati utilizzati per la gestione amministrativa del documento che non rientrano fra quelli previsti dal formato.
        /// </summary>
        void AddAdditionalManagementDataDateTime(string type, string referenceText, DateTime referenceDate);
    }
}
