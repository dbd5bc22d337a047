/*
 * How many invoices one page of a listing holds.
 */
namespace LorbeZo.EInvoicing.Plugins.ApiREST
{
    public class Pagination
    {
        public int PageSize { get; set; }
    }
}
