// Stand-in for Dotmim.Sync.Sqlite (not served on NuGet): change tracking in the client's SQLite file (triggers filling _sync_tracking) and applying server changes.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace Dotmim.Sync.Sqlite
{
    /// <summary>_sync_scope holds the client's Scope, the server's last Timestamp (since), the change counter (seq), the
    /// last uploaded change (sent) and the synced tables; _sync_tracking one row per changed row with its change number.
    /// Rows applied from the server get change number 0, so they are not sent back.</summary>
    public class SqliteSyncProvider : CoreProvider
    {
        readonly string _connectionString;

        public SqliteSyncProvider(string filePath)
        {
            _connectionString = new SqliteConnectionStringBuilder { DataSource = filePath }.ToString();
        }

        SqliteConnection Open()
        {
            var c = new SqliteConnection(_connectionString);
            c.Open();
            // Change tracking here lives in one shared _sync_tracking table plus a key/value
            // _sync_scope table created on every open, unlike Dotmim.Sync, which provisions a
            // separate tracking table for each synced table and its own scope info tables.
            Exec(c, null, "CREATE TABLE IF NOT EXISTS _sync_scope (key TEXT PRIMARY KEY, value TEXT);"
                + " CREATE TABLE IF NOT EXISTS _sync_tracking (tbl TEXT NOT NULL, id TEXT NOT NULL, seq INTEGER NOT NULL, deleted INTEGER NOT NULL, PRIMARY KEY (tbl, id));"
                + " INSERT OR IGNORE INTO _sync_scope (key, value) VALUES ('scope', @p0), ('since', '0'), ('seq', '0'), ('sent', '0'), ('tables', '');",
                Guid.NewGuid().ToString());
            return c;
        }

        static SqliteCommand Command(SqliteConnection c, SqliteTransaction t, string sql, params object[] args)
        {
            var cmd = c.CreateCommand();
            cmd.Transaction = t;
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        static int Exec(SqliteConnection c, SqliteTransaction t, string sql, params object[] args)
        {
            using (var cmd = Command(c, t, sql, args)) return cmd.ExecuteNonQuery();
        }

        static object Scalar(SqliteConnection c, SqliteTransaction t, string sql, params object[] args)
        {
            using (var cmd = Command(c, t, sql, args)) return cmd.ExecuteScalar();
        }

        static string Get(SqliteConnection c, SqliteTransaction t, string key) => (string)Scalar(c, t, "SELECT value FROM _sync_scope WHERE key = @p0", key);

        static void Set(SqliteConnection c, SqliteTransaction t, string key, object value) => Exec(c, t, "UPDATE _sync_scope SET value = @p0 WHERE key = @p1", value.ToString(), key);

        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        static List<string> Tables(SqliteConnection c, SqliteTransaction t) => Get(c, t, "tables").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>The table's columns and its primary key column.</summary>
        static (List<string> columns, string key) Columns(SqliteConnection c, SqliteTransaction t, string table)
        {
            var columns = new List<string>();
            string key = null;
            using (var cmd = Command(c, t, "PRAGMA table_info(" + Quote(table) + ")"))
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    columns.Add(r.GetString(1));
                    // Only the column with pk = 1 is taken as the key, so a composite key is
                    // reduced to its first column, and a table with no primary key falls back to a
                    // column named Id; Dotmim.Sync supports composite primary keys and rejects
                    // tables without one.
                    if (r.GetInt64(5) == 1)
                    {
                        key = r.GetString(1);
                    }
                }
            }
            return (columns, key ?? "Id");
        }

        internal override SyncRequest CreateRequest(int batchSize, bool reinitialize, out long lastSeq, out int selected)
        {
            using (var c = Open())
            {
                var request = new SyncRequest { Scope = Get(c, null, "scope"), Since = reinitialize ? 0 : long.Parse(Get(c, null, "since")), Reinitialize = reinitialize };
                lastSeq = long.Parse(Get(c, null, reinitialize ? "seq" : "sent"));
                selected = 0;
                if (reinitialize)
                {
                    return request;
                }
                var tracked = new List<(string tbl, string id, long seq, bool deleted)>();
                using (var cmd = Command(c, null, "SELECT tbl, id, seq, deleted FROM _sync_tracking WHERE seq > @p0 ORDER BY seq LIMIT @p1", lastSeq, batchSize > 0 ? batchSize : -1))
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        tracked.Add((r.GetString(0), r.GetString(1), r.GetInt64(2), r.GetInt64(3) != 0));
                    }
                }
                selected = tracked.Count;
                var tables = Tables(c, null);
                foreach (var change in tracked)
                {
                    lastSeq = Math.Max(lastSeq, change.seq);
                    if (!tables.Contains(change.tbl))
                    {
                        continue;
                    }
                    var changes = request.Changes.FirstOrDefault(x => x.Table == change.tbl);
                    if (changes == null)
                    {
                        request.Changes.Add(changes = new TableChanges { Table = change.tbl });
                    }
                    var row = change.deleted ? null : ReadRow(c, change.tbl, change.id);
                    if (row == null)
                    {
                        changes.Deleted.Add(change.id);
                    }
                    else
                    {
                        changes.Rows.Add(row);
                    }
                }
                return request;
            }
        }

        static Dictionary<string, object> ReadRow(SqliteConnection c, string table, string id)
        {
            using (var cmd = Command(c, null, $"SELECT * FROM {Quote(table)} WHERE {Quote(Columns(c, null, table).key)} = @p0", id))
            using (var r = cmd.ExecuteReader())
            {
                return r.Read() ? Enumerable.Range(0, r.FieldCount).ToDictionary(r.GetName, i => r.IsDBNull(i) ? null : r.GetValue(i)) : null;
            }
        }

        internal override List<TableChangesSelected> ApplyResponse(SyncResponse response, long lastSeq, bool reinitialize)
        {
            var applied = new List<TableChangesSelected>();
            using (var c = Open())
            using (var t = c.BeginTransaction())
            {
                var tables = (response.Tables ?? new List<string>()).Where(n => Scalar(c, t, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @p0", n) != null).ToList();
                foreach (string table in tables)
                {
                    Provision(c, t, table);
                    if (reinitialize)
                    {
                        Exec(c, t, "DELETE FROM " + Quote(table));
                        Exec(c, t, "UPDATE _sync_tracking SET seq = 0 WHERE tbl = @p0", table);
                    }
                }
                Set(c, t, "tables", string.Join(",", tables));
                foreach (var changes in (response.Changes ?? new List<TableChanges>()).Where(x => tables.Contains(x.Table)))
                {
                    var (columns, key) = Columns(c, t, changes.Table);
                    var done = new TableChangesSelected { TableName = changes.Table };
                    foreach (var row in changes.Rows)
                    {
                        string id = Convert.ToString(row[key]);
                        // A pending local change keeps its row here, whereas Dotmim.Sync's default
                        // conflict policy lets the server's row win.
                        if (!IsPendingLocally(c, t, changes.Table, id, lastSeq))
                        {
                            Upsert(c, t, changes.Table, key, id, row.Where(p => columns.Contains(p.Key)).ToList());
                            Exec(c, t, "UPDATE _sync_tracking SET seq = 0 WHERE tbl = @p0 AND id = @p1", changes.Table, id);
                            done.Upserts++;
                        }
                    }
                    foreach (string id in changes.Deleted)
                    {
                        if (!IsPendingLocally(c, t, changes.Table, id, lastSeq) && Exec(c, t, $"DELETE FROM {Quote(changes.Table)} WHERE {Quote(key)} = @p0", id) > 0)
                        {
                            Exec(c, t, "UPDATE _sync_tracking SET seq = 0 WHERE tbl = @p0 AND id = @p1", changes.Table, id);
                            done.Deletes++;
                        }
                    }
                    if (done.TotalChanges > 0)
                    {
                        applied.Add(done);
                    }
                }
                Set(c, t, "since", response.Timestamp);
                Set(c, t, "sent", Math.Max(lastSeq, long.Parse(Get(c, t, "sent"))));
                t.Commit();
            }
            return applied;
        }

        /// <summary>A local change not yet uploaded wins over the server's row; it goes up with the next request.</summary>
        static bool IsPendingLocally(SqliteConnection c, SqliteTransaction t, string table, string id, long lastSeq)
        {
            return Convert.ToInt64(Scalar(c, t, "SELECT seq FROM _sync_tracking WHERE tbl = @p0 AND id = @p1", table, id) ?? 0L) > lastSeq;
        }

        static void Upsert(SqliteConnection c, SqliteTransaction t, string table, string key, string id, List<KeyValuePair<string, object>> values)
        {
            var args = values.Select(v => v.Value).Concat(new object[] { id }).ToArray();
            string sets = string.Join(", ", values.Select((v, i) => $"{Quote(v.Key)} = @p{i}"));
            if (values.Count > 0 && Exec(c, t, $"UPDATE {Quote(table)} SET {sets} WHERE {Quote(key)} = @p{values.Count}", args) == 0)
            {
                Exec(c, t, $"INSERT INTO {Quote(table)} ({string.Join(", ", values.Select(v => Quote(v.Key)))}) VALUES ({string.Join(", ", values.Select((v, i) => "@p" + i))})", args.Take(values.Count).ToArray());
            }
        }

        /// <summary>Triggers that give each insert, update and delete of the table the next change number.</summary>
        static void Provision(SqliteConnection c, SqliteTransaction t, string table)
        {
            string key = Quote(Columns(c, t, table).key);
            string literal = "'" + table.Replace("'", "''") + "'";
            foreach (var (when, row, deleted) in new[] { ("INSERT", "NEW", 0), ("UPDATE", "NEW", 0), ("DELETE", "OLD", 1) })
            {
                Exec(c, t, $"CREATE TRIGGER IF NOT EXISTS {Quote("_sync_" + table + "_" + when.ToLowerInvariant())} AFTER {when} ON {Quote(table)} BEGIN"
                    + " UPDATE _sync_scope SET value = CAST(value AS INTEGER) + 1 WHERE key = 'seq';"
                    + $" INSERT OR REPLACE INTO _sync_tracking (tbl, id, seq, deleted) VALUES ({literal}, {row}.{key}, (SELECT CAST(value AS INTEGER) FROM _sync_scope WHERE key = 'seq'), {deleted});"
                    + " END");
            }
        }

        internal override void MarkUntrackedRows()
        {
            using (var c = Open())
            using (var t = c.BeginTransaction())
            {
                long seq = long.Parse(Get(c, t, "seq"));
                foreach (string table in Tables(c, t))
                {
                    string key = Quote(Columns(c, t, table).key);
                    var ids = new List<string>();
                    using (var cmd = Command(c, t, $"SELECT {key} FROM {Quote(table)} WHERE CAST({key} AS TEXT) NOT IN (SELECT id FROM _sync_tracking WHERE tbl = @p0)", table))
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            ids.Add(Convert.ToString(r.GetValue(0)));
                        }
                    }
                    foreach (string id in ids)
                    {
                        Exec(c, t, "INSERT INTO _sync_tracking (tbl, id, seq, deleted) VALUES (@p0, @p1, @p2, 0)", table, id, ++seq);
                    }
                }
                Set(c, t, "seq", seq);
                t.Commit();
            }
        }
    }
}
