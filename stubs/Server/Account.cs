// Part of the local server stand-in: the signed-in accounts (from the bearer token of the sign-in stand-in) with their synced rows, and the portal's profile endpoints (get profile, save username, clear all online data).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    /// <summary>A synced row (Row null: deleted), the server counter when it was written and the client (scope) that wrote it.</summary>
    public sealed record Entry(JsonObject Row, long Timestamp, string Scope);

    public sealed class Account
    {
        static readonly ConcurrentDictionary<string, Account> Accounts = new ConcurrentDictionary<string, Account>();

        public string UserId { get; init; }
        public string Username { get; set; }
        /// <summary>Table name → row id → entry.</summary>
        public Dictionary<string, Dictionary<string, Entry>> Tables { get; } = new Dictionary<string, Dictionary<string, Entry>>();

        /// <summary>The account of the request's bearer token (an unsigned JWT of the sign-in stand-in, not expired), or null.</summary>
        public static Account Of(HttpRequest request)
        {
            var header = (string)request.Headers.Authorization;
            var parts = header != null && header.StartsWith("Bearer ") ? header.Substring(7).Split('.') : new string[0];
            try
            {
                var payload = parts.Length == 3 ? JsonNode.Parse(Encoding.UTF8.GetString(Base64Url(parts[1]))) : null;
                var userId = (string)payload?["oid"];
                if (userId == null || ((long?)payload["exp"] ?? 0) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    return null;
                return Accounts.GetOrAdd(userId, id => new Account { UserId = id });
            }
            catch (Exception e) when (e is FormatException || e is System.Text.Json.JsonException || e is InvalidOperationException)
            {
                return null;
            }
        }

        static byte[] Base64Url(string text)
        {
            var s = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4));
        }

        IEnumerable<JsonObject> Live(string table) => Tables.TryGetValue(table, out var rows) ? rows.Values.Where(e => e.Row != null).Select(e => e.Row) : Enumerable.Empty<JsonObject>();

        public static void Map(WebApplication app)
        {
            app.MapGet("/user/edit-profile", (HttpRequest r) =>
            {
                var account = Of(r);
                if (account == null)
                    return Results.Unauthorized();
                lock (account)
                {
                    var games = account.Live("_bg_BoardGame").ToList();
                    return Results.Json(new
                    {
                        account.UserId,
                        account.Username,
                        ShareUrl = $"{r.Scheme}://{r.Host}/" + (string.IsNullOrEmpty(account.Username) ? "p?" + account.UserId : "p/" + Uri.EscapeDataString(account.Username)),
                        Collections = account.Live("_bg_Collection").Select(c => new
                        {
                            CollectionId = (string)c["Id"],
                            CollectionName = (string)c["Name"],
                            BoardGameCount = games.Count(g => (string)g["CollectionId"] == (string)c["Id"])
                        })
                    });
                }
            });
            app.MapPost("/user/save-profile", (HttpRequest r, JsonObject body) =>
            {
                var account = Of(r);
                if (account == null)
                    return Results.Unauthorized();
                var username = ((string)body["username"])?.Trim();
                lock (Accounts)
                {
                    if (!string.IsNullOrEmpty(username) && Accounts.Values.Any(a => a != account && string.Equals(a.Username, username, StringComparison.OrdinalIgnoreCase)))
                        return Results.Json(new { Username = username, ErrorMessage = $"The username '{username}' is already taken.", Success = false });
                    account.Username = username;
                }
                return Results.Json(new { Username = username, ErrorMessage = (string)null, Success = true });
            });
            app.MapDelete("/user/clear-all", (HttpRequest r) =>
            {
                var account = Of(r);
                if (account == null)
                    return Results.Unauthorized();
                lock (Accounts)
                    Accounts.TryRemove(account.UserId, out _);
                return Results.Ok();
            });
        }
    }
}
