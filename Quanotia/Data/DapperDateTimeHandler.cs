using System;
using System.Data;
using Dapper;

namespace Quanotia.Data
{
    /// <summary>
    /// The database keeps UTC times, so every DateTime read through Dapper is marked Utc; values
    /// written are passed as they are.
    /// </summary>
    public class DapperDateTimeHandler : SqlMapper.TypeHandler<DateTime>
    {
        public override void SetValue(IDbDataParameter parameter, DateTime value)
        {
            parameter.Value = value;
        }

        public override DateTime Parse(object value)
        {
            return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
        }
    }
}
