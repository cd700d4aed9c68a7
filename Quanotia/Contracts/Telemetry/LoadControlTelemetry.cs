/*
 * Mutable record of one controlled load, identified by Id: relay and load state, DailyRunTime,
 * SmartLoadControlState and LoadPower.
 */
namespace Quanotia.Contracts.Telemetry
{
    public class LoadControlTelemetry
    {
        public int Id { get; set; }
        public bool RelayState { get; set; }
        public bool LoadState { get; set; }
        public decimal DailyRunTime { get; set; }
        public ControlledLoadState SmartLoadControlState { get; set; }
        public decimal LoadPower { get; set; }
    }
}
