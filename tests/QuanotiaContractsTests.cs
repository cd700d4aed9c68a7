/*
 * Unit tests for the contracts layer: picking settings builders and readers by Ross version and
 * model, the JSON patches the builders make, relay and grid safety helpers, system status and site
 * snapshots, energy flow DTOs, BLE byte codecs, product specifications, and merging and comparing
 * settings. Most tests build a DeviceInfoAndSettings through Device from desired and reported JSON
 * text, get the matching builder or reader from SettingsBuilderProvider or SettingsReaderProvider,
 * then inspect the patch by JSON path or read values back. FixedClock pins the current instant,
 * which several schedule and envelope tests also use as their start. StatusJson is one shared
 * status document that the status, snapshot and unified settings tests deserialize and alter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NodaTime;
using Quanotia.Bands;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Api.GridSafety;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Api.Settings.Builders;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Contracts.Dashboard;
using Quanotia.Contracts.Dashboard.ViewModels;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Network;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.ViewModels;
using Quanotia.Units;
using Xunit;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using InverterModeValue = Quanotia.Contracts.Telemetry.InverterModeValue;

namespace Quanotia.Tests
{
    // Part 001, Contracts: settings builders and readers, schedules, system status, snapshots,
    // energy flow, BLE codecs, product specifications.
    public class QuanotiaContractsTests
    {
        /// <summary>
        /// The pinned instant matches the start used by the envelope tests, so their schedules
        /// begin at the current time.
        /// </summary>
        private sealed class FixedClock : IClock
        {
            public Instant GetCurrentInstant() => Instant.FromUtc(2026, 3, 4, 5, 0);
        }

        /// <summary>
        /// Reported settings marked as protocol V2 with an empty v2 section; Device uses it unless
        /// a test passes its own.
        /// </summary>
        private const string V2Reported = "{\"protocol\":\"V2\",\"v2\":{}}";

        /// <summary>
        /// Builds a device from JSON text for desired and reported settings, an empty intent and an
        /// identity card with the given model and Ross version; rossVersion may be null.
        /// </summary>
        private static DeviceInfoAndSettings Device(string model, Version rossVersion, string desired = "{\"v2\":{}}", string reported = V2Reported)
        {
            var settings = new DesiredAndReported(desired, reported);
            return new DeviceInfoAndSettings(settings.Reported, settings.Desired, new DeviceSettingsIntent(),
                new InverterIdentityCard("SN0001", model, "1.2.3", rossVersion, null), null);
        }

        // Job 1: settings patch builders.
        [Theory]
        [InlineData("EH1P5K", 4, typeof(EH1PSettingsBuilder))]
        [InlineData("RED_H3_S5HV", 4, typeof(HVH3PSettingsBuilder))]
        [InlineData("SH5000_G3", 4, typeof(ESGSettingsBuilder))]
        [InlineData("SI5000", 3, typeof(SGSettingsBuilder))]
        [InlineData("EH1P5K", 6, typeof(ESGen2SettingsBuilder))]
        [InlineData("EH1P5K", 2, typeof(RossSettingsBuilder))]
        public void BuilderIsChosenByRossVersionAndModel(string model, int rossMajor, Type expected)
        {
            // Ross major 4 picks a model-specific V2 builder, SI5000 at 3 the SG one, EH1P5K at 6
            // the ESGen2 one, and major 2 the Ross builder.
            Assert.IsType(expected, SettingsBuilderProvider.Get(Device(model, new Version(rossMajor, 1)), new FixedClock()));
        }

        [Fact]
        public void SoftExportLimitPatchesConstraintsAndIntent()
        {
            var builder = SettingsBuilderProvider.Get(Device("EH1P5K", new Version(4, 1)), new FixedClock());

            // ToPatch gives both the JSON patch and the intent the builder recorded.
            var (patch, intent) = builder.AddSoftSiteExportLimit(5000).ToPatch();

            // The soft limit goes under v2.constraints as the mode text plus the maximum in watts;
            // the intent keeps the same limit and its enable flag.
            Assert.Equal("SoftLimit", (string)patch.SelectToken("v2.constraints.ExportLimitControlEn"));
            Assert.Equal(5000, (int)patch.SelectToken("v2.constraints.ExportLimitControlSoftLimMax"));
            Assert.Equal(5000, intent.SiteExportLimitInWatts);
            Assert.True(intent.EnableSiteExportLimit);
        }

        [Fact]
        public void CtFlipTogglesTheReportedWordAndSkipsUnchangedWrites()
        {
            // The reported grid meter has CurrentDirection 9.
            var device = Device("EH1P5K", new Version(4, 1), reported: "{\"protocol\":\"V2\",\"v2\":{\"meters\":{\"grid\":{\"CurrentDirection\":9}}}}");

            var (patch, intent) = SettingsBuilderProvider.Get(device, new FixedClock()).AddCtFlipSettings(true, false).ToPatch();

            // Asking for CT1 flipped turns the reported 9 into 11 in the patch and records the
            // flip in the intent.
            Assert.Equal(11, (int)patch.SelectToken("v2.meters.grid.CurrentDirection"));
            Assert.True(intent.IsCt1Flipped);
            // Asking for neither CT flipped against this reported word leaves v2.meters out of the
            // patch entirely.
            Assert.Null(SettingsBuilderProvider.Get(device, new FixedClock()).AddCtFlipSettings(false, false).ToPatch().patch.SelectToken("v2.meters"));
        }

        [Fact]
        public void RossInverterPatchReplacesGridSafetyManagedSettings()
        {
            var device = Device("SH5000", new Version(2, 13), desired: "{}", reported: "{}");
            // Desired managed settings keyed "1" (s 10) and "3" (s 0).
            var desired = RossDesiredSettings.FromJson("{\"inverter\":{\"managedSettings\":{\"1\":{\"n\":\"BandETG.X\",\"v\":\"1\",\"s\":10},\"3\":{\"n\":\"BandETG.Y\",\"v\":\"2\",\"s\":0}}}}");
            var toPatch = new Dictionary<string, object>();

            // The grid safety settings are given separately and land in toPatch as a dictionary
            // tree, not JSON.
            SettingsBuilderProvider.Get(device, new FixedClock())
                .BuildInverterPatch(desired, new[] { new ManagedInverterSettingDesired("BandETG.Z", "5", source: InverterSettingSource.GridSafetySetting) }, toPatch);

            var inverter = (Dictionary<string, object>)toPatch["inverter"];
            var managed = (Dictionary<string, ManagedInverterSettingDesired>)inverter["managedSettings"];
            // Key "1" is written as null, removing it, while "3" is not in the patch and so stays;
            // the new setting takes key "4", one past the highest existing key.
            Assert.Equal(new[] { "1", "4" }, managed.Keys);
            Assert.Null(managed["1"]);
            Assert.Equal("BandETG.Z", managed["4"].Name);
            // PowerFactor is written as null.
            Assert.Null(inverter["PowerFactor"]);
        }

        [Fact]
        public void PowerModeScheduleIsReadBackByTheSameFamily()
        {
            var start = new DateTime(2026, 3, 5, 1, 0, 0, DateTimeKind.Utc);
            var schedule = new PowerModeSchedule("s1", start, TimeSpan.FromHours(2), new InverterModePair(InverterModeValue.ChargeBattery, 2500));

            // An ESGen2 builder adds a one-off charge schedule; its patch is then fed back in as
            // desired settings.
            var (patch, _) = SettingsBuilderProvider.Get(Device("EH1P5K", new Version(6, 1)), new FixedClock()).AddPowerModeSchedule(schedule, -1).ToPatch();

            var desired = new JObject { ["v2"] = new JObject { ["schedules"] = patch.SelectToken("v2.schedules") } };
            // The reader splits schedules into one-off and daily lists; the one written here is
            // found again with the same id, start, mode and power.
            var (once, daily) = SettingsReaderProvider.Get(Device("EH1P5K", new Version(6, 1), desired: desired.ToString())).GetDesiredPowerModeSchedules();
            var read = Assert.Single(once);
            Assert.Equal(("s1", start, InverterModeValue.ChargeBattery, 2500), (read.Id, read.StartTimeUtc, read.Mode.Mode, read.Mode.PowerW));
            Assert.Empty(daily);
        }

        [Fact]
        public void MeterCheckScheduleSpeedsUpTelemetryAndLiftsTheExportLimit()
        {
            var start = new DateTime(2026, 3, 5, 1, 0, 0, DateTimeKind.Utc);

            // Meter check schedule on a Ross 4 HV three-phase device, lasting ten minutes.
            var (patch, _) = SettingsBuilderProvider.Get(Device("RED_H3_S5HV", new Version(4, 1)), new FixedClock())
                .AddMeterCheckModeSchedule("mc", start, TimeSpan.FromMinutes(10), 1000).ToPatch();

            var schedule = patch.SelectToken("v2.schedules.schedules.mc");
            // The schedule has priority 21, sets telemetry rate 5, turns the export limit mode Off
            // while still writing 1000 as the soft maximum, and disables all power curves.
            Assert.Equal(21, (int)schedule["priority"]);
            Assert.Equal(5, (int)schedule.SelectToken("settings.ems.TelemetryRate"));
            Assert.Equal("Off", (string)schedule.SelectToken("settings.constraints.ExportLimitControlEn"));
            Assert.Equal(1000, (int)schedule.SelectToken("settings.constraints.ExportLimitControlSoftLimMax"));
            Assert.Equal(1, (int)schedule.SelectToken("settings.inverterControl.AllPowerCurveDisable"));
            // The schedules section is stamped version 1.
            Assert.Equal(1, (int)patch.SelectToken("v2.schedules.version"));
        }

        [Theory]
        [InlineData("SH5000_G3", 4)]
        [InlineData("RED_H3_S5HV", 4)]
        [InlineData("EH1P5K", 4)]
        [InlineData("EH1P5K", 6)]
        [InlineData("SI5000", 3)]
        public void PowerModeScheduleCleanUpCopesWithNoDesiredV2Settings(string model, int rossMajor)
        {
            var schedule = new PowerModeSchedule("s1", new DateTime(2026, 3, 5, 1, 0, 0, DateTimeKind.Utc), TimeSpan.FromHours(2), new InverterModePair(InverterModeValue.ChargeBattery, 2500));

            // Desired settings are empty JSON, with no v2 section, yet every builder still writes
            // the new schedule into the patch.
            var (patch, _) = SettingsBuilderProvider.Get(Device(model, new Version(rossMajor, 1), desired: "{}"), new FixedClock()).AddPowerModeSchedule(schedule, 0).ToPatch();

            Assert.NotNull(patch.SelectToken("v2.schedules.schedules.s1"));
        }

        [Fact]
        public void SgEnvelopeUsesTheCombinedConstraintForNetworkLimits()
        {
            var start = new DateTime(2026, 3, 4, 5, 0, 0, DateTimeKind.Utc);
            // SG builder's converter from an operating envelope to a schedule.
            var toSchedule = SettingsBuilderProvider.GetV2(HardwareConfigurations.HardwareModel.SI5000).GetFromConstraintToSchedule();

            // With a network export limit the combined constraint is used and its soft limit is
            // the network figure, 3000 W, not the 1500 W value.
            Assert.Equal((int)Contracts.Api.OperatingEnvelopes.ModbusConstraintId.SGCombinedSoftLimits, (int)toSchedule(new ConstraintInfoDto(start, start.AddHours(1), null, 1500, maxNetworkExportPowerW: 3000), false)["ConstraintId"]);
            Assert.Equal(3000, (int)toSchedule(new ConstraintInfoDto(start, start.AddHours(1), null, 1500, maxNetworkExportPowerW: 3000), false).SelectToken("DesiredScheduledSettings.InverterSettings.ExportLimitControlSoftLim"));
            // Without a network export limit the independent constraint is used.
            Assert.Equal((int)Contracts.Api.OperatingEnvelopes.ModbusConstraintId.SGIndependentSoftLimits, (int)toSchedule(new ConstraintInfoDto(start, start.AddHours(1), null, 1500), false)["ConstraintId"]);
        }

        [Fact]
        public void UnknownDevicesHaveNoBuilder()
        {
            // A device with no identity card gets ApplicationException; Ross 5 gets some
            // exception, which type is not fixed here.
            Assert.Throws<ApplicationException>(() => SettingsBuilderProvider.Get(new DeviceInfoAndSettings(null, null, null, null, null), new FixedClock()));
            Assert.ThrowsAny<Exception>(() => SettingsBuilderProvider.Get(Device("EH1P5K", new Version(5, 0)), new FixedClock()));
        }

        // Job 2: settings readers.
        [Fact]
        public void ReaderDecodesCtFlipsAndMetersFromDesired()
        {
            // CurrentDirection 4 and GridReferenceCT 2, with a third-party inverter measured on
            // the site.
            var device = Device("EH1P5K", new Version(4, 1),
                desired: "{\"v2\":{\"meters\":{\"grid\":{\"CurrentDirection\":4,\"GridReferenceCT\":2}},\"site\":{\"measuringThirdPartyInverter\":true}}}");

            var flips = SettingsReaderProvider.Get(device).GetCtFlipSettings(UniveralSettingSource.Desired);

            // Desired word 4 reads as CT1 not flipped and CT2 flipped.
            Assert.Equal(false, flips.IsCt1Flipped);
            Assert.Equal(true, flips.IsCt2Flipped);
            var cts = flips.Extended.Meters.Single().Cts;
            // CT2 is the grid reference, so the remaining CT1 takes the third-party role.
            Assert.Equal(new[] { (1, CtRole.ThirdParty), (2, CtRole.Grid) }, cts.Select(c => (c.CtNumber, c.Role)));
        }

        [Theory]
        [InlineData(UniveralSettingSource.Desired)]
        [InlineData(UniveralSettingSource.Reported)]
        public void GridProfileIsReadFromTheEmsSection(UniveralSettingSource source)
        {
            const string ems = "{\"v2\":{\"ems\":{\"GridProfileId\":\"491204ab-3c4b-4b16-87eb-891367b58ba0\",\"GridProfileCorrelationId\":\"c-1\"}}}";
            // The reported copy gets the same protocol marker that V2Reported carries; both
            // sources are then read from their ems sections.
            var device = Device("EH1P5K", new Version(4, 1), desired: ems, reported: ems.Replace("{\"v2\"", "{\"protocol\":\"V2\",\"v2\""));

            var profile = SettingsReaderProvider.Get(device).GetGridProfileSettings(source);

            Assert.Equal(Guid.Parse("491204ab-3c4b-4b16-87eb-891367b58ba0"), profile.GridProfileId);
            Assert.Equal("c-1", profile.CorrelationId);
        }

        [Fact]
        public void ReaderIsMissingForUnknownVersions()
        {
            // Ross 5 has no reader: TryGet gives false and a null reader.
            Assert.False(SettingsReaderProvider.TryGet(Device("EH1P5K", new Version(5, 0)), out var reader));
            Assert.Null(reader);
            // With no Ross version and empty reported settings, the Ross reader is chosen.
            Assert.IsType<RossSettingsReader>(SettingsReaderProvider.Get(Device("EH1P5K", null, reported: "{}")));
        }

        [Fact]
        public void DeviceWithoutSoftwareVersionStillGetsModelDefaults()
        {
            // No Ross version, so support and patches come from model defaults alone.
            var device = Device("EH1P5K", null, reported: "{}");

            Assert.Contains(UniversalSettingId.BatterySettings, SettingsReaderProvider.Get(device).GetSupportedUniveralSettings());
            var (patch, _) = SettingsBuilderProvider.Get(device, new FixedClock()).AddRelaySettings(new[] { new RelaySettingsDto("Pump", true, false) }).ToPatch();
            // The relay name appears somewhere in the patch.
            Assert.Contains("Pump", patch.ToString());
        }

        [Fact]
        public void GenerationLimitRangeRunsFromMinimumToMaximumDefault()
        {
            var reader = SettingsReaderProvider.Get(Device("EH1P5K", new Version(4, 1)));

            var range = reader.GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired).LimitInVA;

            // The limit range runs from the model's minimum to its maximum soft generation power.
            Assert.Equal((reader.ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(), reader.ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt()), (range.Min, range.Max));
            Assert.True(range.Max > range.Min);
        }

        [Theory]
        [InlineData("EH1P5K", 4)]
        [InlineData("RED_H3_S5HV", 4)]
        [InlineData("SH5000_G3", 4)]
        [InlineData("EH1P5K", 6)]
        public void HardGenerationLimitIsReadIntoSiteLimits(string model, int rossMajor)
        {
            // Desired hard generation limit of 4000 VA.
            var reader = SettingsReaderProvider.Get(Device(model, new Version(rossMajor, 1),
                desired: "{\"v2\":{\"constraints\":{\"GenLimitControlEn\":\"HardLimit\",\"GenLimitControlHardLimMax\":4000}}}"));

            var limits = reader.GetSiteLimits();

            // The hard limit is read into the site limits and no soft limit is set.
            Assert.Equal((VoltAmps)4000, limits.HardSiteGenerationLimitVA);
            Assert.Null(limits.SoftSiteGenerationLimitVA);
        }

        [Fact]
        public void RossGenerationLimitIsReadFromItsOwnSource()
        {
            // Desired Ross settings name a hard limit with 2000 VA soft and 4000 VA hard; the
            // intent names a soft limit of 3000 VA.
            var settings = new DesiredAndReported("{\"inverter\":{\"GenLimitControlType\":\"HardLimit\",\"GenLimitControlSoftLimVA\":2000,\"GenLimitControlHardLimVA\":4000}}", "{}");
            var intent = new DeviceSettingsIntent { SiteGenerationLimitType = Contracts.Telemetry.Enums.GoodWeSiteGenerationLimitType.SoftLimit, GenerationSoftLimitVA = (VoltAmps)3000 };
            var reader = new RossSettingsReader(new DeviceInfoAndSettings(settings.Reported, settings.Desired, intent,
                new InverterIdentityCard("SN0001", "EH1P5K", "1.2.3", new Version(2, 1), null), null));

            // The intent source gives the intent's soft limit, 3000; the desired source follows
            // its own HardLimit type and gives 4000, not the 2000 soft value.
            Assert.Equal(3000, reader.GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Intent).LimitInVA.Value);
            Assert.Equal(4000, reader.GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired).LimitInVA.Value);
        }

        // Job 3: operating envelope to schedule.
        [Fact]
        public void EnvelopeBecomesAScheduleThatIsFoundAgain()
        {
            var builder = SettingsBuilderProvider.GetV2(HardwareConfigurations.HardwareModel.EH1P5K);
            var start = new DateTime(2026, 3, 4, 5, 0, 0, DateTimeKind.Utc);
            var envelope = new ConstraintInfoDto(start, start.AddHours(1), null, 1500, maxNetworkExportPowerW: 3000);

            // The false argument makes a normal schedule.
            var schedule = builder.GetFromConstraintToSchedule()(envelope, false);

            // Priority is 21, the export soft limit is the envelope's 1500 W, and with no battery
            // limits there is no batteryManager section.
            Assert.Equal(21, (int)schedule["priority"]);
            Assert.Equal("SoftLimit", (string)schedule.SelectToken("settings.constraints.ExportLimitControlEn"));
            Assert.Equal(1500, (int)schedule.SelectToken("settings.constraints.ExportLimitControlSoftLim"));
            Assert.Null(schedule.SelectToken("settings.batteryManager"));

            // A relay schedule, with only relaySettings, sits beside the envelope schedule in
            // desired settings.
            var relaySchedule = new JObject { ["startAtUtc"] = start, ["endAtUtc"] = start.AddHours(1), ["settings"] = new JObject { ["relaySettings"] = new JObject() } };
            var desired = new JObject { ["v2"] = new JObject { ["schedules"] = new JObject { ["version"] = 3, ["schedules"] = new JObject { ["env"] = schedule, ["relay"] = relaySchedule } } } };
            // Only the envelope's schedule id is found; the relay schedule is not taken for an
            // envelope.
            Assert.Equal(new[] { "env" }, builder.GetExistingOperatingEnvelopeScheduleIds(desired.ToString()));
        }

        [Fact]
        public void OverwritingEnvelopeClearsEveryLimit()
        {
            var start = new DateTime(2026, 3, 4, 5, 0, 0, DateTimeKind.Utc);
            // Envelope with no limits, built with true.
            var schedule = SettingsBuilderProvider.GetV2(HardwareConfigurations.HardwareModel.EH1P5K).GetFromConstraintToSchedule()(new ConstraintInfoDto(start, start.AddHours(1), null, null), true);

            // This schedule gets priority 20 and writes explicit JSON nulls for each limit,
            // including battery charge power, rather than leaving them out.
            Assert.Equal(20, (int)schedule["priority"]);
            Assert.Equal(JTokenType.Null, schedule.SelectToken("settings.constraints.ExportLimitControlEn").Type);
            Assert.Equal(JTokenType.Null, schedule.SelectToken("settings.batteryManager.MaxChargePower").Type);
            // Null desired JSON gives no schedule ids.
            Assert.Empty(SettingsBuilderProvider.GetV2(HardwareConfigurations.HardwareModel.EH1P5K).GetExistingOperatingEnvelopeScheduleIds(null));
        }

        // Job 4: schedule and relay patches.
        private static DeviceInfoAndSettings RelayDevice(string schedules = "") => Device("EH1P5K", new Version(4, 1),
            desired: "{\"v2\":{\"relaySettings\":{\"loadControlName\":\"Pump\",\"loadControlInstalled\":true,\"loadControlMode\":\"Off\"}" + schedules + "}}");

        [Fact]
        public void RelayScheduleAddedByPatchIsReadBackAsSchedule()
        {
            var id = Guid.NewGuid();
            var start = new DateTime(2026, 3, 5, 1, 0, 0, DateTimeKind.Utc);
            var request = new Public.Api.Relays.RelayControlSetRequestDto
            {
                RelayNumber = 1,
                AddSchedules = new List<Public.Api.Relays.SetRelayScheduleDto> { new(id, null, start, start.AddHours(2), null, null) },
            };

            // Relay 1 gets one added schedule; the time zone and 24-hour span are passed through.
            var (info, errors, patch) = RelaySettingsHelper.GetPatch(RelayDevice(), new FixedClock(), request, "Australia/Sydney", Duration.FromHours(24));

            Assert.Empty(errors);
            Assert.Equal(new[] { $"Added schedule {id}" }, info);
            // The patch is a dictionary tree; serializing it with the formatted settings makes it
            // a JObject that can be queried by path.
            var patchJson = JObject.FromObject(patch, Newtonsoft.Json.JsonSerializer.Create(Utils.Serialization.QuanotiaFormattedJsonSettings));
            Assert.Equal(1, (int)patchJson.SelectToken("v2.schedules.version"));
            var schedule = (JObject)patchJson.SelectToken($"v2.schedules.schedules.{id}");
            // The written schedule is put back into desired settings under version 1, and the
            // relay is read from that at the schedule's start.
            var (relays, _) = RelaySettingsHelper.GetRelays(RelayDevice(",\"schedules\":{\"version\":1,\"schedules\":{\"" + id + "\":" + schedule + "}}"), start);
            var relay = Assert.Single(relays);
            // With a schedule present the relay reads as in Schedule mode, and the schedule keeps
            // its start.
            Assert.Equal(RelayMode.Schedule, relay.Mode);
            Assert.Equal(start, Assert.Single(relay.Schedules).StartUtc);
        }

        [Fact]
        public void RelayModeIsWrittenAsLoadControlMode()
        {
            var request = new Public.Api.Relays.RelayControlSetRequestDto { RelayNumber = 1, SetMode = Public.Api.Relays.RelayMode.LoadOn };

            var (_, errors, patch) = RelaySettingsHelper.GetPatch(RelayDevice(), new FixedClock(), request, "Australia/Sydney", Duration.FromHours(24));

            Assert.Empty(errors);
            // LoadOn is written as SmartRelayMode.On under v2.relaySettings.loadControlMode.
            Assert.Equal(SmartRelayMode.On, ((Dictionary<string, object>)((Dictionary<string, object>)patch["v2"])["relaySettings"])["loadControlMode"]);
        }

        [Theory]
        [InlineData(2, Public.Api.Relays.RelayMode.LoadOn, "Relay not found")]
        [InlineData(1, Public.Api.Relays.RelayMode.SmartLoadControl, "Relay is not Smart. Unable to set SmartLoadControl mode.")]
        public void RelayRequestsThatCannotApplyReturnErrors(int relayNumber, Public.Api.Relays.RelayMode mode, string error)
        {
            var request = new Public.Api.Relays.RelayControlSetRequestDto { RelayNumber = relayNumber, SetMode = mode };

            // RelayDevice installs only relay 1 and it is not a smart relay.
            var (_, errors, patch) = RelaySettingsHelper.GetPatch(RelayDevice(), new FixedClock(), request, "Australia/Sydney", Duration.FromHours(24));

            Assert.Equal(new[] { error }, errors);
            // A failed request gives the error text and an empty patch.
            Assert.Empty(patch);
        }

        [Fact]
        public void Gen2RelaysListOnlyTheirOwnSchedules()
        {
            var start = new DateTime(2026, 3, 5, 1, 0, 0, DateTimeKind.Utc);
            var (first, second) = (Guid.NewGuid(), Guid.NewGuid());
            // Each schedule sets the control mode of one relay, named in its key, relay1 or
            // relay2.
            string Schedule(int relay) => new JObject { ["startAtUtc"] = start, ["endAtUtc"] = start.AddHours(1),
                ["settings"] = new JObject { ["relaySettings"] = new JObject { [$"relay{relay}ControlMode"] = 1 } } }.ToString();
            var settings = new DesiredAndReported("{\"v2\":{\"relaySettings\":{\"relay1Installed\":true,\"relay2Installed\":true},\"schedules\":{\"version\":1,\"schedules\":{\""
                + first + "\":" + Schedule(1) + ",\"" + second + "\":" + Schedule(2) + "}}}}", V2Reported);
            // The configuration name ESGen2 is given on the identity card.
            var device = new DeviceInfoAndSettings(settings.Reported, settings.Desired, new DeviceSettingsIntent(),
                new InverterIdentityCard("SN0001", "EH1P5K", "1.2.3", new Version(6, 1), "ESGen2"), null);

            var (relays, _, _) = RelaySettingsHelper.GetSplitModel(device, start);

            // Each relay lists only the schedule whose key names it.
            Assert.Equal(new[] { first.ToString() }, relays[0].Schedules.Select(s => s.Id));
            Assert.Equal(new[] { second.ToString() }, relays[1].Schedules.Select(s => s.Id));
        }

        // Job 5: grid safety compatibility and differences.
        [Fact]
        public void GridSafetyDifferencesCompareDesiredInverterSettings()
        {
            var reader = SettingsReaderProvider.Get(Device("EH1P5K", new Version(4, 1), desired: "{\"v2\":{\"inverter\":{\"VoltWattV1\":253,\"RampTime\":90}}}"));

            // "00:01:30" as a TimeSpan matches the desired 90, and 253 matches 253; only the
            // setting missing from desired gives a message.
            var differences = reader.GetGridSafetyDifferences(new[]
            {
                new ManagedInverterSetting("VoltWattV1", "253"),
                new ManagedInverterSetting("RampTime", "00:01:30", InverterSettingValueType.TimeSpan),
                new ManagedInverterSetting("VoltWattV2", "260"),
            }).ToList();

            Assert.Equal(new[] { "Setting'VoltWattV2' does not existing in Desired.Settings.V2." }, differences);
            // 250 against a desired 253 gives one difference.
            Assert.Single(reader.GetGridSafetyDifferences(new[] { new ManagedInverterSetting("VoltWattV1", "250") }));
        }

        [Theory]
        [InlineData(2, 6, "00160012", "SH5000", GridSafeyProfileCompatiblity.RossVersionIncompatible)]
        [InlineData(2, 7, "00160012", "SH5000", GridSafeyProfileCompatiblity.Compatible)]
        [InlineData(2, 7, "00160012", "EH1P5K", GridSafeyProfileCompatiblity.FirmwareVersionIncompatible)]
        public void GridSafetyNeedsRossAndFirmwareSupport(int major, int minor, string firmware, string model, GridSafeyProfileCompatiblity expected)
        {
            // For SH5000 with this firmware, Ross 2.6 is too old and 2.7 is enough; the same Ross
            // version with EH1P5K fails on firmware.
            Assert.Equal(expected, GridSafetyUtilities.CheckForCompatibility(new Version(major, minor), firmware, model));
        }

        [Fact]
        public void As4777Of2020NeedsRoss213OrEms()
        {
            // Ross 4.1 is compatible even with no firmware or model.
            Assert.Equal(GridSafeyProfileCompatiblity.Compatible, GridSafetyUtilities.CheckForAS477722020GridSafeyProfileCompatibility(new Utils.RossVersion(new Version(4, 1)), null, null));
            // 2.12 is too old; 2.13 with an empty model fails on firmware, and with SH5000 is
            // compatible.
            Assert.Equal(GridSafeyProfileCompatiblity.RossVersionIncompatible, GridSafetyUtilities.CheckForAS477722020GridSafeyProfileCompatibility(new Utils.RossVersion(new Version(2, 12)), "00160012", "SH5000"));
            Assert.Equal(GridSafeyProfileCompatiblity.FirmwareVersionIncompatible, GridSafetyUtilities.CheckForAS477722020GridSafeyProfileCompatibility(new Utils.RossVersion(new Version(2, 13)), "00160012", ""));
            Assert.Equal(GridSafeyProfileCompatiblity.Compatible, GridSafetyUtilities.CheckForAS477722020GridSafeyProfileCompatibility(new Utils.RossVersion(new Version(2, 13)), "00160012", "SH5000"));
        }

        [Fact]
        public void ProfileIdsMapToTheirAmendment()
        {
            GridSafetyProfileDescriptorDto Profile(string id) => new GridSafetyProfileDescriptorDto("p", Guid.Parse(id), default, Array.Empty<GridSafetyProfileSettingDescriptorDto>());

            // The same profile id maps to AustraliaB under the 2020 helper and to Unknown under
            // the 2024 amendment helper.
            Assert.Equal(AS477722020GridProfileEnum.AS477722020AustraliaB, new AS477722020GridProfileConstantsHelper(Profile("491204AB-3C4B-4B16-87EB-891367B58BA0")).GetAS477722020GridProfileEnumType());
            Assert.Equal(AS477722020AMD2024GridProfileEnum.Unknown, new AS477722020AMD2024GridProfileConstantsHelper(Profile("491204AB-3C4B-4B16-87EB-891367B58BA0")).GetAS477722020AMD2024GridProfileEnumType());
        }

        // Job 6: CT flip status codec.
        [Fact]
        public void CtFlipFlagsToggleBitsOfTheCurrentWord()
        {
            // 2 has bit 0 clear and bit 1 set: CT1 not flipped, CT2 flipped.
            var two = CtFlipStatusEncoder.Decode(2);
            Assert.False(two.IsCt1Flipped);
            Assert.True(two.IsCt2Flipped);
            // True for CT1 toggles bit 0 of the current word: 3 becomes 2.
            Assert.Equal(2, CtFlipStatusEncoder.Encode(3, true, false));

            // 0x05 sets bits 0 and 2, read as neutral and CT2 flipped.
            var three = CtFlipStatusEncoder.DecodeThreeCtNeutral(0x05);
            Assert.Equal(new bool?[] { true, false, true, false }, new[] { three.IsNeutralFlipped, three.IsCt1Flipped, three.IsCt2Flipped, three.IsCt3Flipped });
            // CT2 true toggles bit 2 and the null fields leave their bits alone: 0x05 becomes
            // 0x01.
            Assert.Equal(0x01, CtFlipStatusEncoder.EncodeThreeCtNeutral(0x05, new CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded(null, null, true, null)));
        }

        [Fact]
        public void CtFlipWithoutAWordIsUnknownNotFalse()
        {
            // Without a word, the flags are unknown (null) rather than false.
            Assert.Null(CtFlipStatusEncoder.Decode(null).IsCt1Flipped);
            Assert.Null(CtFlipStatusEncoder.DecodeThreeCtNeutral(null).IsCt3Flipped);
        }

        // Job 7: system status deserialisation and derived figures.
        private const string StatusJson = @"{
            ""SchemaVersion"": ""2.0"", ""Epoch"": 1772600767, ""Date"": ""2026-03-04T05:06:07Z"",
            ""Grid"": { ""Status"": ""Import"", ""P"": -1200.0, ""V"": 240.0, ""DayTotalImportE"": 4.5 },
            ""PV"": { ""DayTotalE"": 3.2, ""PVs"": [ { ""P"": 800.0, ""V"": 350.0, ""I"": 2.5 } ] },
            ""ACLoad"": { ""P"": 2000.0, ""DayTotalE"": 12.0 },
            ""BackupLoad"": { ""P"": 300.0, ""DayTotalE"": 4.0 },
            ""Battery"": { ""Status"": ""Charging"", ""SoC"": 55.0, ""P"": -500.0, ""Batteries"": [ { ""MaxChargeCurrent"": 50.0 }, { ""MaxChargeCurrent"": 37.5 } ] },
            ""OuijaBoard"": { ""SoftwareVersion"": ""ROSS v2,13,1"" }
        }";

        [Fact]
        public void SystemStatusDeserializesIntoDailyTotals()
        {
            // The Date is read as UTC.
            var status = SystemStatus.Deserialize(StatusJson);

            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc), status.Date);
            Assert.Equal(DateTimeKind.Utc, status.Date.Kind);
            Assert.Equal(new Version(2, 0), status.SchemaVersion);
            // Grid status Import means on grid.
            Assert.True(SystemStatusHelper.IsOnGrid(status));
            Assert.Equal(55, SystemStatusHelper.BatterySoc(status));

            var totals = SystemStatusHelper.GetDailyEnergyTotals(status);
            // Day totals in kWh become Wh: 3.2 → 3200 and 4.5 → 4500.
            Assert.Equal((WattHour)3200, totals.SolarDayTotalE);
            Assert.Equal((WattHour)4500, totals.GridDayTotalImportE);
            // Totals the JSON leaves out stay null rather than zero.
            Assert.Null(totals.SolarThirdPartyDayTotalE);
            Assert.Null(totals.BatteryDayTotalImportE);
        }

        [Fact]
        public void MissingStatusTextGivesNoStatus()
        {
            Assert.Null(Conversion.ConvertStatus(null));
        }

        [Theory]
        [InlineData("v258,0,0", 1, 2)]
        [InlineData("9,1,1", 0, 9)]
        [InlineData("3", 3, 0)]
        public void BatteryFirmwareVersionsParse(string text, int major, int minor)
        {
            // "v258,0,0" gives 1.2: 258 is 0x0102, high byte major and low byte minor; "9,1,1"
            // likewise gives 0.9, while a lone number is the major version.
            Assert.Equal(new Version(major, minor), SystemStatusHelper.ParseBatteryFirmware(text));
        }

        // Job 8: site snapshot from a system status.
        [Fact]
        public void SnapshotSplitsLoadsAndScalesEnergy()
        {
            var snapshot = Gen2SiteSnapshot.FromStatus(SystemStatus.Deserialize(StatusJson));

            Assert.Equal(Contracts.SiteSnapshot.GridStatus.Import, snapshot.Grid.Status);
            Assert.Equal((Watt)(-1200), snapshot.Grid.PowerW);
            // The main circuit is AC load minus backup load, 12 − 4 = 8 kWh, then the 4 kWh backup
            // circuit.
            Assert.Equal(new[] { (WattHour)8000, (WattHour)4000 }, snapshot.Circuits.Select(c => c.DayTotalEnergyWh));
            Assert.Equal((WattHour)3200, snapshot.SolarArray.DayTotalEnergyWh);
            Assert.Equal("PV1", Assert.Single(snapshot.PVs).Name);
            // 55 % becomes 0.55, and the lower of the two battery charge currents, 37.5 A, is
            // kept.
            Assert.Equal(0.55m, snapshot.EnergyStore.SoC0to1);
            Assert.Equal((Ampere)37.5m, snapshot.EnergyStore.MinMaxChargeCurrentA);
            Assert.Null(snapshot.EnergyStoreAsSeenByInverter);
            Assert.False(snapshot.InverterReportsConnectedBattery);
            // "ROSS v2,13,1" gives 2.13.1.
            Assert.Equal(new Version(2, 13, 1), snapshot.RossVersion);
        }

        [Theory]
        [InlineData("ROSS v5,0,0 080824", "5.0.0")]
        [InlineData("ROSS v2, 16", "2.16")]
        public void SnapshotRossVersionLeavesOutTheBuildDate(string softwareVersion, string expected)
        {
            var status = SystemStatus.Deserialize(StatusJson);
            status.OuijaBoard.SoftwareVersion = softwareVersion;

            // A trailing token after the version is dropped, and a space after a comma is
            // accepted.
            Assert.Equal(new Version(expected), Gen2SiteSnapshot.FromStatus(status).RossVersion);
        }

        [Fact]
        public void SnapshotNeverGoesBelowZeroForTheMainCircuit()
        {
            var status = SystemStatus.Deserialize(StatusJson);
            // Backup load (13) now exceeds AC load (12), so main would be −1 kWh.
            status.BackupLoad.DayTotalE = 13;

            // The main circuit is held at zero; FromStatus throws on null while OrNull gives null.
            Assert.Equal((WattHour)0, Gen2SiteSnapshot.FromStatus(status).Circuits.First(c => c.Name == Gen2SiteSnapshot.MAIN_CIRCUIT_NAME).DayTotalEnergyWh);
            Assert.Throws<ArgumentNullException>(() => Gen2SiteSnapshot.FromStatus(null));
            Assert.Null(Gen2SiteSnapshot.OrNull(null));
        }

        // Job 9: energy flow DTOs.
        [Fact]
        public void EnergyFlowDtoDeducesGridAndBatteryStatus()
        {
            // Grid −300 W with batteries present but no battery power reading.
            var flow = new EnergyFlowDto2(100, 0, 500, null, gridNegativeIsImportW: -300, hasBatteries: true,
                batteryNegativeIsChargingW: null, batterySoC0to1: 0.5m, issues: Array.Empty<EnergyFlowIssue>(),
                atUtc: Instant.FromUtc(2026, 1, 1, 0, 0), atLocal: null, batteriesDisabled: false);

            // Negative grid power means import, shown as "Buying".
            Assert.Equal(GridStatusValue.Import, flow.GridStatus);
            Assert.Equal("Buying", EnergyFlowDto2.GetGridStatusString(flow.GridStatus));
            // With no battery power the battery counts as Offline and its power is given as 0.
            Assert.Equal(BatteryStatusValue.Offline, flow.BatteryStatus);
            Assert.Equal((Watt)0, flow.BatteryNegativeIsChargingW);
        }

        [Theory]
        [InlineData(null, GridStatusValue.Unknown)]
        [InlineData(0, GridStatusValue.Idle)]
        [InlineData(-1, GridStatusValue.Import)]
        [InlineData(1, GridStatusValue.Export)]
        public void GridStatusFollowsTheSignOfTheReading(int? negativeIsImportW, GridStatusValue expected)
        {
            // Null gives Unknown; zero, negative and positive give Idle, Import and Export.
            Assert.Equal(expected, EnergyFlow.DeduceGridStatus(negativeIsImportW.HasValue ? (Watt)negativeIsImportW.Value : null));
        }

        [Fact]
        public void DisabledBatteriesWinOverNoBatteries()
        {
            EnergyFlowDto2 Flow(bool hasBatteries, bool disabled) => new EnergyFlowDto2(0, 0, null, null, null, hasBatteries, 0,
                null, Array.Empty<EnergyFlowIssue>(), Instant.MinValue, null, disabled);

            // Disabled batteries give Disabled even when none are present, yet the status text
            // still reads "No Battery".
            Assert.Equal(BatteryStatusValue.Disabled, Flow(false, true).BatteryStatus);
            Assert.Null(Flow(false, false).BatteryStatus);
            Assert.Equal("No Battery", EnergyFlowDto2.GetBatteryStatusString(Flow(false, true)));
            // Batteries present at 0 W are Idle.
            Assert.Equal(BatteryStatusValue.Idle, Flow(true, false).BatteryStatus);
        }

        // Job 10: BLE codecs and the chunk collector.
        [Fact]
        public void ChunkedWriteReassemblesThePayload()
        {
            var payload = Enumerable.Range(0, 250).Select(i => (byte)i).ToArray();
            // 250 bytes split into chunks of at most 104 give three chunks numbered from 0.
            var chunks = ChunkedBleWriteCollector.GetChunkSequence(payload, 104).ToList();

            Assert.Equal(new[] { 0, 1, 2 }, chunks.Select(c => c.Index));
            // Feeding the chunks into a collector gives back the original bytes.
            Assert.Equal(payload, chunks.Collect(new ChunkedBleWriteCollector()));
        }

        [Fact]
        public void ChunkCollectorRejectsOutOfOrderAndTerminatorChunks()
        {
            var chunks = ChunkedBleWriteCollector.GetChunkSequence(new byte[200], 104).ToList();
            var collector = new ChunkedBleWriteCollector();

            // Chunk 0 is accepted, then chunk 2 arrives before chunk 1.
            collector.Accept(chunks[0]);
            // The skip is returned as an OutOfOrderByteChunk, after which the result cannot be had
            // and a chunk with index −1 is refused.
            Assert.IsType<OutOfOrderByteChunk>(collector.Accept(chunks[2]));
            Assert.Throws<FailedReliableReadException>(() => collector.GetResultOrThrow());
            Assert.Throws<InvalidOperationException>(() => collector.Accept(new ByteChunk(-1, Array.Empty<byte>())));
        }

        [Fact]
        public void SolarStatusRoundTripsInWattsAndTenths()
        {
            // Two phases of power, voltage and current, 12 s old.
            var status = new InverterSolarStatusDto(new (Watt, Volt, Ampere)[] { (1500, 230.4m, 6.5m), (20, 100, 0.2m) }, Duration.FromSeconds(12));

            var (age, solar) = BleByteEncoding.DecodeSolarStatus(BleByteEncoding.EncodeSolarStatus(status));

            // The tenths survive the trip: 230.4 V and 0.2 A come back as given.
            Assert.Equal(Duration.FromSeconds(12), age);
            Assert.Equal((Watt)1500, solar[0].Power);
            Assert.Equal((Volt)230.4m, solar[0].Volt);
            Assert.Equal((Ampere)0.2m, solar[1].Amps);
            // With no age the decoded solar list is empty.
            Assert.Empty(BleByteEncoding.DecodeSolarStatus(BleByteEncoding.EncodeSolarStatus(new InverterSolarStatusDto(status.Phases, null))).Solar);
        }

        [Fact]
        public void InverterStatusKeepsNullsThroughTheirSentinels()
        {
            var status = new InverterStatusDto(InverterModeValue.ChargeBattery, 2000, InverterModeValue.Auto, null, null, null, null, null);

            // Null fields are written as sentinel values and come back as null.
            var decoded = BleByteEncoding.DecodeInverterStatus(BleByteEncoding.EncodeInverterStatus(status));

            Assert.Equal(InverterModeValue.ChargeBattery, decoded.DesiredInverterMode);
            Assert.Equal((Watt)2000, decoded.DesiredInverterPower);
            Assert.Null(decoded.ReportedInverterPower);
            Assert.Null(decoded.InverterWorkMode);
            Assert.Null(decoded.ErrorMessage);
        }

        [Fact]
        public void SystemStatusPowersAreClampedToInt16()
        {
            var status = new InstallerAppSystemStatusDto(0.456m, 40000, -40000, 1200, 0, 0,
                Duration.FromSeconds(1), Duration.FromSeconds(2), Duration.FromSeconds(3), Duration.MaxValue);

            // 0.456 comes back rounded to 0.46; 40 000 and −40 000 W are clamped to the Int16
            // range, and Duration.MaxValue is kept.
            var decoded = BleByteEncoding.DecodeInstallerAppSystemStatus(BleByteEncoding.EncodeInstallerAppSystemStatus(status));

            Assert.Equal(0.46m, decoded.BatterySoC0to1);
            Assert.Equal((Watt)short.MaxValue, decoded.Battery);
            Assert.Equal((Watt)short.MinValue, decoded.Grid);
            Assert.Equal(Duration.MaxValue, decoded.BandEAge);
        }

        [Fact]
        public void ErrorCodesAreTrimmedToOneMtu()
        {
            var encoder = new BleGeneralErrorEncoder();
            var errors = Enumerable.Repeat(ErrorCode.NoBatteries, 100).ToArray();

            // 100 error codes in.
            var payload = encoder.Encode(errors);

            // The payload is capped at 184 bytes, which holds 92 codes at two bytes each.
            Assert.Equal(184, payload.Length);
            Assert.Equal(92, encoder.Decode(payload).Count(e => e == ErrorCode.NoBatteries));
        }

        [Fact]
        public void MeterCheckFlagRequestCarriesIdAndWriteFlag()
        {
            Assert.Equal(("meter-1", true), MeterCheckFlagRequestEncoder.Decode(MeterCheckFlagRequestEncoder.Encode("meter-1", true)));
            // A single byte 0x01 decodes with Write false.
            Assert.False(MeterCheckFlagRequestEncoder.Decode(new byte[] { 0x01 }).Write);
        }

        // Job 11: product specifications.
        [Fact]
        public void SpecificationComesFromTheModelsHardwareProfile()
        {
            var spec = SpecificationFactory.Get(new ModelInfo(HardwareConfigurations.HardwareModel.GW10K_ET, 14));

            // Family and export power come from the model's hardware profile; the given ARM
            // version 14 is kept.
            Assert.Equal(HardwareConfigurations.HardwareFamily.Inverter_Goodwe_ET, spec.HardwareFamily);
            Assert.Equal(10000, spec.MaximumExportPowerInWatts);
            Assert.Equal(14, spec.ArmVersion);
            Assert.True(spec.SupportsConnectedPV);

            // A null identity card gives the Unknown model, while TryGet on an unknown name gives
            // false and null.
            var unknown = SpecificationFactory.Get((InverterIdentityCard)null);
            Assert.Equal(HardwareConfigurations.HardwareModel.Unknown, unknown.HardwareModel);
            Assert.False(SpecificationFactory.TryGet("NotAModel", out var none));
            Assert.Null(none);
        }

        // Job 12: unified electrical configuration.
        [Fact]
        public void Ross1SettingsComeFromTheElectricalConfiguration()
        {
            var configuration = new Cloud.Entities.EntityHelpers.ElectricalConfiguration
            {
                MinimumSoC = 20, IsLimitExportPower = true, SiteLimit = 3000, BatteryCapacity = 100, PowerFactor = 0.9,
                BatteryType = Cloud.Entities.EntityHelpers.BattType.Pylon_US2000B,
            };

            // With no status and no reader, settings come from the electrical configuration alone.
            var unified = UnifiedElectricalSettingsHelper.FromBoth(null, null, configuration);

            // 20 % becomes 0.2 and the 3000 W site limit applies since export limiting is on.
            Assert.Equal(0.2m, unified.Conf.MinSoC0to1);
            Assert.Equal((Watt)3000, unified.Conf.FunctionalSiteExportLimit);
            Assert.True(unified.Conf.HasBatteries);
            // 100 for this battery type gives 4800 Wh, 48 Wh per unit.
            Assert.Equal((WattHour)4800, unified.BatteryCapacityWh);
            // With all three sources null it throws.
            Assert.Throws<ArgumentNullException>(() => UnifiedElectricalSettingsHelper.FromBoth(null, null, null));
        }

        [Fact]
        public void Ross2SettingsComeFromTheSettingsReader()
        {
            var status = SystemStatus.Deserialize(StatusJson);
            var reader = SettingsReaderProvider.Get(Device("EH1P5K", new Version(4, 1),
                desired: "{\"v2\":{\"batteryManager\":{\"Protocol\":\"PylonUS\",\"MinSOC\":0.15,\"MinSOCOffgrid\":0.1}}}"));

            // With a status and a reader, the battery manager's desired settings are used and the
            // configuration may be null.
            var unified = UnifiedElectricalSettingsHelper.FromBoth(status, reader, null);

            // Both minimums come from desired batteryManager; the PylonUS protocol gives the
            // manufacturer "Pylon".
            Assert.Equal(0.15m, unified.Conf.MinSoC0to1);
            Assert.Equal(0.1m, unified.Conf.MinSoCOffGrid0to1);
            Assert.True(unified.Conf.HasBatteries);
            Assert.Equal("Pylon", unified.BatteryManufacturer);
            // A status without a reader throws.
            Assert.Throws<ArgumentNullException>(() => UnifiedElectricalSettingsHelper.FromBoth(status, null, null));
        }

        // Job 13: compare, merge and default settings.
        [Fact]
        public void SiteDefaultsReportBackWithoutDifferences()
        {
            var desired = new SiteDesiredSettings(HeartbeatTimeoutS: 30, Calculator: "peak");

            // Unset values are filled with Ross defaults, such as a 120 s reconnect grace period,
            // then turned into reported settings.
            var reported = SiteDesiredSettings.WithRossDefaults(desired).AsReported();

            // The desired settings against their own defaulted copy give no differences.
            Assert.Empty(SettingsComparer.GetDifferences(desired, reported));
            Assert.Equal(120, reported.ReconnectGracePeriodS);
            var drifted = reported with { HeartbeatTimeoutS = 15, Calculator = "flat" };
            // Changed settings are reported by name, HeartbeatTimeoutS then Calculator.
            Assert.Equal(new[] { "HeartbeatTimeoutS", "Calculator" }, SettingsComparer.GetDifferences(desired, drifted).Select(d => d.SettingName));
        }

        [Fact]
        public void UnsetDesiredValuesAreNeverDifferences()
        {
            var reported = new SiteReportedSettings(HeartbeatTimeoutS: 15, Calculator: "flat");

            // Desired values left unset never count as differences.
            Assert.Empty(SettingsComparer.GetDifferences(new SiteDesiredSettings(), reported));
            // A set value with nothing reported gives one difference.
            Assert.Single(SettingsComparer.GetDifferences(new SiteDesiredSettings(ModbusServerEnabled: true), null));
        }

        [Fact]
        public void UnreportedSmartRelaySettingsShowAsDifferences()
        {
            var desired = RossDesiredSettings.FromJson("{\"relaySettings\":{\"autoLoadControlEnabled\":true}}");

            // With default desired settings no Enabled difference appears; enabling auto load
            // control against empty reported settings gives one.
            Assert.Empty(new RossReportedSettings().GetDifferences(RossDesiredSettings.Default).Where(d => d.SettingName == "Enabled"));
            Assert.Single(new RossReportedSettings().GetDifferences(desired).Where(d => d.SettingName == "Enabled"));
        }

        [Fact]
        public void SiteDefaultsCompareDictionariesByContent()
        {
            SiteDesiredSettings Desired(List<string> whitelist) => new SiteDesiredSettings(
                ModbusServerWhitelist: whitelist,
                Peers: new ComparableDictionary<string, PeerDesiredSettings> { ["b"] = new PeerDesiredSettings("b.local"), ["a"] = new PeerDesiredSettings("a.local") },
                CalculatorSettings: new ComparableDictionary<string, object> { ["limit"] = 5L });
            // One list instance is passed to both sides, so the comparison does not depend on how
            // lists compare.
            var whitelist = new List<string>();

            // Two defaulted settings built the same way are equal, their dictionaries compared by
            // content.
            Assert.Equal(SiteDesiredSettings.WithRossDefaults(Desired(whitelist)), SiteDesiredSettings.WithRossDefaults(Desired(whitelist)));
            var other = Desired(whitelist) with { Peers = new ComparableDictionary<string, PeerDesiredSettings> { ["a"] = new PeerDesiredSettings("c.local") } };
            // Changing a peer's content makes them unequal.
            Assert.NotEqual(SiteDesiredSettings.WithRossDefaults(Desired(whitelist)), SiteDesiredSettings.WithRossDefaults(other));
        }

        [Fact]
        public void CustomManagedSettingsOutrankDefaultsAndEquivalentsCollapse()
        {
            var defaults = new[]
            {
                new ManagedInverterSettingDesired("BandETG.Mode", "1", source: InverterSettingSource.InverterDefaults),
                new ManagedInverterSettingDesired("BandETG.Speed", "3", source: InverterSettingSource.InverterDefaults),
            };
            var custom = new[] { new ManagedInverterSettingDesired("bandetg.mode", "2"), new ManagedInverterSettingDesired("BandETG.Speed", "3"), null };

            // Custom settings override defaults by name ignoring case, a custom value equal to the
            // default keeps the default's source, and a null custom entry is skipped.
            var merged = ManagedInverterSettingsHelper.MergeSettings(defaults, custom);

            Assert.Equal(new[] { ("BandETG.Speed", "3", InverterSettingSource.InverterDefaults), ("bandetg.mode", "2", InverterSettingSource.CustomSetting) },
                merged.Select(m => (m.Name, m.Value, m.Source)));
            // Names differing only in case count as duplicates; the first spelling is reported.
            Assert.Equal(new[] { "BandETG.Mode" }, ManagedInverterSettingsHelper.FindDuplicateSettings(defaults.Concat(custom.Take(1))));
        }

        [Fact]
        public void BatteryManagerDefaultsApplyWhenUnset()
        {
            BatteryManagerDesiredSettings none = null;
            var settings = new BatteryManagerDesiredSettings(Manufacturer.Pylon, 2);

            // The extension gives the default 30 even on a null instance.
            Assert.Equal(30, none.GetCommsFailureDisconnectTimeSWithDefault());
            Assert.Equal(500, settings.DelayMs);
            // WithAutoChargeSettings changes and returns the same instance, setting only the
            // threshold it was given.
            Assert.Same(settings, settings.WithAutoChargeSettings(percentBelowThreshold: 5));
            Assert.Equal(5, settings.AutoChargeBelowMinSoCThresholdPercent);
            Assert.Null(settings.DisableAutoChargeBelowMinSoC);
        }

        // Job 14: telemetry rehydration.
        [Fact]
        public void RawBandsAreRehydratedAndBadOnesReportedOnce()
        {
            // 220 bytes, a good BandETG frame stamped at the telemetry timestamp.
            var bytes = Enumerable.Range(0, 220).Select(i => (byte)i).ToArray();
            var good = new TelemetryFrame(nameof(BandETG), new DateTime(2026, 3, 4, 5, 0, 10, DateTimeKind.Utc), Convert.ToBase64String(bytes));
            var telemetry = new RossDeviceTelemetry
            {
                TimestampUtc = new DateTime(2026, 3, 4, 5, 0, 10, DateTimeKind.Utc),
                OuijaBoard = new OuijaBoardTelemetry { RossUpTimeMilliseconds = 90000 },
                Inverter = new InverterTelemetry("SN", "GW10K-ET", "1", "ET", null,
                    new List<TelemetryFrame> { good, new TelemetryFrame("BandNoSuchThing", DateTime.UtcNow, "AAAA"), new TelemetryFrame(nameof(BandETG), DateTime.UtcNow, " ") }),
            };

            // Rebuilt twice to check errors are not added again.
            telemetry.RebuildDataBackedBands();
            telemetry.RebuildDataBackedBands();

            var frame = Assert.Single(telemetry.Inverter.DataBands);
            Assert.IsType<BandETG>(frame.Data);
            // The frame is stamped at the telemetry time and uptime was 90 000 ms, so its creation
            // uptime is 90 s.
            Assert.Equal(Duration.FromSeconds(90), frame.CreationUptime);
            Assert.Equal(bytes, Convert.FromBase64String(frame.AsTelemetry().Data));
            // After two rebuilds exactly two UnknownTelemetryBandType errors remain, and only the
            // good frame becomes a band.
            Assert.Equal(2, telemetry.Errors.Count(e => e.ErrorCode == ErrorCode.UnknownTelemetryBandType));
        }

        [Fact]
        public void InstantsAreReadFromDateTimeTokensWithAnOffset()
        {
            var json = "\"2026-03-04T05:06:07+01:00\"";

            // The +01:00 offset is taken off, so the UTC hour is one less; the nullable converter
            // reads the same value.
            Assert.Equal(Instant.FromUtc(2026, 3, 4, 4, 6, 7), JsonConvert.DeserializeObject<Instant>(json, new InstantConverter()));
            Assert.Equal(Instant.FromUtc(2026, 3, 4, 4, 6, 7), JsonConvert.DeserializeObject<Instant?>(json, new NullableInstantConverter()));
        }

        // Job 7: system status conversion rules.
        [Fact]
        public void RelayStatusFollowsTheOverrideReason()
        {
            var relays = SystemStatusConverterHelper.GetRelayStatusFromTelemetry(new Dictionary<int, RelayTelemetry>
            {
                [1] = new RelayTelemetry(true, RelayReason.DesiredOverride),
                [2] = new RelayTelemetry(false, RelayReason.DesiredOverride),
                [3] = new RelayTelemetry(true, RelayReason.DesiredBase),
                [5] = new RelayTelemetry(true, null),
            });

            // An override follows the relay's state, On or Off; a base reason gives Schedule;
            // relay 5 with no reason is left out, so three relays remain.
            Assert.Equal(new[] { RelayWorkingMode.On, RelayWorkingMode.Off, RelayWorkingMode.Schedule }, relays.Select(r => r.Mode));
            Assert.Equal(new[] { Status.On, Status.Off, Status.On }, relays.Select(r => r.Status));
        }

        [Theory]
        [InlineData(NetworkStatusEnum.InternetAccess, NetworkStatusEnum.InternetAccess, ExternalConnectionType.WIFI, true)]
        [InlineData(NetworkStatusEnum.ConfiguredMode, NetworkStatusEnum.InternetAccess, ExternalConnectionType.ETHERNET, true)]
        [InlineData(NetworkStatusEnum.NoInternet, NetworkStatusEnum.None, ExternalConnectionType.UNKNOWN, false)]
        public void ConnectionPrefersWifiThenEthernet(NetworkStatusEnum wlan, NetworkStatusEnum lan, ExternalConnectionType expected, bool wifiAccessible)
        {
            // Only the WLAN and LAN statuses differ between cases.
            var status = SystemStatusConverterHelper.GetConnectionStatus(new NetworkAdaptorsStatus(wlan, 40, "home", NetworkStatusEnum.None, null, lan, true, false));

            // Internet on WLAN gives WIFI; if LAN has internet while WLAN is only configured,
            // ETHERNET is picked; with neither it is UNKNOWN.
            Assert.Equal(expected, status.LANConnectionType);
            Assert.Equal(wifiAccessible, status.IsWIFIAccessable);
        }

        [Fact]
        public void MissingModesBecomeNoModeWithAnIssue()
        {
            var issues = new List<ConversionIssueType>();

            // A missing work mode gives NoMode and records one issue; ChargePlusPV maps to
            // ForceChargeBattery without an issue.
            Assert.Equal(ESWorkModeValue.NoMode, SystemStatusConverterHelper.GetESWorkMode((InverterETWorkMode?)null, issues));
            Assert.Equal(SystemStatusEnums.InverterModeValue.ForceChargeBattery, SystemStatusConverterHelper.GetInverterMode(InverterESPowerMode.ChargePlusPV, issues));
            Assert.Equal(new[] { ConversionIssueType.MissingOrUnknownWorkMode }, issues);
            // An undefined work mode value throws rather than giving NoMode.
            Assert.Throws<InvalidOperationException>(() => SystemStatusConverterHelper.GetESWorkMode((InverterETWorkMode)99, issues));
        }
    }
}
