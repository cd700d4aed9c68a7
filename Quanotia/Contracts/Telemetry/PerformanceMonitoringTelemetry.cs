namespace Quanotia.Contracts.Telemetry {
    /// <summary>
    /// Performance counters for the mcu, where every reading is nullable so unreported values stay
    /// null rather than zero.
    /// </summary>
    public class PerformanceMonitoringTelemetry {
        /// <summary>
        /// The parameterless constructor lets JSON deserializers build the object before setting
        /// properties.
        /// </summary>
        public PerformanceMonitoringTelemetry() { }

        /// <summary>
        /// Copies each argument to the property of the same name, nulls included.
        /// </summary>
        public PerformanceMonitoringTelemetry(int? uptime, decimal? cpu1, decimal? cpu2, int? defaultHeapFreeBytes, int? internalHeapFreeBytes, decimal? temperature) {
            Uptime = uptime;
            Cpu1 = cpu1;
            Cpu2 = cpu2;
            DefaultHeapFreeBytes = defaultHeapFreeBytes;
            InternalHeapFreeBytes = internalHeapFreeBytes;
            Temperature = temperature;
        }

        /// <summary>
        /// Gets or sets mcu on time.
        /// </summary>
        public int? Uptime { get; set; }

        /// <summary>
        /// Gets or sets mcu primary CPU utilisation (percentage).
        /// </summary>
        public decimal? Cpu1 { get; set; }

        /// <summary>
        /// Gets or sets mcu secondary CPU utilisation (percentage).
        /// </summary>
        public decimal? Cpu2 { get; set; }

        /// <summary>
        /// Gets or sets mcu default heap free bytes.
        /// </summary>
        public int? DefaultHeapFreeBytes { get; set; }

        /// <summary>
        /// Gets or sets mcu internal heap free bytes.
        /// </summary>
        public int? InternalHeapFreeBytes { get; set; }

        /// <summary>
        /// Gets or sets mcu temperature.
        /// </summary>
        public decimal? Temperature { get; set; }
    }
}
