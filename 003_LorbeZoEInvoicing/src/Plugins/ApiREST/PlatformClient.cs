/*
 * One platform endpoint called as InvoicesReceiver calls it: RestSharp, the identity headers on
 * every request, 200 and 202 as success, and any other answer logged and thrown as the exception
 * that Error builds.
 */
using System;
using System.Net;
using LorbeZo.Diagnostic;
using LorbeZo.Security;
using RestSharp;

namespace LorbeZo.EInvoicing.Plugins.ApiREST
{
    /// <summary>
    /// Each instance wraps one RestClient on one base endpoint. CreateRequest must be used to build
    /// requests so that the identity headers are present. Execute then runs them with logging and
    /// status checks.
    /// </summary>
    internal class PlatformClient
    {
        private readonly UserIdentity userIdentity;
        private readonly string itemId;
        private readonly RestClient client;

        public PlatformClient(UserIdentity userIdentity, string itemId, string baseEndpoint)
        {
            this.userIdentity = userIdentity;
            this.itemId = itemId;
            // This is a process-wide setting. OR-ing adds TLS 1.2 to the protocols already enabled
            // without removing any of them, and every new PlatformClient repeats it.
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12;
            client = new RestClient(baseEndpoint);
        }

        public Uri BaseUrl
        {
            get { return client.BaseUrl; }
        }

        /// <summary>
        /// Every request gets a fresh X-Request-ID. A null or empty correlationId gets a fresh
        /// X-Correlation-ID too, which is the case for every caller shown, since they all pass
        /// null.
        /// </summary>
        public RestRequest CreateRequest(string resource, Method method, string acceptFormat, string correlationId)
        {
            var request = new RestRequest(resource, method);
            request.AddHeader("Accept", acceptFormat);
            // The token is read from userIdentity each time a request is built, so a changed token
            // applies to requests built after the change.
            request.AddHeader("Authorization", "Bearer " + userIdentity.Token);
            request.AddHeader("User-Agent", userIdentity.ApplicationIdentity.UserAgent);
            request.AddHeader("X-App-Name", userIdentity.ApplicationIdentity.ApplicationCode);
            request.AddHeader("X-App-Version", userIdentity.ApplicationIdentity.ApplicationVersion);
            request.AddHeader("X-Item-ID", itemId);
            request.AddHeader("X-User-ID", userIdentity.UserId);
            request.AddHeader("X-Request-ID", UID.Generate());
            request.AddHeader("X-Correlation-ID", string.IsNullOrEmpty(correlationId) ? UID.Generate() : correlationId);
            return request;
        }

        /// <summary>
        /// Logs the request, runs it, then logs the response. On failure it also logs the built
        /// exception before throwing.
        /// </summary>
        public IRestResponse Execute(RestRequest request)
        {
            RestSharpLogger.WriteRequest(client, request);
            IRestResponse apiResponse = client.Execute(request);
            RestSharpLogger.WriteResponse(apiResponse);
            // Only 200 and 202 count as success. A 201 or 204 throws, and so does a transport
            // failure, whose status is 0. For example, a 404 throws "LorbeZo API error 404
            // (NotFound): " followed by the platform's message.
            if (apiResponse.StatusCode != HttpStatusCode.OK && apiResponse.StatusCode != HttpStatusCode.Accepted)
            {
                Exception ex = Error.GetExeption(apiResponse);
                Logger.Instance.WriteError(ex);
                throw ex;
            }
            return apiResponse;
        }
    }
}
