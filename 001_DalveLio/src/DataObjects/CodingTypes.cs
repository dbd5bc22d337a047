/*
 * Lists the code tables a client can name by number over COM; each member pairs a DispId counted
 * from 0 with a value counted from 1.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("5A60C3DF-1E8B-444B-93D4-0613431B9BDF")]
    public enum CodingTypes
    {
        /// <summary>
        /// Values start at 1, so a field left at the enum default 0 names no table, and DispId and
        /// value always differ by one here.
        /// </summary>
        [DispId(0)]FiscalRegime = 1, //Regime fiscale
        [DispId(1)]DocumentType = 2, //Tipo documento
        [DispId(2)]VATNature = 3, //Natura iva
        [DispId(3)]PaymentMethod = 4, //Modalità pagamento
        [DispId(4)]SalesTypeDocument = 5, //Genere documento vendite
        [DispId(5)]SalesTypeCharacteristic = 6, //Tipo caratteristica
        [DispId(6)]SalesTypeFiscalTreatment  = 7, //Tipo trattamento fiscale
        [DispId(7)]AdditionalCharges = 8, //Oneri accessori
        [DispId(8)]ComplimentaryGoods = 9, //Tipo beni gratuiti
        [DispId(9)]InsuranceFundType = 10, //Tipo fondo previdenziale
        [DispId(10)]UnitOfMeasurement = 11, //Unita di misura
    }
}
