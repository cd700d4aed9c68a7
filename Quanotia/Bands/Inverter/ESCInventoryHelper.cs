using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.ViewModels;

namespace Quanotia.Bands.Inverter
{
}
