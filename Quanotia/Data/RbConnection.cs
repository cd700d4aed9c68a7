using System;
using System.Data.SqlClient;
using System.Diagnostics;
using Quanotia.Extensions.Logging;

namespace Quanotia.Data
{
    /// <summary>
    /// Holds one SqlConnection for a using block; disposing it closes the connection and reports
    /// how long it was held as a SQL dependency.
    /// </summary>
    internal class RbConnection : IDisposable
    {
        private readonly IRbLogger logger;
        private readonly DateTimeOffset openedAt = DateTimeOffset.UtcNow;
        private readonly Stopwatch held = Stopwatch.StartNew();

        public RbConnection(IRbLogger logger, SqlConnection connection)
        {
            this.logger = logger;
            Connection = connection;
        }

        public SqlConnection Connection { get; }

        public void Dispose()
        {
            Connection.Dispose();
            logger.TrackDependency("SQL", Connection.DataSource, Connection.Database, null, openedAt, held.Elapsed, null, true);
        }
    }
}
