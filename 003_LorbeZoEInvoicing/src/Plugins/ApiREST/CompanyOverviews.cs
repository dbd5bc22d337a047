/*
 * Reads a company's overview from the platform's company overview endpoint: whether its active,
 * passive or rejected invoices changed after a given time, and when each last changed.
 */
using System;
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO;
using LorbeZo.Security;
using RestSharp;

namespace LorbeZo.EInvoicing.Plugins.ApiREST
{
    /// <summary>
    /// Each instance holds one PlatformClient bound to the company overview base URL, so every call
    /// from it goes to that endpoint.
    /// </summary>
    class CompanyOverviews : ICompanyOverviews
    {
        private readonly PlatformClient client;

        /// <summary>
        /// Gets the base URL from BaseB2BEndpoints, so an environment variable can override the
        /// built-in default.
        /// </summary>
        public CompanyOverviews(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
            : this(userIdentity, itemId, new BaseB2BEndpoints(targetEnvironmnetType).BaseCompanyOverviewEndpoint)
        {
        }

        public CompanyOverviews(UserIdentity userIdentity, string itemId, string baseUrl)
        {
            client = new PlatformClient(userIdentity, itemId, baseUrl);
        }

        /// <summary>
        /// The itemId passed here fills the path, while the X-Item-ID header carries the itemId
        /// given to the constructor; the two are independent.
        /// </summary>
        CompanyOverview ICompanyOverviews.GetCompanyOverview(string itemId, DateTime lastChangesFrom)
        {
            var request = client.CreateRequest("/companies/{itemId}/overview", Method.GET, "application/json", null);
            request.AddUrlSegment("itemId", itemId);
            // lastChangesFrom is sent as a Unix time through ToUnixDateTime.
            request.AddQueryParameter("lastTimestampFrom", lastChangesFrom.ToUnixDateTime().ToString());
            // Execute throws on any status other than 200 or 202, so only a success body is
            // parsed.
            var resource = CompanyOverviewResource.FromJson(client.Execute(request).Content);

            // Copies the flags as they are and turns each timestamp into a DateTime through
            // ToLocalDateTime.
            return new CompanyOverview(resource.itemId, resource.taxId, resource.activeInvoicesModified,
                resource.passiveInvoicesModified, resource.rejectedInvoicesModified,
                resource.activeInvoicesTimestamp.ToLocalDateTime(), resource.passiveInvoicesTimestamp.ToLocalDateTime(),
                resource.rejectedInvoicesTimestamp.ToLocalDateTime());
        }
    }
}
