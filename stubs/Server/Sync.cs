// Part of the local server stand-in: the sync back end of the app's portal (POST /api/sync), speaking the JSON protocol of stubs/Dotmim.Sync/WebClientOrchestrator.cs, one data set per signed-in account.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public static class Sync
    {
        static readonly string[] Tables = { "_bg_BoardGame", "_bg_BoardGameLink", "_bg_Collection", "_bg_Language", "_bg_Location", "_bg_Media", "_bg_Person", "_bg_PlaySession", "_bg_PlaySessionPlayer", "_bg_Tag" };
        static long _timestamp;

        public static void Map(WebApplication app)
        {
            app.MapPost("/api/sync", (HttpRequest r, JsonObject body) =>
            {
                var account = Account.Of(r);
                if (account == null)
                    return Results.Unauthorized();
                var scope = (string)body["Scope"];
                var since = (long?)body["Since"] ?? 0;
                var reinitialize = (bool?)body["Reinitialize"] ?? false;
                lock (account)
                {
                    // The client wins: its rows and deletions replace the server's, stamped with a new counter and its scope.
                    foreach (var changes in (body["Changes"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Where(c => Tables.Contains((string)c["Table"])))
                    {
                        var rows = Rows(account, (string)changes["Table"]);
                        foreach (var row in (changes["Rows"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                        {
                            var copy = (JsonObject)row.DeepClone();
                            copy["UserId"] = account.UserId;
                            rows[copy["Id"].ToString()] = new Entry(copy, Interlocked.Increment(ref _timestamp), scope);
                        }
                        foreach (var id in (changes["Deleted"] as JsonArray ?? new JsonArray()).Select(d => d.ToString()))
                            rows[id] = new Entry(null, Interlocked.Increment(ref _timestamp), scope);
                    }
                    // Down: what others wrote since the client's last round; on reinitialise every live row.
                    var answer = new JsonArray();
                    foreach (var table in Tables)
                    {
                        var entries = Rows(account, table).Where(p => reinitialize ? p.Value.Row != null : p.Value.Timestamp > since && p.Value.Scope != scope).ToList();
                        if (entries.Count > 0)
                            answer.Add(new JsonObject
                            {
                                ["Table"] = table,
                                ["Rows"] = new JsonArray(entries.Where(p => p.Value.Row != null).Select(p => (JsonNode)p.Value.Row.DeepClone()).ToArray()),
                                ["Deleted"] = new JsonArray(entries.Where(p => p.Value.Row == null).Select(p => (JsonNode)p.Key).ToArray())
                            });
                    }
                    return Results.Json(new JsonObject
                    {
                        ["Timestamp"] = Interlocked.Read(ref _timestamp),
                        ["Tables"] = new JsonArray(Tables.Select(t => (JsonNode)t).ToArray()),
                        ["Changes"] = answer
                    });
                }
            });
        }

        static Dictionary<string, Entry> Rows(Account account, string table)
        {
            if (!account.Tables.TryGetValue(table, out var rows))
                account.Tables[table] = rows = new Dictionary<string, Entry>();
            return rows;
        }
    }
}
