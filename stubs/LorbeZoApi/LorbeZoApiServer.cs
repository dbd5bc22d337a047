/*
 * Stand-in for the e-invoicing platform's REST API, which can't be reached from here: a small
 * in-memory HttpListener server on 127.0.0.1 that serves the routes and JSON shapes that
 * LorbeZo.EInvoicing calls. It is not the platform: it keeps what the clients send and computes
 * every answer from that store, so what one client sends the others read back.
 *
 * An invoice sent (POST /invoices) is stored once: active for its sender, passive for its
 * recipient, with a hub id and a HUB status history entry. Accept and reject (PATCH
 * /invoices/{hubId}/accept|reject) change its state for both parties and record an SDI
 * notification with a small notification file. The base URL may carry any path prefix: routes are
 * matched on the end of the path, so one server serves the read, write and overview endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;

namespace LorbeZoApi
{
    public sealed class LorbeZoApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<StoredInvoice> invoices = new List<StoredInvoice>();
        private readonly object store = new object();
        private long lastTimestamp;

        /// <summary>Starts listening on 127.0.0.1 (a free port when port is 0) and returns the base URL.</summary>
        public string Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            string baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Task.Run(Serve);
            return baseUrl.TrimEnd('/');
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                int status;
                JsonNode body;
                try
                {
                    lock (store)
                        (status, body) = Handle(context.Request);
                }
                catch (Exception ex)
                {
                    (status, body) = Error(400, ex.Message);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private (int, JsonNode) Handle(HttpListenerRequest request)
        {
            string authorization = request.Headers["Authorization"];
            if (authorization == null || !authorization.StartsWith("Bearer ") || authorization.Length == "Bearer ".Length)
                return Error(401, "Missing bearer token");

            string path = request.Url.AbsolutePath.TrimEnd('/');
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            Match match;
            if (request.HttpMethod == "POST" && path.EndsWith("/invoices"))
                return SendInvoice(JsonNode.Parse(new System.IO.StreamReader(request.InputStream).ReadToEnd()));
            if (request.HttpMethod == "GET" && path.EndsWith("/invoices"))
                return ListInvoices(request.Url, query);
            if ((match = Regex.Match(path, "/companies/([^/]+)/overview$")).Success && request.HttpMethod == "GET")
                return Overview(Uri.UnescapeDataString(match.Groups[1].Value), long.Parse(query["lastTimestampFrom"] ?? "0"));
            if (!(match = Regex.Match(path, "/invoices/([^/]+)/(accept|reject|download|notifications)$")).Success)
                return Error(404, "No route for " + request.HttpMethod + " " + path);

            StoredInvoice invoice = invoices.FirstOrDefault(i => i.HubId == Uri.UnescapeDataString(match.Groups[1].Value));
            if (invoice == null)
                return Error(404, "Invoice not found: " + match.Groups[1].Value);
            switch (request.HttpMethod + " " + match.Groups[2].Value)
            {
                case "PATCH accept":
                    return Outcome(invoice, "ACCETTATO", "EC01", "Esito committente: fattura accettata");
                case "PATCH reject":
                    string reason = (string)JsonNode.Parse(new System.IO.StreamReader(request.InputStream).ReadToEnd())?["description"];
                    return Outcome(invoice, "RIFIUTATO", "EC02", "Esito committente: fattura rifiutata - " + reason);
                case "GET download":
                    return (200, new JsonObject { ["name"] = invoice.FileName, ["content"] = Convert.ToBase64String(invoice.FileContent) });
                case "GET notifications":
                    return (200, new JsonArray(invoice.Notifications.Select(n => (JsonNode)n.ToJson(true)).ToArray()));
            }
            return Error(405, "Method not allowed");
        }

        private (int, JsonNode) SendInvoice(JsonNode body)
        {
            string senderId = (string)body["senderId"], recipientId = (string)body["recipientId"];
            string fileName = (string)body["file"]?["name"], content = (string)body["file"]?["content"];
            if (string.IsNullOrEmpty(senderId) || string.IsNullOrEmpty(recipientId))
                return Error(400, "senderId and recipientId are required");
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(content))
                return Error(400, "The invoice file is required");

            var invoice = new StoredInvoice
            {
                HubId = Guid.NewGuid().ToString(),
                DocumentNumber = (string)body["id"],
                IssueDate = (string)body["issueDate"],
                FlowType = (string)body["flowType"],
                TransmitterId = (string)body["transmitterId"],
                SenderId = senderId,
                RecipientId = recipientId,
                FileName = fileName,
                FileContent = Convert.FromBase64String(content),
                ReceiptDate = NextTimestamp(),
            };
            invoice.AddStatus("CARICATO", "Fattura caricata", "HUB", null, invoice.ReceiptDate);
            invoices.Add(invoice);
            return (202, invoice.ToJson(true));
        }

        private (int, JsonNode) ListInvoices(Uri url, System.Collections.Specialized.NameValueCollection query)
        {
            bool active = query["active"] == "true";
            string ownerId = query["ownerId"], statusName = query["statusName"];
            long from = long.Parse(query["lastTimestampFrom"] ?? "0");
            int size = int.Parse(query["size"] ?? "20"), page = int.Parse(query["page"] ?? "0");

            var selected = invoices.Where(i => ownerId == null || BelongsTo(active ? i.SenderId : i.RecipientId, ownerId))
                .Where(i => i.LastTimestamp > from && (statusName == null || i.StatusName == statusName)).ToList();
            bool hasNext = (page + 1) * size < selected.Count;
            var links = new JsonObject { ["self"] = new JsonObject { ["href"] = url.AbsoluteUri } };
            if (hasNext)
            {
                query["page"] = (page + 1).ToString();
                links["next"] = new JsonObject { ["href"] = url.GetLeftPart(UriPartial.Path) + "?" + query };
            }
            return (200, new JsonObject
            {
                ["_embedded"] = new JsonObject
                {
                    ["invoices"] = new JsonArray(selected.Skip(page * size).Take(size).Select(i => (JsonNode)i.ToJson(active)).ToArray())
                },
                ["_links"] = links,
                ["page"] = new JsonObject
                {
                    ["size"] = size,
                    ["totalElements"] = selected.Count,
                    ["totalPages"] = (selected.Count + size - 1) / size,
                    ["number"] = page,
                    ["hasNext"] = hasNext
                }
            });
        }

        private (int, JsonNode) Overview(string itemId, long from)
        {
            var active = invoices.Where(i => BelongsTo(i.SenderId, itemId)).ToList();
            var passive = invoices.Where(i => BelongsTo(i.RecipientId, itemId)).ToList();
            var rejected = active.Where(i => i.StatusName == "RIFIUTATO").ToList();
            long Last(List<StoredInvoice> set) => set.Select(i => i.LastTimestamp).DefaultIfEmpty(0).Max();
            return (200, new JsonObject
            {
                ["itemId"] = itemId,
                ["taxId"] = Regex.Replace(itemId, "^[A-Z]{2}", ""),
                ["activeInvoicesModified"] = Last(active) > from,
                ["passiveInvoicesModified"] = Last(passive) > from,
                ["rejectedInvoicesModified"] = Last(rejected) > from,
                ["activeInvoicesTimestamp"] = Last(active),
                ["passiveInvoicesTimestamp"] = Last(passive),
                ["rejectedInvoicesTimestamp"] = Last(rejected)
            });
        }

        private (int, JsonNode) Outcome(StoredInvoice invoice, string statusName, string code, string description)
        {
            if (invoice.StatusName == "ACCETTATO" || invoice.StatusName == "RIFIUTATO")
                return Error(409, "The invoice already has the recipient's outcome " + invoice.StatusName);
            long timestamp = NextTimestamp();
            invoice.AddStatus(statusName, description, "HUB", code, timestamp);
            string notification = "<NotificaEsito><IdentificativoSdI>" + invoice.HubId + "</IdentificativoSdI><Esito>" + code
                + "</Esito><Descrizione>" + WebUtility.HtmlEncode(description) + "</Descrizione></NotificaEsito>";
            invoice.Notifications.Add(new Notification
            {
                HubId = Guid.NewGuid().ToString(),
                Type = "NE",
                Description = description,
                FileName = invoice.HubId + "_NE_" + (invoice.Notifications.Count + 1).ToString("000") + ".xml",
                Content = Encoding.UTF8.GetBytes(notification)
            });
            return (200, invoice.ToJson(false));
        }

        private static bool BelongsTo(string id, string companyId)
        {
            return id == companyId || (id != null && id.StartsWith(companyId + "-"));
        }

        private long NextTimestamp()
        {
            lastTimestamp = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), lastTimestamp + 1);
            return lastTimestamp;
        }

        private static (int, JsonNode) Error(int status, string message)
        {
            return (status, new JsonObject { ["status"] = status, ["message"] = message });
        }

        private sealed class StoredInvoice
        {
            public string HubId, DocumentNumber, IssueDate, FlowType, TransmitterId, SenderId, RecipientId, FileName;
            public byte[] FileContent;
            public long ReceiptDate, LastTimestamp;
            public readonly List<JsonObject> StatusHistory = new List<JsonObject>();
            public readonly List<Notification> Notifications = new List<Notification>();
            public string StatusName;

            public void AddStatus(string name, string description, string type, string code, long timestamp)
            {
                StatusHistory.Add(new JsonObject
                {
                    ["name"] = name, ["description"] = description, ["timestamp"] = timestamp, ["type"] = type, ["code"] = code
                });
                StatusName = name;
                LastTimestamp = timestamp;
            }

            public JsonObject ToJson(bool active)
            {
                return new JsonObject
                {
                    ["hubId"] = HubId,
                    ["documentNumber"] = DocumentNumber,
                    ["issueDate"] = IssueDate,
                    ["flowType"] = FlowType,
                    ["transmitterId"] = TransmitterId,
                    ["senderId"] = SenderId,
                    ["recipientId"] = RecipientId,
                    ["fileName"] = FileName,
                    ["statusName"] = StatusName,
                    ["active"] = active,
                    ["signed"] = false,
                    ["receiptDate"] = ReceiptDate,
                    ["lastTimestamp"] = LastTimestamp,
                    ["fileMetadata"] = new JsonObject
                    {
                        ["name"] = FileName,
                        ["hubName"] = HubId + "_" + FileName,
                        ["hash"] = Convert.ToHexString(SHA256.HashData(FileContent)).ToLowerInvariant(),
                        ["size"] = FileContent.Length
                    },
                    ["statusHistory"] = new JsonArray(StatusHistory.Select(s => s.DeepClone()).ToArray()),
                    ["sdiMessages"] = new JsonArray(Notifications.Select(n => (JsonNode)n.ToJson(false)).ToArray())
                };
            }
        }

        private sealed class Notification
        {
            public string HubId, Type, Description, FileName;
            public byte[] Content;

            public JsonObject ToJson(bool withContent)
            {
                var json = new JsonObject { ["hubId"] = HubId, ["type"] = Type, ["description"] = Description, ["fileName"] = FileName };
                if (withContent)
                    json["content"] = Convert.ToBase64String(Content);
                return json;
            }
        }
    }
}
