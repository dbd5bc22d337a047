/*
 * Describes the invoice recipient: a Code, country, VAT id and fiscal code, firm or personal name,
 * phone, email, PEC, fiscal regime, EORI code and an Office.
 */
using System.Runtime.InteropServices;


namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("AD936F6D-64E5-45C2-A083-BA7FC0ECB6F2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRecipient
    {
        string Code { get; set; }
        string CountryISOCode { get; set; }

        string VatTaxId { get; set; }

        string FiscalCode { get; set; }

        string CompanyName { get; set; }

        string Name { get; set; }

        string Surname { get; set; }

        string PhoneNumber { get; set; }

        string Email { get; set; }

        string FiscalRegime { get; set; }

        /// <summary>
        /// Settable here while IInvoice.Recipient is get-only, so a client may assign a new Office
        /// on the recipient it gets back.
        /// </summary>
        Office Office { get; set; }

        string PEC { get; set; }
        string CodEORI { get; set; }
    }
}
