/*
 * Downloads an invoice's file as it was sent. Sent files belong to the B2B write side, so the
 * download goes to the write endpoint.
 */
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO;
using LorbeZo.EInvoicing.Receiving;
using LorbeZo.Security;
using RestSharp;

namespace LorbeZo.EInvoicing.Plugins.ApiREST
{
    /// <summary>
    /// Only a write-side client is kept, since the download route is served by the B2B write
    /// endpoint.
    /// </summary>
    class InvoicesDownloader : IInvoicesDownloader
    {
        private readonly PlatformClient clientB2bWrite;

        public InvoicesDownloader(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            var endpoints = new BaseB2BEndpoints(targetEnvironmnetType);
            // The base URL comes from BaseB2BEndpoints, so an environment variable can override
            // the default write endpoint.
            clientB2bWrite = new PlatformClient(userIdentity, itemId, endpoints.BaseB2WriteEndpoint);
        }

        public InvoicesDownloader(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            clientB2bWrite = new PlatformClient(userIdentity, itemId, baseEndpointWrite);
        }

        DownloadedInvoiceFile IInvoicesDownloader.DownloadInvoice(string hubId)
        {
            // The file arrives as JSON, a name plus base64 content, not as raw bytes, which is why
            // Accept is application/json.
            var request = clientB2bWrite.CreateRequest("/invoices/{hubId}/download", Method.GET, "application/json", null);
            request.AddUrlSegment("hubId", hubId);
            // Execute throws on any status other than 200 or 202, so only a successful body is
            // parsed into a FileResource.
            var file = FileResource.FromJson(clientB2bWrite.Execute(request).Content);

            // The result keeps the hubId that was asked for. Name and content come from the
            // response.
            return new DownloadedInvoiceFile(hubId) { Name = file.name, Content = file.content };
        }
    }
}
