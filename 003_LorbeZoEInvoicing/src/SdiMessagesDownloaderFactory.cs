/*
 * Creates ISdiMessagesDownloader instances backed by SdiMessagesDownloader, either for a target
 * environment or for one custom base URL. Unlike the invoice downloader factory, it takes only a
 * read endpoint and no write endpoint.
 */
using LorbeZo.EInvoicing.Plugins.ApiREST;
using LorbeZo.Security;

namespace LorbeZo.EInvoicing
{
    public static class SdiMessagesDownloaderFactory
    {
        /// <summary>
        /// Create a new instance of SdiMessagesDownloader, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="targetEnvironmnetType">Target environment as Test or Production</param>
        public static ISdiMessagesDownloader Create(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            // Each call builds a new downloader; nothing is cached or shared between instances
            // created here.
            return new SdiMessagesDownloader(userIdentity, itemId, targetEnvironmnetType);
        }

        /// <summary>
        /// Create a new instance of SdiMessagesDownloader, which will use the desired target environment.
        /// </summary>
        /// <param name="userIdentity">User identity object that identify applicaton and user</param>
        /// <param name="itemId">Company id</param>
        /// <param name="baseEndpointRead">Custom base URL of the API</param>
        public static ISdiMessagesDownloader Create(UserIdentity userIdentity, string itemId, string baseEndpointRead)
        {
            // The custom URL is forwarded unchanged, with no null or format check.
            return new SdiMessagesDownloader(userIdentity, itemId, baseEndpointRead);
        }
    }
}
