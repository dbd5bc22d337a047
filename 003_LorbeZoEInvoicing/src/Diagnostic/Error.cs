/*
 * Turns a platform answer that is not a success into the exception that callers throw: its
 * message names the HTTP status and the platform's own message (or the transport error when no
 * answer came), and Data["StatusCode"] holds the status.
 */
using System;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace LorbeZo.Diagnostic
{
    public static class Error
    {
        public static Exception GetExeption(IRestResponse response)
        {
            string message = response.ErrorMessage;
            try
            {
                message = (string)JObject.Parse(response.Content)["message"] ?? message;
            }
            catch (Exception)
            {
                // Not a JSON error body: the content itself, if any, is the message.
                if (!string.IsNullOrEmpty(response.Content))
                    message = response.Content;
            }

            var exception = new Exception(string.Format("LorbeZo API error {0} ({1}): {2}",
                (int)response.StatusCode, response.StatusCode, message), response.ErrorException);
            exception.Data["StatusCode"] = (int)response.StatusCode;
            return exception;
        }
    }
}
