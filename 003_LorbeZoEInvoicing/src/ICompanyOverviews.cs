/*
 * Tells, for one company, whether its active, passive or rejected invoices changed after a time.
 */
using System;

namespace LorbeZo.EInvoicing
{
    public interface ICompanyOverviews
    {
        CompanyOverview GetCompanyOverview(string itemId, DateTime lastChangesFrom);
    }
}
