using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Metrics
{
    /// <summary>
    /// Represents a DTO to capture the metric level data.
    /// </summary>
    public sealed class MetricTelemetry
    {
        /// <summary>
        /// For serialization.
        /// </summary>
        public MetricTelemetry() { }

        /// <summary>
        /// Initializes the MetricTelemetry class.
        /// </summary>
        /// <param name="name">Represents the name of the Metric</param>
        /// <param name="count">Represents the count</param>
        /// <param name="sum">Represents the sum</param>
        /// <param name="min">Represents the min value</param>
        /// <param name="max">Represents the max value</param>
        /// <param name="standardDeviation">Represents the standard deviation. Null signifies only one entry was found. Zero signifies no entries were found.</param>
        /// <param name="properties">Represents the Dictionary containing supplimentary infromation</param>
        public MetricTelemetry(string name, int? count, double sum, double? min, double? max, double? standardDeviation, IDictionary<string, string> properties)
        {
            // Count is nullable while Sum is not, so a zero Sum alone does not tell "no samples"
            // from "samples summing to zero".
            this.Name = name;
            this.Sum = sum;
            this.Count = count;
            this.Min = min;
            this.Max = max;
            // Per the parameter notes, null means a single entry and zero means no entries, so
            // zero is not always a real spread of zero.
            this.StandardDeviation = standardDeviation;
            // The dictionary is stored by reference; the parameterless constructor leaves it
            // null until it is set.
            this.Properties = properties;
        }

        /// <summary>
        /// Represents the timestamp
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Represents the sequence which is used to distinguish between two or more messages.
        /// </summary>
        public string Sequence { get; set; }

        /// <summary>
        /// Metric name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Metric value sum
        /// </summary>
        public double Sum { get; set; }

        /// <summary>
        /// Metric value count
        /// </summary>
        public int? Count { get; set; }

        /// <summary>
        /// Metric minimum value
        /// </summary>
        public double? Min { get; set; }

        /// <summary>
        /// Metric maximum value
        /// </summary>
        public double? Max { get; set; }

        /// <summary>
        /// Metric value standard deviation
        /// </summary>
        public double? StandardDeviation { get; set; }

        /// <summary>
        /// Supplimentary information to be sent with the metric telemetry
        /// </summary>
        public IDictionary<string, string> Properties { get; set; }
    }
}
