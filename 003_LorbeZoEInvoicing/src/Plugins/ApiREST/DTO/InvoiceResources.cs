/*
 * One page of a HAL invoice listing: the invoices, the links (next is there while more pages
 * follow) and the page counters. Property names are those of the platform's JSON.
 */
using System.Collections.Generic;
using LorbeZo.EInvoicing.Serialization;

namespace LorbeZo.EInvoicing.Plugins.ApiREST.DTO
{
    internal class InvoiceResources
    {
        public EmbeddedInvoiceResources _embedded { get; set; }

        public Links _links { get; set; }

        public Page page { get; set; }

        public static InvoiceResources FromJson(string json)
        {
            return SerializerFactory<InvoiceResources>.Create(SerializerType.Json).Deserialize(json);
        }
    }

    internal class EmbeddedInvoiceResources
    {
        public List<InvoiceResource> invoices { get; set; }
    }

    internal class Page
    {
        public int size { get; set; }

        public long totalElements { get; set; }

        public int totalPages { get; set; }

        public int number { get; set; }

        public bool hasNext { get; set; }
    }

    internal class Links
    {
        public Link self { get; set; }

        public Link next { get; set; }

        /// <summary>
        /// The next page's URL relative to baseUrl, as a RestSharp resource of the client with that
        /// base; null when there is no next link.
        /// </summary>
        public string GetRelativeNextUrl(string baseUrl)
        {
            if (next == null || string.IsNullOrEmpty(next.href))
                return null;
            return next.href.StartsWith(baseUrl) ? next.href.Substring(baseUrl.Length) : next.href;
        }
    }

    internal class Link
    {
        public string href { get; set; }
    }
}
