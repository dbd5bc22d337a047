/*
 * Traces each platform request and its response through Logger.
 */
using System.Linq;
using RestSharp;

namespace LorbeZo.Diagnostic
{
    /// <summary>
    /// Every header except Authorization is listed, so the bearer token that PlatformClient adds
    /// never reaches the trace listeners.
    /// </summary>
    public static class RestSharpLogger
    {
        public static void WriteRequest(IRestClient client, IRestRequest request)
        {
            // Prints the method, the full URI after URL segments and the query are applied, and
            // the headers as "Name: value" pairs separated by commas.
            Logger.Instance.WriteTrace(string.Format("{0} {1} [{2}]", request.Method, client.BuildUri(request),
                string.Join(", ", request.Parameters.Where(p => p.Type == ParameterType.HttpHeader && p.Name != "Authorization")
                    .Select(p => p.Name + ": " + p.Value))));
        }

        public static void WriteResponse(IRestResponse response)
        {
            // Called only after the call returns, so it shows the numeric status, its description
            // and the URI that answered.
            Logger.Instance.WriteTrace(string.Format("{0} {1} {2}", (int)response.StatusCode, response.StatusDescription, response.ResponseUri));
        }
    }
}
