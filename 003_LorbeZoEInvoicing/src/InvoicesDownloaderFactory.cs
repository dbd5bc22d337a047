/*
 * Creates IInvoicesDownloader instances that always use the Plugins.ApiREST implementation. The
 * implementation is selected either by target environment or by separate custom read and write
 * endpoints. The factory keeps no state, and every call returns a new downloader.
 */
using LorbeZo.EInvoicing.Plugins.ApiREST;
using LorbeZo.EInvoicing.Receiving;
using LorbeZo.EInvoicing.Receiving.ApiRestPlugins;
using LorbeZo.Security;

namespace LorbeZo.EInvoicing
{
    public static class InvoicesDownloaderFactory
    {
        /// <summary>
        /// Create a new instance of InvoicesDownloader, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="targetEnvironmnetType">Target environment as Test or Production</param>
        public static IInvoicesDownloader Create(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            // The fully qualified name pins the Plugins.ApiREST downloader and keeps the choice
            // explicit while several plugin namespaces are imported.
            return new LorbeZo.EInvoicing.Plugins.ApiREST.InvoicesDownloader(userIdentity, itemId, targetEnvironmnetType);
        }

        /// <summary>
        /// Create a new instance of InvoicesDownloader, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="baseEndpointRead">Custom base endpoint URL for reading</param>
        /// <param name="baseEndpointWrite">Custom base endpoint URL for writing</param>
        public static IInvoicesDownloader Create(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            // Read and write endpoints are passed separately, so they may point at different
            // hosts. Neither is checked for null or format here.
            return new LorbeZo.EInvoicing.Plugins.ApiREST.InvoicesDownloader(userIdentity, itemId, baseEndpointRead, baseEndpointWrite);
        }
    }
}
