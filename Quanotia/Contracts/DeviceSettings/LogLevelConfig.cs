/*
 * Holds a device's logging settings (local level, filter expression and maximum logs to keep) as a
 * mutable JSON contract with value equality. The attributes ask Json.NET to fill keys missing from
 * the JSON with the declared constant defaults, and to write the level as its enum name. Equals
 * and GetHashCode cover the same three fields, so instances compare by value. GetDifferences pairs
 * each field of a desired configuration with this one's and hands them to a
 * ConfigurationDifference helper.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotia.Contracts.DeviceSettings
{
    public sealed class LogLevelConfig : IEquatable<LogLevelConfig>
    {
        public const LogLevel DefaultLocalLevel = LogLevel.Warning;
        public const string DefaultLogFilterExpression = "true";
        public const int DefaultMaxLogsToKeep = 31;

        [JsonConstructor]
        public LogLevelConfig(LogLevel localLevel, string logFilterExpression, int? maxLogsToKeep)
        {
            LocalLevel = localLevel;
            LogFilterExpression = logFilterExpression;
            MaxLogsToKeep = maxLogsToKeep;
        }

        /// <summary>
        /// Copies all three fields from b; a null b throws NullReferenceException when its members
        /// are read.
        /// </summary>
        public LogLevelConfig(LogLevelConfig b)
            :this(b.LocalLevel, b.LogFilterExpression, b.MaxLogsToKeep)
        {

        }

        /// <summary>
        /// Builds a new instance on every read, so a caller that changes the returned settings
        /// through the setters does not alter what later callers get.
        /// </summary>
        public static LogLevelConfig Default
        {
            get
            {
                return new LogLevelConfig(DefaultLocalLevel, DefaultLogFilterExpression, DefaultMaxLogsToKeep);
            }
        }

        [DefaultValue(DefaultLocalLevel)]
        [JsonProperty("local", DefaultValueHandling = DefaultValueHandling.Populate)]
        [JsonConverter(typeof(StringEnumConverter))]
        public LogLevel LocalLevel { get; set; }

        [DefaultValue(DefaultLogFilterExpression)]
        [JsonProperty("filterExpression", DefaultValueHandling = DefaultValueHandling.Populate)]
        public string LogFilterExpression { get; set; }

        [DefaultValue(DefaultMaxLogsToKeep)]
        [JsonProperty("maxLogsToKeep", DefaultValueHandling = DefaultValueHandling.Populate)]
        public int? MaxLogsToKeep { get; set; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as LogLevelConfig);
        }

        /// <summary>
        /// Folds the same three fields that Equals compares, so equal configurations hash alike; a
        /// null filter expression or a null MaxLogsToKeep contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 701456867;
            hashCode = hashCode * -1521134295 + LocalLevel.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LogFilterExpression);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(MaxLogsToKeep);
            return hashCode;
        }

        public bool Equals(LogLevelConfig other)
        {
            if(other == null)
            {
                return false;
            }

            // String == compares filter expressions by content, and two null MaxLogsToKeep values
            // count as equal.
            return 
                LocalLevel == other.LocalLevel &&
                LogFilterExpression == other.LogFilterExpression &&
                MaxLogsToKeep == other.MaxLogsToKeep;
        }

        /// <summary>
        /// Passes each field's name, the desired value and then this instance's value to
        /// ConfigurationDifference.Add, in declaration order; a null desired throws
        /// NullReferenceException.
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(LogLevelConfig desired)
        {
            List<ConfigurationDifference> differences = new List<ConfigurationDifference>();

            ConfigurationDifference.Add(differences, nameof(this.LocalLevel), desired.LocalLevel, this.LocalLevel);
            ConfigurationDifference.Add(differences, nameof(this.LogFilterExpression), desired.LogFilterExpression, this.LogFilterExpression);
            ConfigurationDifference.Add(differences, nameof(this.MaxLogsToKeep), desired.MaxLogsToKeep, this.MaxLogsToKeep);

            return differences;
        }
    }
}
