/*
 * Runs SQL Server commands through Dapper. Most calls build a new connection with GetConnection,
 * which pairs a SqlConnection with this class's logger in an RbConnection. Each of those calls
 * runs one command and disposes the wrapper when its using block ends. Overloads that take a
 * DbTransaction run on the transaction's own connection and leave it undisposed, so the caller
 * keeps ownership. The public QueryAsync enforces paging: if either Offset or PageSize is present,
 * both must be, the query must contain ORDER BY, and the OFFSET/FETCH clause is appended when
 * absent. Bulk inserts flatten a list into a DataTable by reflection and stream it with
 * SqlBulkCopy.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using Quanotia.Extensions.Logging;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
// ReSharper disable AssignNullToNotNullAttribute

namespace Quanotia.Data
{
    public class DataHelper
    {
        /// <summary>
        /// Handed to every RbConnection this instance creates.
        /// </summary>
        private readonly IRbLogger logger;
        /// <summary>
        /// Used both for wrapped connections and for the raw connections from GetDbConnection and
        /// SqlBulkCopy.
        /// </summary>
        private readonly string connectionString;

        [SuppressMessage("ReSharper", "AnnotateCanBeNullTypeInspector")]
        public DataHelper(IRbLogger logger, string connectionString)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.connectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
            // Dapper type handlers are process-wide, so this registration affects every Dapper
            // call in the process, not just this instance, and it runs again on each construction.
            SqlMapper.AddTypeHandler(new DapperDateTimeHandler());
        }

        /// <summary>
        ///     Executes a stored procedure using dapper
        /// </summary>
        /// <param name="query">The stored procedure to execute</param>
        /// <param name="parameters">The parameters to use</param>
        public virtual async Task ExcecuteStoredProcedureAsync(string query, DynamicParameters parameters)
        {
            using (var connection = GetConnection())
            {
                // No cancellation token is passed and no result is returned, so the affected-row
                // count is discarded.
                await connection.Connection.ExecuteAsync(query, parameters, commandType: CommandType.StoredProcedure).ConfigureAwait(false);
            }
        }

        public virtual async Task<int> ExecuteAsync(string query, object param, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var connection = GetConnection())
            {
                // Returns the affected-row count that Dapper reports for the text command.
                return await connection.Connection.ExecuteAsync(new CommandDefinition(query, param, commandType: CommandType.Text, cancellationToken: cancellationToken)).ConfigureAwait(false);
            }
        }

        public virtual async Task<int> ExecuteAsync(DbTransaction dbTransaction, string query, object param, int? commandTimeoutInSeconds = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Runs on the transaction's connection without disposing it, because the caller's
            // transaction still owns that connection; a null timeout leaves the provider default
            // in place.
            return await dbTransaction.Connection.ExecuteAsync(new CommandDefinition(query, param, dbTransaction, commandTimeoutInSeconds, CommandType.Text, cancellationToken: cancellationToken)).ConfigureAwait(false);
        }

        public virtual async Task<T> QuerySingleAsync<T>(string query, object param, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var connection = GetConnection())
            {
                // Dapper's QuerySingleAsync throws unless the query yields exactly one row.
                return await connection.Connection.QuerySingleAsync<T>(new CommandDefinition(query, param, cancellationToken: cancellationToken)).ConfigureAwait(false);
            }
        }

        public virtual async Task<T> QuerySingleAsync<T>(DbTransaction dbTransaction, string query, object param, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await dbTransaction.Connection.QuerySingleAsync<T>(new CommandDefinition(query, param, dbTransaction, cancellationToken: cancellationToken)).ConfigureAwait(false);
        }

        /// <summary>
        ///     Queries a table using dapper - you should write the query yourself - pagination will check for row count and deny
        ///     if they are not paging
        ///     <para />
        ///     Assumes params is an anonymous type, with all Nullable types set to NULL
        ///     E.g. new { col0 = new Nullable&lt;int&gt;() } will set the table column to NULL
        /// </summary>
        /// <typeparam name="T">The type of table or query to get results for</typeparam>
        /// <param name="query">The query to use - if PageSize is supplied, it will automatically page results</param>
        /// <param name="param">
        ///     The parameters to use - if PageSize is supplied, it will automatically page results, you MUST add
        ///     PageIndex (i.e. OFFSET) and PageSize, and then use them with OFFSET ROWS FETCH NEXT ROWS ONLY
        /// </param>
        /// <param name="cancellationToken">The cancellation token to use</param>
        public virtual async Task<IEnumerable<T>> QueryAsync<T>(string query, object param, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Both checks are false when param is null, so unpaged queries skip all the paging
            // rules below.
            var hasOffsetParameter = DoesParameterExist(param, "Offset");
            var hasPageSizeParameter = DoesParameterExist(param, "PageSize");

            if (hasOffsetParameter || hasPageSizeParameter)
            {
                // For example, new { Offset = 0 } without PageSize is rejected here, before any
                // connection is created.
                if (!hasPageSizeParameter || !hasOffsetParameter)
                {
                    throw new ArgumentException("Missing OFFSET or PAGESIZE parameter", nameof(param));
                }

                // SQL Server only accepts OFFSET/FETCH after an ORDER BY. This is a plain
                // substring test, so an ORDER BY anywhere in the text, even inside a subquery,
                // passes.
                if (query.IndexOf("ORDER BY", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    throw new ArgumentException("Missing ORDER BY", nameof(query));
                }

                // The clause is appended only when the exact snippet text, including its leading
                // space, is not already present; the comparison ignores case.
                if (query.IndexOf(PagingSnippet, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    query += PagingSnippet;
                }
            }

            using (var connection = GetConnection())
            {
                var command = new CommandDefinition(query, param, cancellationToken: cancellationToken);
                return await connection.Connection.QueryAsync<T>(command).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The parameter names here must match the names DoesParameterExist looks for, or Dapper
        /// would have nothing to bind.
        /// </summary>
        private const string PagingSnippet = " OFFSET @Offset ROWS FETCH NEXT @PageSize ROWS ONLY";

        public virtual async Task<IEnumerable<T>> QueryAllAsync<T>(string query, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var connection = GetConnection())
            {
                // No parameters are sent, so the query must not reference any @ names.
                var results = await connection.Connection.QueryAsync<T>(new CommandDefinition(query, cancellationToken: cancellationToken)).ConfigureAwait(false);
                return results;
            }
        }

        public virtual async Task<IEnumerable<T>> QueryAllAsync<T>(string query, object param, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var connection = GetConnection())
            {
                var results = await connection.Connection.QueryAsync<T>(new CommandDefinition(query, param, cancellationToken: cancellationToken)).ConfigureAwait(false);
                return results;
            }
        }

        /// <summary>
        ///     This Connection object requires using a USING block, or else connections won't be disposed.
        /// </summary>
        /// <returns></returns>
        public DbConnection GetDbConnection()
        {
            // Unlike GetConnection, this returns a bare SqlConnection without the logging wrapper,
            // and the caller owns its disposal.
            return new SqlConnection(connectionString);
        }

        internal IEnumerable<T> GetAsync<T>(int pageIndex, int pageSize) where T : class
        {
            throw new NotImplementedException($"Call GetAllAsync<T>().Skip({pageIndex} * {pageSize}).Take({pageSize}) for now");
        }

        internal async Task<IEnumerable<T>> QueryAsync<T>(string query, int pageIndex, int pageSize, CancellationToken cancellationToken = default(CancellationToken)) where T : class
        {
            // Offset counts rows, not pages: pageIndex 2 with pageSize 25 gives Offset 50, so rows
            // 51 to 75 are fetched.
            var param = new
            {
                Offset = pageIndex * pageSize,
                PageSize = pageSize
            };

            // The cast sends the call to the public object overload, which checks for ORDER BY and
            // appends the OFFSET/FETCH clause.
            var results = await QueryAsync<T>(query, (object)param, cancellationToken).ConfigureAwait(false);
            return results;
        }

        internal async Task<IEnumerable<T>> QueryAsync<T>(Func<T> typeBuilder, string query, int pageIndex, int pageSize, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (typeBuilder == null)
            {
                throw new ArgumentNullException(nameof(typeBuilder));
            }

            // Builds the same Offset and PageSize values as the overload above, so results come
            // from the same paged query.
            var param = new
            {
                Offset = pageIndex * pageSize,
                PageSize = pageSize
            };

            var results = await QueryAsync<T>(query, (object)param, cancellationToken).ConfigureAwait(false);
            return results;
        }

        public async Task<T> QuerySingleOrDefaultAsync<T>(string query, object param, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var connection = GetConnection())
            {
                // Returns default(T) when no row comes back; Dapper still throws if more than one
                // row is returned.
                return await connection.Connection.QuerySingleOrDefaultAsync<T>(new CommandDefinition(query, param, cancellationToken: cancellationToken)).ConfigureAwait(false);
            }
        }

        internal async Task<T> ExecuteScalar<T>(string query, object param)
        {
            using (var connection = GetConnection())
            {
                // Takes no cancellation token, unlike most other members here.
                return await connection.Connection.ExecuteScalarAsync<T>(query, param).ConfigureAwait(false);
            }
        }

        // Returns a connection DONT FORGET TO DISPOSE OF IT
        internal RbConnection GetConnection()
        {
            // A new SqlConnection is created on every call, so connections are never shared
            // between operations.
            var sqlConnection = new SqlConnection(connectionString);
            var rbConnection = new RbConnection(logger, sqlConnection);
            return rbConnection;
        }

        internal async Task<List<T>> GetAllAsync<T>() where T : class
        {
            using (var connection = GetConnection())
            {
                // Dapper.Contrib resolves the table from T by its own mapping conventions and
                // reads every row without paging.
                var all = await connection.Connection.GetAllAsync<T>().ConfigureAwait(false);
                return all.ToList();
            }

        }

        internal async Task SqlBulkCopy<T>(List<T> insertData, string tableName)
        {
            using (var connection = GetConnection())
            using (var bulkCopy = new SqlBulkCopy((connection.Connection).ConnectionString))
            {
                bulkCopy.DestinationTableName = tableName;
                // Streaming lets rows flow to the server as they are read instead of being
                // buffered first.
                bulkCopy.EnableStreaming = true;
                // Columns are added by property name in reflection order and default to string
                // type; each is mapped to the destination column of the same name, so the
                // destination's column order does not matter.
                var tempTable = BuildDataTable(insertData);
                foreach (DataColumn column in tempTable.Columns)
                {
                    // A property with no same-named destination column makes the copy fail rather
                    // than be skipped.
                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }
                // Every row in the list goes to the server in this single WriteToServerAsync call.
                await bulkCopy.WriteToServerAsync(tempTable).ConfigureAwait(false);
            }
        }

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        internal DataTable BuildDataTable<T>(List<T> insertData)
        {
            // The table name is only local to the DataTable; the destination comes from tableName
            // in SqlBulkCopy.
            var table = new DataTable("tempTbl");
            // GetProperties returns public instance properties; the same array drives both column
            // creation and value reading, keeping the columns and values in one order.
            var props = typeof(T).GetProperties();
            foreach (var prop in props)
            {
                table.Columns.Add(prop.Name);
            }

            foreach (var item in insertData)
            {
                // A new array is built for each item, because Rows.Add takes the values
                // positionally.
                var values = new object[props.Length];
                for (var i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }

                // An empty list yields a table with columns but no rows.
                table.Rows.Add(values);
            }

            return table;
        }

        [Conditional("DEBUG")]
        private static void DebugAssertPaged<T>(IEnumerable<T> records, int pageSize)
        {
            if (records.Count() > pageSize)
            {
                throw new Exception("DebugAssertPaged failed");
            }
        }

        private static bool DoesParameterExist(dynamic parameters, string parameterName)
        {
            // ExpandoObject members are looked up as dictionary keys. Any other object is searched
            // by reflection for a public property with exactly that name, so a DynamicParameters
            // instance never counts as paged.
            return (parameters is ExpandoObject
                ? ((IDictionary<string, object>)parameters).ContainsKey(parameterName)
                : parameters != null && parameters.GetType().GetProperty(parameterName) != null);
        }
    }
}
