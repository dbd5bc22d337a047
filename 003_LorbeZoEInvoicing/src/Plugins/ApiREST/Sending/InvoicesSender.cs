/*
 * Sends invoices through the platform's B2B write endpoint and reads the states of the invoices a
 * sender sent from the read endpoint, following the listing's next links page by page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeZo.Diagnostic;
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO;
using LorbeZo.EInvoicing.Plugins.ApiREST.DTO.Translators;
using LorbeZo.EInvoicing.Sending;
using LorbeZo.Security;
using RestSharp;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.Sending
{
    /// <summary>
    /// Holds one client per base endpoint, both built from the same identity and item id. Every
    /// constructor goes through Initialize, so both clients exist before any interface method runs.
    /// Sending uses clientB2bWrite and listings use clientB2bRead.
    /// </summary>
    class InvoicesSender : IInvoicesSender
    {
        private PlatformClient clientB2bRead;
        private PlatformClient clientB2bWrite;

        public InvoicesSender(UserIdentity userIdentity, string itemId, TargetEnvironmnetType targetEnvironmnetType)
        {
            var endpoints = new BaseB2BEndpoints(targetEnvironmnetType);
            Initialize(userIdentity, itemId, endpoints.BaseB2bReadEndpoint, endpoints.BaseB2WriteEndpoint);
        }

        public InvoicesSender(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            Initialize(userIdentity, itemId, baseEndpointRead, baseEndpointWrite);
        }

        private void Initialize(UserIdentity userIdentity, string itemId, string baseEndpointRead, string baseEndpointWrite)
        {
            clientB2bRead = new PlatformClient(userIdentity, itemId, baseEndpointRead);
            clientB2bWrite = new PlatformClient(userIdentity, itemId, baseEndpointWrite);
        }

        /// <summary>
        /// Translates the invoice into its resource and posts that resource's JSON as the body to
        /// /invoices on the write endpoint. The resource parsed from the response content is
        /// translated back into the state returned. No correlation id is passed here, unlike the
        /// listing below.
        /// </summary>
        UploadedInvoiceState IInvoicesSender.SendInvoice(Invoice invoice)
        {
            var request = clientB2bWrite.CreateRequest("/invoices", Method.POST, "application/json", null);
            request.AddParameter("application/json", InvoiceResourceTranslator.TranslateInvoice(invoice).ToJson(), ParameterType.RequestBody);
            return InvoiceResourceTranslator.TranslateActiveResource(InvoiceResource.FromJson(clientB2bWrite.Execute(request).Content));
        }

        UploadedInvoiceState[] IInvoicesSender.GetInvoicesStates(ActiveInvoicesStatesSelectionCriteria selectionCriteria)
        {
            // Empty criteria stop the call before any request is built.
            if (selectionCriteria.IsEmpty())
                throw new ArgumentException("Invoices states: a sender id or a last status change date is needed", "selectionCriteria");

            var pagination = new Pagination() { PageSize = 20 };
            // One correlation id is generated per call and passed to the first request and to
            // every next-page request, so all pages of one listing carry the same id.
            string correlationId = UID.Generate();
            var request = clientB2bRead.CreateRequest("/invoices", Method.GET, "application/hal+json", correlationId);
            request.AddQueryParameter("size", pagination.PageSize.ToString());
            if (!string.IsNullOrEmpty(selectionCriteria.SenderId))
                request.AddQueryParameter("ownerId", selectionCriteria.SenderId);
            // A date equal to DateTime.MinValue counts as no date, so only a real lower bound
            // reaches the query.
            if (selectionCriteria.LastStatusChangeDateFrom.HasValue && selectionCriteria.LastStatusChangeDateFrom != DateTime.MinValue)
                request.AddQueryParameter("lastTimestampFrom", selectionCriteria.LastStatusChangeDateFrom.Value.ToUnixDateTime().ToString());
            request.AddQueryParameter("active", "true");

            var states = new List<UploadedInvoiceState>();
            InvoiceResources resources = InvoiceResources.FromJson(clientB2bRead.Execute(request).Content);
            states.AddRange(InvoiceResourceTranslator.TranslateActiveResources(resources));
            // Pages are followed while the answer reports hasNext; a next link that gives no
            // relative URL against the read base URL ends the loop early. For example, 45 matching
            // invoices at 20 per page, with hasNext true on the first two pages, take three
            // requests returning 20, 20 and 5 states, appended in page order.
            while (resources.page.hasNext)
            {
                string relativeNextUrl = resources._links.GetRelativeNextUrl(clientB2bRead.BaseUrl.AbsoluteUri);
                if (string.IsNullOrEmpty(relativeNextUrl))
                    break;
                resources = InvoiceResources.FromJson(clientB2bRead.Execute(
                    clientB2bRead.CreateRequest(relativeNextUrl, Method.GET, "application/hal+json", correlationId)).Content);
                states.AddRange(InvoiceResourceTranslator.TranslateActiveResources(resources));
            }
            return states.ToArray();
        }
    }
}
