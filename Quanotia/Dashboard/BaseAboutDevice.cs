/*
 * Adds dashboard data to a device's serial number, phase and phase role. The data is either passed
 * in already built, or built from a raw status string that is first converted and then mapped by
 * DataForDashboard.Make.
 */
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Utils;

namespace Quanotia.Dashboard
{
    public class BaseAboutDevice : BaseAboutDeviceLite
    {
        public BaseAboutDevice(string serialNumber, DataForDashboard dataForDashboard, Phase phase, PhaseRole phaseRole) :
            base(serialNumber, phase, phaseRole)
        {
            DataForDashboard = dataForDashboard;
        }

        public BaseAboutDevice(string serialNumber, string systemStatus, Phase phase, PhaseRole phaseRole) :
            base(serialNumber, phase, phaseRole)
        {
            // A null string skips conversion, and Make returns null for a null status, so
            // DataForDashboard ends up null rather than an empty object.
            var status = systemStatus != null ? Conversion.ConvertStatus(systemStatus) : null;
            DataForDashboard = DataForDashboard.Make(status);
        }

        public DataForDashboard DataForDashboard { get; }
    }
}
