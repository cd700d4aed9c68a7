/*
 * Record with value equality holding Modbus server connection counts and running status; every
 * field is nullable.
 */
namespace Quanotia.Contracts.Telemetry;

public record ModbusServerTelemetry(
    int? OutgoingConnections,
    int? IncomingConnections,
    bool? ServerRunning);
