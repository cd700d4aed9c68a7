// A short example of the Quanotia library: it calls a few of the library's jobs on input it makes
// and prints what they give. Run it with: dotnet run --project examples/Quanotia.Example
using System;
using System.Buffers.Binary;
using NodaTime;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.ViewModels;
using Quanotia.Dashboard.Cumulative;

// 1. Decode a register block read from an inverter's meter: 230.0 V, 12.34 A and 50.00 Hz on
//    phase 1, exporting 2000.0 W.
var registers = new byte[220];
BinaryPrimitives.WriteUInt16BigEndian(registers.AsSpan(2), 2300);
BinaryPrimitives.WriteInt32BigEndian(registers.AsSpan(6), 1234);
BinaryPrimitives.WriteUInt16BigEndian(registers.AsSpan(18), 5000);
BinaryPrimitives.WriteInt32BigEndian(registers.AsSpan(20), -20000);
var meter = new BandSGMeterData(registers);
Console.WriteLine($"Meter band: {meter.VoltageL1}, {meter.CurrentL1}, {meter.FrequencyL1}, {meter.ActivePowerL1}");

// 2. Build the desired-settings patch that limits a single-phase hybrid's site export to 5 kW.
var settings = new DesiredAndReported("{\"v2\":{}}", "{\"protocol\":\"V2\",\"v2\":{}}");
var device = new DeviceInfoAndSettings(settings.Reported, settings.Desired, new DeviceSettingsIntent(),
    new InverterIdentityCard("RB0123456", "EH1P5K", "1.2.3", new Version(4, 1), null), null);
var builder = SettingsBuilderProvider.Get(device, SystemClock.Instance);
var (patch, intent) = builder.AddSoftSiteExportLimit(5000).ToPatch();
Console.WriteLine($"Settings builder: {builder.GetType().Name}");
Console.WriteLine($"Patch: {patch.ToString(Newtonsoft.Json.Formatting.None)}");
Console.WriteLine($"Intent: export limit enabled {intent.EnableSiteExportLimit}, {intent.SiteExportLimitInWatts} W");

// 3. Balance a day's cumulative energy: 10 kWh used, 2 kWh sold, 3 kWh bought, 8 kWh generated
//    (on 6 kW of panels), 1 kWh charged into the battery and 2 kWh taken out of it.
var energies = EnergyBalancer.GetEnergies(new EnergyBalancingInputs(10000, 2000, 3000, 8000, 1000, 2000, 6000,
    BalancingMethods.FixedGrid, 100m, true));
Console.WriteLine($"Day balanced: usage {energies.UsageWh}, from solar {energies.SolarContributionToLoadsWh}, " +
    $"from grid {energies.GridContributionToLoadsWh}, from battery {energies.BatteryContributionToLoadsWh}");
