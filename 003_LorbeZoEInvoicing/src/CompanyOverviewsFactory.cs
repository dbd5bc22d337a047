/*
 * Hands out ICompanyOverviews instances backed by the REST CompanyOverviews class, either for a
 * named target environment or for an explicit base URL. Both overloads only forward their
 * arguments to the constructor and do no validation.
 */
using LorbeZo.EInvoicing.Plugins.ApiREST;
using LorbeZo.Security;

namespace LorbeZo.EInvoicing
{
    public static class CompanyOverviewsFactory
    {
        /// <summary>
        /// Create a new instance of CompanyOverviews, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="targetEnvironmnetType">Target environment as Test or Production</param>
        public static ICompanyOverviews Create(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            return new CompanyOverviews(userIdentity, itemId, targetEnvironmnetType);
        }

        /// <summary>
        /// Create a new instance of CompanyOverviews, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="baseUrl">Custom base URL of the API</param>
        public static ICompanyOverviews Create(UserIdentity userIdentity, string itemId, string baseUrl)
        {
            // The invoice receiver calls this overload with its company overview endpoint, so a
            // custom URL passed here bypasses any environment selection.
            return new CompanyOverviews(userIdentity, itemId, baseUrl);
        }
    }
}
