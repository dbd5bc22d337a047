/*
 * Downloads the SDI notification files of an invoice from the B2B read endpoint.
 */
using System.Linq;
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO;
using LorbeZo.Security;
using RestSharp;

namespace LorbeZo.EInvoicing.Plugins.ApiREST
{
    /// <summary>
    /// One client bound to the B2B read endpoint serves every download made through this instance.
    /// </summary>
    class SdiMessagesDownloader : ISdiMessagesDownloader
    {
        private readonly PlatformClient clientB2bRead;

        /// <summary>
        /// Resolves the read base URL through BaseB2BEndpoints, so an environment variable can
        /// override the default, then defers to the URL constructor.
        /// </summary>
        public SdiMessagesDownloader(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
            : this(userIdentity, itemId, new BaseB2BEndpoints(targetEnvironmnetType).BaseB2bReadEndpoint)
        {
        }

        public SdiMessagesDownloader(UserIdentity userIdentity, string itemId, string baseEndpointRead)
        {
            clientB2bRead = new PlatformClient(userIdentity, itemId, baseEndpointRead);
        }

        DownloadedSdiMessageFile[] ISdiMessagesDownloader.DownloadSdiMessages(string invoiceHubId)
        {
            // The notifications route returns each message together with its base64 file content,
            // unlike the invoice listings.
            var request = clientB2bRead.CreateRequest("/invoices/{hubId}/notifications", Method.GET, "application/json", null);
            request.AddUrlSegment("hubId", invoiceHubId);
            // Parsed only after Execute has accepted a 200 or 202, and the body is expected to be
            // a JSON array.
            var messages = SdiMessageResource.ListFromJson(clientB2bRead.Execute(request).Content);

            // Each file carries the requested invoice's hubId next to the message's own hubId,
            // type and description. An empty array gives an empty result.
            return messages.Select(m => new DownloadedSdiMessageFile(invoiceHubId, m.hubId, m.type, m.description)
            {
                Name = m.fileName,
                Content = m.content
            }).ToArray();
        }
    }
}
