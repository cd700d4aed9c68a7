// Stands in for Dapper.Contrib (not served here): InsertAsync and GetAllAsync on a connection,
// building their SQL from the row type; the table is the type's name plus "s" and every value
// goes in as a parameter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Dapper.Contrib.Extensions
{
    public static class SqlMapperExtensions
    {
        /// <summary>
        /// Reads every row of the type's table.
        /// </summary>
        public static Task<IEnumerable<T>> GetAllAsync<T>(this IDbConnection connection) where T : class
        {
            return connection.QueryAsync<T>($"SELECT * FROM {TableName(typeof(T))}");
        }

        /// <summary>
        /// Inserts one row, or each row of an enumerable, leaving out [Key] properties; returns the
        /// number of rows inserted.
        /// </summary>
        public static async Task<int> InsertAsync<T>(this IDbConnection connection, T entityToInsert) where T : class
        {
            var rowType = typeof(T);
            IEnumerable rows = new[] { entityToInsert };
            if (entityToInsert is IEnumerable many)
            {
                rowType = rowType.GetInterfaces().Append(rowType)
                    .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    .GetGenericArguments()[0];
                rows = many;
            }

            var columns = rowType.GetProperties()
                .Where(p => p.CanRead && p.GetCustomAttribute<KeyAttribute>() == null)
                .Select(p => p.Name)
                .ToList();
            var sql = $"INSERT INTO {TableName(rowType)} ({string.Join(", ", columns.Select(c => $"[{c}]"))}) " +
                      $"VALUES ({string.Join(", ", columns.Select(c => "@" + c))})";

            var inserted = 0;
            foreach (var row in rows)
            {
                inserted += await connection.ExecuteAsync(sql, row).ConfigureAwait(false);
            }

            return inserted;
        }

        private static string TableName(Type type) => $"[{type.Name}s]";
    }
}
