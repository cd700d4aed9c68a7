/*
 * Immutable result of a meter connection check: a status per line L1 to L3, the check flag, the
 * time since the last write and an event code. Every field is nullable.
 * MeterCheckFlagRequestEncoder.EncodeResponse writes each null as a sentinel value, and
 * DecodeResponse turns that sentinel back into null.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public class MeterCheckFlagInformationDto
    {
        public MeterCheckFlagInformationDto(Telemetry.MeterConnectStatus? meterCheckValueL1, Telemetry.MeterConnectStatus? meterCheckValueL2, Telemetry.MeterConnectStatus? meterCheckValueL3, bool? meterConnectCheckFlag, NodaTime.Duration? timeSinceLastWritePeformed, Quanotia.Contracts.Telemetry.EventCode? eventCode)
        {
            MeterCheckValueL1 = meterCheckValueL1;
            MeterCheckValueL2 = meterCheckValueL2;
            MeterCheckValueL3 = meterCheckValueL3;
            MeterConnectCheckFlag = meterConnectCheckFlag;
            TimeSinceLastWritePeformed = timeSinceLastWritePeformed;
            EventCode = eventCode;
        }

        public Telemetry.MeterConnectStatus? MeterCheckValueL1 { get; }
        public Telemetry.MeterConnectStatus? MeterCheckValueL2 { get; }
        public Telemetry.MeterConnectStatus? MeterCheckValueL3 { get; }
        public bool? MeterConnectCheckFlag { get; }
        public NodaTime.Duration? TimeSinceLastWritePeformed { get; }
        public Telemetry.EventCode? EventCode { get; }
    }
}
