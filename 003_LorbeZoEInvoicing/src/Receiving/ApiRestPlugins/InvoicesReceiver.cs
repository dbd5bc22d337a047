/*
 * Lists, accepts and rejects incoming invoices through the platform REST API using RestSharp.
 * Construction sets up a read client, a write client and an ICompanyOverviews used for change
 * checks. Receiving may first ask the company overview whether passive invoices changed since the
 * requested date, and returns nothing if they did not. Otherwise it fetches the first page of
 * /invoices and follows next links, collecting every page. Every request carries the same identity
 * headers, and any response other than 200 or 202 becomes an exception that is logged and thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeZo.EInvoicing.Plugins.ApiREST;
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO;
using LorbeZo.Security;
using RestSharp;
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO.Translators;
using LorbeZo.Diagnostic;
using System.Net;

namespace LorbeZo.EInvoicing.Receiving.ApiRestPlugins
{
    class InvoicesReceiver : IInvoicesReceiver
    {
        /// <summary>
        /// Initialize sets the identity and itemId once, and AddHeaderParameters reads them on
        /// every request.
        /// </summary>
        private UserIdentity userIdentity;
        private string itemId;
        private RestClient clientB2bRead;
        private RestClient clientB2bWrite;
        /// <summary>
        /// Used only for the change pre-check in ReceiveInvoices.
        /// </summary>
        private ICompanyOverviews companyOverviews;

        public InvoicesReceiver(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            var endpoints = new LorbeZo.EInvoicing.Plugins.ApiREST.BaseB2BEndpoints(targetEnvironmnetType);
            Initialize(userIdentity, itemId, endpoints.BaseB2bReadEndpoint, endpoints.BaseB2WriteEndpoint,
                endpoints.BaseCompanyOverviewEndpoint);
        }

        public InvoicesReceiver(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            // The company overview endpoint comes from the read URL: a read URL containing -test.
            // selects the test endpoints. A null read URL throws here.
            var endpoints = new LorbeZo.EInvoicing.Plugins.ApiREST.BaseB2BEndpoints(baseEndpointRead.Contains("-test.") ?
                TargetEnvironmnetType.Test : TargetEnvironmnetType.Production);
            Initialize(userIdentity, itemId, baseEndpointRead, baseEndpointWrite, endpoints.BaseCompanyOverviewEndpoint);
        }

        /// <summary>
        /// This overload uses all three URLs as given, with nothing derived.
        /// </summary>
        public InvoicesReceiver(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite, string baseEndpointCompanyOverview)
        {
            Initialize(userIdentity, itemId, baseEndpointRead, baseEndpointWrite, baseEndpointCompanyOverview);
        }

        private void Initialize(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite, string baseEndpointCompanyOverview)
        {
            this.userIdentity = userIdentity;
            this.itemId = itemId;

            // to Ensure latest tls is used
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12;
            // The TLS 1.2 flag set just above is process-wide and combined with OR, so protocols
            // already enabled stay on.
            clientB2bRead = new RestClient(baseEndpointRead);
            clientB2bWrite = new RestClient(baseEndpointWrite);

            // The overview client shares this receiver's identity and itemId.
            companyOverviews = CompanyOverviewsFactory.Create(userIdentity, itemId, baseEndpointCompanyOverview);
        }

        ReceivedInvoice[] IInvoicesReceiver.ReceiveInvoices(ReceiveInvoicesSelectionCriteria selectionCriteria)
        {
            // The pre-check runs only when a date is set, which also keeps the .Value read in
            // ThereAreInvoicesChanged from throwing.
            if (selectionCriteria.IsSelectionByLastChangesFrom() && !ThereAreInvoicesChanged(selectionCriteria))
            {
                // If nothing changed since the date, no listing call is made and an empty array is
                // returned.
                return new ReceivedInvoice[0];
            }

            // Twenty invoices per page. All pages are read before the array is returned, so the
            // whole result is held in memory at once.
            var pagination = new Pagination() { PageSize = 20 };
            return ReceiveInvoices(selectionCriteria, pagination).ToArray();
        }

        private bool ThereAreInvoicesChanged(ReceiveInvoicesSelectionCriteria selectionCriteria)
        {
            // The recipient id is cut at its last dash. An id without a dash becomes null and is
            // passed on as such.
            var itemId = ReceivedInvoice.GetRecipientIdWithoutOfficeSuffix(selectionCriteria.RecipientId);
            CompanyOverview companyOverview = companyOverviews.GetCompanyOverview(itemId, selectionCriteria.LastStatusChangeDateFrom.Value);
            return companyOverview.ThereArePassiveInvoicesModified;
        }

        private IEnumerable<ReceivedInvoice> ReceiveInvoices(ReceiveInvoicesSelectionCriteria selectionCriteria,
            Pagination pagination)
        {
            // Generate a correlation is not assigned to reuse this correlation id 
            // in subsequent calls
            string correlationId = UID.Generate();
            // One correlation id serves the first request and every next-page request, so the
            // whole listing shares one X-Correlation-ID. Each request still gets its own
            // X-Request-ID.
            RestRequest request = CreateReceiveInvoicesRestRequest(selectionCriteria, pagination.PageSize, correlationId);
            RestSharpLogger.WriteRequest(clientB2bRead, request);
            IRestResponse apiResponse = clientB2bRead.Execute(request);
            RestSharpLogger.WriteResponse(apiResponse);
            if (IsResponseOk(apiResponse))
            {
                List<ReceivedInvoice> receivedInvoices = new List<ReceivedInvoice>();

                InvoiceResources resources = InvoiceResources.FromJson(apiResponse.Content);
                receivedInvoices.AddRange(InvoiceResourceTranslator.TranslatePassiveResources(resources));

                // Follows next links while the page reports more. If no next URL can be built, the
                // loop stops and returns the pages read so far.
                while (resources.page.hasNext)
                {
                    // The next URL is built from the response links and the read client's base
                    // URI, and it goes through the same client and headers.
                    string relativeNextUrl = resources._links.GetRelativeNextUrl(clientB2bRead.BaseUrl.AbsoluteUri);
                    if (!string.IsNullOrEmpty(relativeNextUrl))
                    {
                        resources = GetNextInvoiceResources(relativeNextUrl, correlationId);
                        receivedInvoices.AddRange(InvoiceResourceTranslator.TranslatePassiveResources(resources));
                    }
                    else
                        break;
                }

                return receivedInvoices;
            }

            // A failed first page throws here. A failed later page throws from
            // GetNextInvoiceResources, and the pages already collected are discarded.
            Exception ex = Error.GetExeption(apiResponse);
            Logger.Instance.WriteError(ex);
            throw ex;
        }

        private InvoiceResources GetNextInvoiceResources(string nextResource, string correlationId)
        {
            // No method is given, so RestSharp's default GET is used.
            var nextRequest = new RestRequest(nextResource);
            AddHeaderParameters(nextRequest, "application/hal+json", correlationId);
            RestSharpLogger.WriteRequest(clientB2bRead, nextRequest);
            var apiResponse = clientB2bRead.Execute(nextRequest);
            RestSharpLogger.WriteResponse(apiResponse);
            if (!IsResponseOk(apiResponse))
            {
                Exception ex = Error.GetExeption(apiResponse);
                Logger.Instance.WriteError(ex);
                throw ex;
            }

            return InvoiceResources.FromJson(apiResponse.Content);
        }

        private RestRequest CreateReceiveInvoicesRestRequest(ReceiveInvoicesSelectionCriteria selectionCriteria, int pageSize, string correlationId)
        {
            var apiResource = "/invoices";
            var request = new RestRequest(apiResource, Method.GET);
            AddHeaderParameters(request, "application/hal+json", correlationId);
            request.AddQueryParameter("size", pageSize.ToString());
            request.AddQueryParameter("ownerId", selectionCriteria.RecipientId);
            if (selectionCriteria.LastStatusChangeDateFrom.HasValue)
            {
                // Sent as milliseconds since the Unix epoch. A date of Unspecified kind is read as
                // local time before the conversion.
                request.AddQueryParameter("lastTimestampFrom", selectionCriteria.LastStatusChangeDateFrom.Value.ToUnixDateTime().ToString());
            }
            if (!string.IsNullOrEmpty(selectionCriteria.StatusName))
            {
                request.AddQueryParameter("statusName", selectionCriteria.StatusName);
            }
            // The active flag is always sent as false, whatever the criteria hold.
            request.AddQueryParameter("active", "false");

            return request;
        }

        void IInvoicesReceiver.AcceptInvoice(string hubId)
        {
            RestRequest acceptRequest = CreateAcceptRestRequest(hubId);
            RestSharpLogger.WriteRequest(clientB2bWrite, acceptRequest);
            IRestResponse apiResponse = clientB2bWrite.Execute(acceptRequest);
            RestSharpLogger.WriteResponse(apiResponse);
            if (!IsResponseOk(apiResponse))
            {
                Exception ex = Error.GetExeption(apiResponse);
                Logger.Instance.WriteError(ex);
                throw ex;
            }
        }

        void IInvoicesReceiver.RejectInvoice(string hubId, string reason)
        {
            RestRequest rejectRequest = CreateRejectRestRequest(hubId, reason);
            RestSharpLogger.WriteRequest(clientB2bWrite, rejectRequest);
            IRestResponse apiResponse = clientB2bWrite.Execute(rejectRequest);
            RestSharpLogger.WriteResponse(apiResponse);
            if (!IsResponseOk(apiResponse))
            {
                Exception ex = Error.GetExeption(apiResponse);
                Logger.Instance.WriteError(ex);
                throw ex;
            }
        }

        private RestRequest CreateAcceptRestRequest(string hubId)
        {
            var restAcceptInvoiceResource = "/invoices/{hubId}/accept";
            // Accept sends a PATCH with no body, with the hub id filling the {hubId} segment.
            var request = new RestRequest(restAcceptInvoiceResource, Method.PATCH);
            // Accept and reject pass an empty correlation id, so each gets a fresh one from
            // AddHeaderParameters.
            AddHeaderParameters(request, "application/json", string.Empty);
            request.AddUrlSegment("hubId", hubId);

            return request;
        }

        private RestRequest CreateRejectRestRequest(string hubId, string reason)
        {
            var requestObject = new RejectReceivedInvoiceRequest()
            {
                description = reason
            };

            var restRejectInvoiceResource = "/invoices/{hubId}/reject";
            var request = new RestRequest(restRejectInvoiceResource, Method.PATCH);
            AddHeaderParameters(request, "application/json", string.Empty);
            request.AddUrlSegment("hubId", hubId);
            string postBody = requestObject.ToJson();
            // The reason travels as the description field of a JSON body sent with a PATCH to the
            // reject resource.
            request.AddParameter("application/json", postBody, ParameterType.RequestBody);

            return request;
        }

        private void AddHeaderParameters(RestRequest request, string acceptFormat, string correlationId)
        {
            request.AddHeader("Accept", acceptFormat);
            // The Token of userIdentity is read at each call rather than stored in this class.
            request.AddHeader("Authorization", "Bearer " + userIdentity.Token);
            request.AddHeader("User-Agent", userIdentity.ApplicationIdentity.UserAgent);
            request.AddHeader("X-App-Name", userIdentity.ApplicationIdentity.ApplicationCode);
            request.AddHeader("X-App-Version", userIdentity.ApplicationIdentity.ApplicationVersion);
            // X-Item-ID carries this receiver's own itemId, not the recipient id from the
            // selection criteria.
            request.AddHeader("X-Item-ID", itemId);
            request.AddHeader("X-User-ID", userIdentity.UserId);
            request.AddHeader("X-Request-ID", UID.Generate());
            // A null or empty correlation id gets a new one, separate from the X-Request-ID
            // generated just above.
            request.AddHeader("X-Correlation-ID", string.IsNullOrEmpty(correlationId) ? UID.Generate() : correlationId);
        }

        private bool IsResponseOk(IRestResponse response)
        {
            // Only 200 and 202 count as success. Every caller treats any other code, including 201
            // and 204, as an error.
            return response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Accepted;
        }
    }
}
