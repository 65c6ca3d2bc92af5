/*
 * Runs SqlBuilder statements against an EF Core context in three ways: as an entity query through
 * FromSqlRaw, as a non-query that returns the affected-row count, or as a raw DbDataReader pass.
 * In the raw pass, a caller-supplied map turns rows into one value or a list. The raw paths share
 * AddParameters, which creates @p0, @p1 and so on, and string.Format puts those names into the
 * SQL. SqlBuilder.Sql therefore holds {0}, {1} placeholders in parameter order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Dradavex.MyBoardGameCollection.Data.Objects;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class SqlExtensions
    {
        /// <summary>
        /// Wraps the value for a contains match, so "cat" becomes "%cat%".
        /// </summary>
        public static string ToLikeParameter(this string likeParameter)
        {
            return "%" + likeParameter + "%";
        }

        public static IQueryable<T> FromSqlBuilder<T>(this DbSet<T> dbSet, SqlBuilder sqlBuilder) where T : class, new()
        {
            return dbSet.FromSqlRaw(sqlBuilder.Sql, sqlBuilder.Parameters.ToArray());
        }

        public static async Task<int> ExecuteSqlBuilderAsync(this DbContext dbContext, SqlBuilder sqlBuilder)
        {
            return await dbContext.Database.ExecuteSqlRawAsync(sqlBuilder.Sql, sqlBuilder.Parameters.ToArray());
        }

        public static async Task<T> ExecuteSqlBuilderAsync<T>(this DbContext dbContext, SqlBuilder sqlBuilder, Func<DbDataReader, T> map)
        {
            using (DbCommand cmd = dbContext.Database.GetDbConnection().CreateCommand())
            {
                cmd.CommandText = string.Format(sqlBuilder.Sql, AddParameters(cmd, sqlBuilder.Parameters));
                cmd.CommandType = System.Data.CommandType.Text;

                // The connection is opened explicitly because the command is built directly on
                // GetDbConnection.
                dbContext.Database.OpenConnection();
                using (DbDataReader reader = await cmd.ExecuteReaderAsync())
                {
                    while (reader.Read())
                    {
                        // Returns inside the loop, so only the first row is mapped. With no rows
                        // the method falls through to default(T).
                        return map(reader);
                    }
                }
            }
            return default(T);
        }

        private static object[] AddParameters(DbCommand cmd, List<object> parameters)
        {
            var parameterNames = new object[parameters.Count];
            for (int i = 0; i < parameters.Count; i++)
            {
                var parameter = cmd.CreateParameter();
                parameter.ParameterName = "@p" + i;
                // Null arguments are sent as DBNull.Value, the ADO.NET value for SQL NULL.
                parameter.Value = parameters[i] ?? DBNull.Value;
                cmd.Parameters.Add(parameter);
                parameterNames[i] = parameter.ParameterName;
            }
            return parameterNames;
        }

        public static async Task<List<T>> ExecuteSqlBuilderListAsync<T>(this DbContext dbContext, SqlBuilder sqlBuilder, Func<DbDataReader, T> map)
        {
            using (DbCommand cmd = dbContext.Database.GetDbConnection().CreateCommand())
            {
                var sql = string.Format(sqlBuilder.Sql, AddParameters(cmd, sqlBuilder.Parameters));

                cmd.CommandText = sql;
                cmd.CommandType = System.Data.CommandType.Text;

                dbContext.Database.OpenConnection();
                using (DbDataReader reader = await cmd.ExecuteReaderAsync())
                {
                    var list = new List<T>();
                    while (reader.Read())
                    {
                        list.Add(map(reader));
                    }
                    return list;
                }
            }
        }
    }
}
