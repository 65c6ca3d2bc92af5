// Stand-in for Dotmim.Sync (not served on NuGet): the web client side of the sync, speaking the small JSON protocol below.
//
// Protocol: one POST to the service URI per round, body and answer JSON (UTF-8), the custom headers (e.g. Authorization)
// on every request. Request:
//   { "Scope": "<client id, a GUID kept in the client database>", "Since": <server Timestamp of the client's last
//     round, 0 at first>, "Reinitialize": false,
//     "Changes": [ { "Table": "_bg_BoardGame", "Rows": [ { "<column>": <value>, ... } ], "Deleted": [ "<primary key>" ] } ] }
//   Rows hold every column of a changed local row (text, integer, real or null); Deleted the keys of deleted rows.
// Answer (200):
//   { "Timestamp": <server counter after this round>, "Tables": [ "<table to sync>", ... ],
//     "Changes": [ { "Table": ..., "Rows": [ ... ], "Deleted": [ ... ] } ] }
// The server (one data set per signed-in account) first applies the uploaded rows and deletions (insert or replace by
// primary key; the client wins), stamping each with a new Timestamp and the Scope as its last writer. It then answers
// every row and deletion with a Timestamp above Since, leaving out those whose last writer is this Scope; with
// "Reinitialize": true (sent with Since 0 and no changes) it answers all live rows, this Scope's too, and the client
// replaces its tables with them. "Tables" lists the tables to sync (SyncSetup is empty, so the server names them).
// 401 means the sign-in is not accepted; the client then fails with the message "Unauthorized".
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Dotmim.Sync.Serialization;
using Newtonsoft.Json;

namespace Dotmim.Sync
{
    internal class TableChanges
    {
        public string Table { get; set; }
        public List<Dictionary<string, object>> Rows { get; set; } = new List<Dictionary<string, object>>();
        public List<string> Deleted { get; set; } = new List<string>();
    }

    internal class SyncRequest
    {
        public string Scope { get; set; }
        public long Since { get; set; }
        public bool Reinitialize { get; set; }
        public List<TableChanges> Changes { get; set; } = new List<TableChanges>();
    }

    internal class SyncResponse
    {
        public long Timestamp { get; set; }
        public List<string> Tables { get; set; } = new List<string>();
        public List<TableChanges> Changes { get; set; } = new List<TableChanges>();
    }
}

namespace Dotmim.Sync.Web.Client
{
    public class WebClientOrchestrator
    {
        readonly HttpClient _client;
        readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public WebClientOrchestrator(string serviceUri, ISerializerFactory serializerFactory = null, HttpClient client = null)
        {
            ServiceUri = serviceUri;
            _client = client ?? new HttpClient();
        }

        public string ServiceUri { get; }

        public void AddCustomHeader(string name, string value)
        {
            _headers[name] = value;
        }

        internal async Task<SyncResponse> SendAsync(SyncRequest request, bool verboseErrors)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, ServiceUri)
            {
                Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
            };
            foreach (var header in _headers)
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            using (var response = await _client.SendAsync(message))
            {
                string body = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new HttpRequestException("Unauthorized");
                }
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException($"Sync failed: {(int)response.StatusCode} {response.ReasonPhrase}" + (verboseErrors ? ": " + body : ""));
                }
                return JsonConvert.DeserializeObject<SyncResponse>(body, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            }
        }
    }
}
