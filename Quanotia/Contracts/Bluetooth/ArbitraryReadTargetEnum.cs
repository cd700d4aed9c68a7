namespace Quanotia.Contracts.Bluetooth
{
    /// <summary>
    /// A value indicating which subclass of the Rob should be populated.
    /// </summary>
    public enum ArbitraryReadTargetEnum
    {
        // Desired RDT (Entire Rob)
        EntireDesired,

        // Desired RDT schedules
        DesiredSchedules,

        // Desired RDT relays
        DesiredRelays,

        // Desired RDT inverter safety/managed settings
        DesiredInverterManagedSettings,

        // Desired RDT inverter high level object
        DesiredInverter,

        // Desired RDT connectivity
        DesiredConnectivity,
        /// <summary>
        /// Members are numbered implicitly by position, so inserting one here renumbers every later
        /// target; append new ones at the end instead.
        /// </summary>
        DesiredLogLevel,

        // Reported RDT (Entire Rob)
        EntireReported,

        // Reported RDT inverter fault flags
        Events,
        Errors,

        // Let the client know of errors applying the desired RD twin
        LastReadError,
        LastWriteError,

        // Reported RDT schedules
        ScheduleTelemetry,

        // Reported RDT relays
        RelayTelemetry,

        // Reported RDT battery (high level)
        BatteryTelemetry,

        // Reported RDT twin version information 
        //  Cloud twin
        //  TWIN - what the local agent desired
        //  TWIN - what the local agent reported
        TwinVersionInformaion,
        MeterTestTelemetry
    }
}
