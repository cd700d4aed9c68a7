/*
 * Unit tests, written for xUnit, pin the behaviour of the core helpers: unit arithmetic and its
 * JSON form, energy balancing, NMI rules, feature toggles, time zones, device and coordinator
 * rules, energy flow, site status and public energy data built from one system status,
 * serialization settings, chart alignment, legacy electrical configuration, compliance report runs
 * and an assembly resolve hook. Most tests build their input through small private helpers such as
 * Inputs, Device, Status, WithError and Point. The telemetry tests all share the fixed UTC instant
 * At, so any output that carries a time can be compared exactly. Fakes stand in for outside
 * services: JsonHandler answers HTTP calls with a fixed body and FakeLogger records every message
 * it is given. Several tests change process-wide state (environment variables, an AppContext
 * switch and an assembly resolve handler), and none of them restores it afterwards.
 */
using System.Net;
using System.Net.Http;
using System.Reflection;
using Cloud.Entities.EntityHelpers;
using FeatureToggle;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Api.EnergyData;
using Quanotia.Api.Public;
using Quanotia.AzureFunctions;
using Quanotia.AzureServices;
using Quanotia.Contracts.Dashboard;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.Metrics;
using Quanotia.Dashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data.Models;
using Quanotia.Data.Models.DOEComplianceReport;
using Quanotia.Extensions.Logging;
using Quanotia.Public.Api;
using Quanotia.Public.Api.EnergyData;
using Quanotia.Public.Api.OperatingEnvelope;
using Quanotia.Services;
using Quanotia.Toggles;
using Quanotia.Units;
using Quanotia.Utils;
using Xunit;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

namespace Quanotia.Tests
{
    // Part 001 core areas: units, dashboard maths, utils, toggles, NMI, data models.
    public class QuanotiaCoreTests
    {
        // ---- units ----

        [Fact]
        public void UnitsConvertAndFormat()
        {
            // 1500 W held for 90 minutes is 1500 × 1.5 h = 2250 Wh; the string form then switches
            // to the kilo prefix and shows 2.25 kWh.
            WattHour energy = (Watt)1500 * TimeSpan.FromMinutes(90);
            Assert.Equal(2250m, energy.Value);
            Assert.Equal("2.25 kWh", energy.ToString());
            Assert.Equal("230 V", ((Volt)230).ToString());
            // 1234 W in kilowatts is 1.234, rounded to the one decimal place asked for, giving
            // 1.2.
            Assert.Equal(1.2m, ((Watt)1234).AsDecimal(Watt.Kilo, 1));
            // Sum over a Watt sequence stays in Watts: 1000 + 2000 = 3000 W.
            Assert.Equal((Watt)3000, new[] { (Watt)1000, (Watt)2000 }.Sum());
            // A value already inside the bounds of 1 to 10 W comes back unchanged.
            Assert.Equal((Watt)5, UnitEx.Bound((Watt)5, (Watt)1, (Watt)10));
            // The nullable overload passes null through instead of throwing.
            Assert.Null(((Watt?)null).AsDecimal(Watt.Kilo, 2));
        }

        [Fact]
        public void UnitsTravelAsJsonNumbers()
        {
            // The converter makes unit values and power factors appear in JSON as bare numbers
            // rather than objects, in both directions.
            var converter = new QuanotiaUnitsConverter();
            // Written values are cut to three decimals, so 1234.56789 becomes 1234.568, and a null
            // element stays null.
            Assert.Equal("[1234.568,null]", JsonConvert.SerializeObject(new Watt?[] { (Watt)1234.56789m, null }, converter));
            Assert.Equal(new Watt?[] { (Watt)1.5m, null }, JsonConvert.DeserializeObject<Watt?[]>("[1.5,null]", converter));
            // A power factor is written as its signed value between -1 and 1.
            Assert.Equal("-0.95", JsonConvert.SerializeObject(new GoodWePowerFactor(-0.95m), converter));
            Assert.Equal(new GoodWePowerFactor(0.9m), JsonConvert.DeserializeObject<GoodWePowerFactor>("0.9", converter));
            // Assert.Throws matches the exact type, so a non-numeric token must raise
            // System.Exception itself, not a subclass of it.
            Assert.Throws<Exception>(() => JsonConvert.DeserializeObject<Watt>("\"lots\"", converter));
        }

        [Theory]
        [InlineData((short)80, "0.80")]
        [InlineData((short)100, "1.00")]
        [InlineData((short)2, "-0.98")]
        [InlineData((short)-90, "-0.90")]
        public void GoodWePowerFactorRegisterRoundTrips(short register, string cosPhi)
        {
            // Register 80 reads as 0.80, 100 as 1.00 and -90 as -0.90, while register 2, although
            // positive, reads as -0.98.
            var pf = GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(register);
            Assert.Equal(decimal.Parse(cosPhi, System.Globalization.CultureInfo.InvariantCulture), pf.ValueMinus1To1);
            // Only positive registers are checked on the way back, so -0.98 must convert back to
            // 2, while -90 is not required to round trip.
            if (register > 0) Assert.Equal(register, pf.ToGoodWeRPControlParaRegisterValue());
        }

        [Fact]
        public void GoodWePowerFactorRejectsValuesWithNoMapping()
        {
            // Register 50 has no power factor, so the reader returns null rather than throwing;
            // going the other way, 0.5 has no register and throws ArgumentException.
            Assert.Null(GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(50));
            Assert.Throws<ArgumentException>(() => new GoodWePowerFactor(0.5m).ToGoodWeRPControlParaRegisterValue());
            // The flag picks the scale: with true, 950 is read as thousandths (950 / 1000 = 0.95);
            // with false, 95 is read as hundredths (95 / 100 = 0.95).
            Assert.Equal(0.95m, GoodWePowerFactor.FromGoodWe0x60XXRegisterValue(true, 950).ValueMinus1To1);
            Assert.Equal(0.95m, GoodWePowerFactor.FromGoodWe0x60XXRegisterValue(false, 95).ValueMinus1To1);
            // On the hundredths scale 1000 would be 10, and the reader returns null for it.
            Assert.Null(GoodWePowerFactor.FromGoodWe0x60XXRegisterValue(false, 1000));
            // A negative factor prints as its magnitude followed by "lagging".
            Assert.Equal("0.95 lagging", new GoodWePowerFactor(-0.95m).ToString());
        }

        // ---- energy balancer ----

        private static EnergyBalancingInputs Inputs(BalancingMethods method, decimal usage, decimal sold, decimal bought,
            decimal generation, decimal charged, decimal discharged, decimal maxPv, bool contributors = true) =>
            new EnergyBalancingInputs(usage, sold, bought, generation, charged, discharged, maxPv, method, 100m, contributors);

        [Fact]
        public void BalancerFixedGridTakesShortfallOffUsage()
        {
            // Inputs passes, in order, usage 10000, sold 2000, bought 3000, generation 8000,
            // charged 1000, discharged 2000 and a PV ceiling of 6000 Wh, and it fixes the ninth
            // argument at 100 for every balancer test.
            var energies = EnergyBalancer.GetEnergies(Inputs(BalancingMethods.FixedGrid, 10000, 2000, 3000, 8000, 1000, 2000, 6000));

            // Solar is capped at the PV ceiling: min(8000, 6000) - 2000 sold - 1000 charged.
            Assert.Equal((WattHour)3000, energies.SolarContributionToLoadsWh);
            // The grid contribution is the 3000 Wh bought, and the battery contribution is the
            // 2000 Wh discharged.
            Assert.Equal((WattHour)3000, energies.GridContributionToLoadsWh);
            Assert.Equal((WattHour)2000, energies.BatteryContributionToLoadsWh);
            // FixedGrid keeps the contributions and lowers usage to their sum, 3000 + 3000 + 2000
            // = 8000, which takes the 2000 Wh shortfall off the reported 10000.
            Assert.Equal((WattHour)8000, energies.UsageWh);
        }

        [Fact]
        public void BalancerMethodsSplitAShortfallDifferently()
        {
            // FixedConsumption keeps the reported 10000 Wh of usage instead, so the grid fills the
            // gap: 10000 - 3000 solar - 2000 battery = 5000 Wh.
            var fixedConsumption = EnergyBalancer.GetEnergies(Inputs(BalancingMethods.FixedConsumption, 10000, 2000, 3000, 8000, 1000, 2000, 6000));
            Assert.Equal((WattHour)10000, fixedConsumption.UsageWh);
            Assert.Equal((WattHour)5000, fixedConsumption.GridContributionToLoadsWh);

            // On the same inputs the naive method gives 5000 Wh of solar, more than the 3000 Wh
            // the capped FixedGrid case yields.
            var naive = EnergyBalancer.GetEnergies(Inputs(BalancingMethods.NaiveMethod, 10000, 2000, 3000, 8000, 1000, 2000, 6000));
            Assert.Equal((WattHour)5000, naive.SolarContributionToLoadsWh);

            // With the contributors flag off, the contribution fields are left null rather than
            // computed.
            var none = EnergyBalancer.GetEnergies(Inputs(BalancingMethods.FixedGrid, 10000, 2000, 3000, 8000, 1000, 2000, 6000, contributors: false));
            Assert.Null(none.SolarContributionToLoadsWh);
            Assert.Null(none.GridContributionToLoadsWh);
        }

        [Fact]
        public void BalancerCutsAnExcessFromBatteryThenSolar()
        {
            // Contributions 4000 + 2000 + 1000 exceed usage 5000 by 2000: a tenth of the battery
            // goes first, then solar covers the rest.
            var energies = EnergyBalancer.GetEnergies(Inputs(BalancingMethods.FixedConsumption, 5000, 0, 2000, 4000, 0, 1000, 10000));

            // A tenth of the 1000 Wh discharged, 100 Wh, is cut from the battery, which leaves
            // 1900 of the 2000 Wh excess to come off solar: 4000 - 1900 = 2100.
            Assert.Equal((WattHour)900, energies.BatteryContributionToLoadsWh);
            Assert.Equal((WattHour)2100, energies.SolarContributionToLoadsWh);
            // The grid keeps its 2000 Wh, so 900 + 2100 + 2000 adds back up to the usage of 5000.
            Assert.Equal((WattHour)2000, energies.GridContributionToLoadsWh);
        }

        // ---- NMI ----

        private const string NmiSettings =
            "{'NMIValidationStates': [{'State':'SA','MandatoryDate':'26/09/2020','DaysRequiredToInputNMIMandatory':30,'Validation':true}," +
            "{'State':'QLD','MandatoryDate':'','Validation':false}], 'NMIValidationTurnedOff': false}";

        [Fact]
        public void NmiIsValidatedByStateRules()
        {
            // NmiSettings gives SA a mandatory date of 26/09/2020 with 30 days to supply an NMI
            // and validation on, and gives QLD validation off; it leaves checking switched on
            // globally.
            var service = new NMIService(new FakeLogger(), NmiSettings);

            // The two NMIs differ only in their last character, and that character alone decides
            // whether the check passes.
            Assert.True(service.IsValid("QAAAVZZZZZ3"));
            Assert.False(service.IsValid("QAAAVZZZZZ4"));

            // The date passed is after SA's mandatory date, so the NMI is required, and the
            // deadline is that date plus the 30 days from the settings: 1 January 2021 + 30 days =
            // 31 January 2021.
            var sa = service.ValidationForState("QAAAVZZZZZ4", AustralianState.SA, new DateTime(2021, 1, 1));
            Assert.False(sa.IsValid);
            Assert.True(sa.IsMandatory);
            Assert.Equal(new DateTime(2021, 1, 31), sa.LastDateNMIMandatoryRequired);
        }

        [Fact]
        public void NmiRulesLetThroughWhatTheyDoNotCover()
        {
            var service = new NMIService(new FakeLogger(), NmiSettings);

            // Installed before the mandatory date: checked but not mandatory.
            var early = service.ValidationForState("QAAAVZZZZZ3", AustralianState.SA, new DateTime(2020, 1, 1));
            Assert.True(early.IsValid);
            Assert.False(early.IsMandatory);
            // A state whose rule turns validation off, and a state with no rule, accept anything.
            Assert.True(service.ValidationForState("x", AustralianState.QLD).IsValid);
            // VIC appears nowhere in NmiSettings.
            Assert.True(service.ValidationForState("x", AustralianState.VIC).IsValid);

            // A setting that does not parse leaves checking off and is logged.
            var logger = new FakeLogger();
            // The logged message is matched by its prefix only, so any text that follows it does
            // not affect the test.
            Assert.True(new NMIService(logger, "{not json").IsValid("x"));
            Assert.Contains(logger.Messages, m => m.StartsWith("NMI setting is incorrect format"));
        }

        // ---- feature toggles ----

        [Fact]
        public void FeatureToggleReadsItsAppSetting()
        {
            // Each setting is read from an environment variable named "FeatureToggle." followed by
            // the toggle's class name, and these variables stay set for the rest of the process.
            Environment.SetEnvironmentVariable("FeatureToggle.SiteChartFeature", "true");
            Environment.SetEnvironmentVariable("FeatureToggle.InverterListFeature", "true");

            Assert.True(new SiteChartFeature().FeatureEnabled);
            // The delegate passed to InverterListFeature is a further condition: returning false
            // keeps the feature off even though its setting is "true".
            Assert.False(new InverterListFeature(() => false).FeatureEnabled);
        }

        [Fact]
        public void FeatureToggleWithoutAppSettingIsAnErrorAndTheFeatureIsOff()
        {
            // Clearing the variable leaves this toggle with no setting at all.
            Environment.SetEnvironmentVariable("FeatureToggle.UserNavigationMenuFeature", null);

            // AppSettingsProviderCopy reports the missing setting by throwing
            // ToggleConfigurationError, yet reading FeatureEnabled on the toggle gives false and
            // does not throw.
            Assert.Throws<ToggleConfigurationError>(() => new AppSettingsProviderCopy().EvaluateBooleanToggleValue(new UserNavigationMenuFeature()));
            Assert.False(new UserNavigationMenuFeature().FeatureEnabled);
        }

        [Fact]
        public void DeleteInverterNeedsTheSettingAndASupportUser()
        {
            // The value "True", with a capital letter, is accepted as on.
            Environment.SetEnvironmentVariable("FeatureToggle.DeleteInverterFeature", "True");

            Assert.True(new DeleteInverterFeature(isSupportUser: true).FeatureEnabled);
            // Without isSupportUser the toggle stays off, even though its setting is on.
            Assert.False(new DeleteInverterFeature().FeatureEnabled);
        }

        // ---- time zones ----

        private class JsonHandler : HttpMessageHandler
        {
            /// <summary>
            /// The body returned for every request, whatever its URI or method.
            /// </summary>
            private readonly string json;
            /// <summary>
            /// Holds the URI of the most recent request, so a test can check how the client built
            /// its query.
            /// </summary>
            public Uri Requested;
            public JsonHandler(string json) => this.json = json;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Requested = request.RequestUri;
                // Every answer is 200 OK, so only the JSON body decides what the client under test
                // sees.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json) });
            }
        }

        [Fact]
        public async Task TimeZoneApiGivesTheWindowsZoneForCoordinates()
        {
            // The body gives an IANA zone id, and the API client is expected to hand back the
            // Windows id for it.
            var handler = new JsonHandler("{\"timeZoneId\":\"Australia/Perth\",\"status\":\"OK\"}");

            var zone = await new GoogleMapsTimeZoneApi("key", handler).GetTimeZoneAsync("-31.95", "115.86");

            Assert.Equal("W. Australia Standard Time", zone);
            // Latitude, then longitude, are joined into the location query parameter.
            Assert.Contains("location=-31.95,115.86", handler.Requested.ToString());
            // A status other than OK, here ZERO_RESULTS, yields an empty string rather than null
            // or an exception.
            Assert.Equal("", await new GoogleMapsTimeZoneApi("key", new JsonHandler("{\"status\":\"ZERO_RESULTS\"}")).GetTimeZoneAsync("0", "0"));
        }

        [Theory]
        [InlineData("Australia/Sydney", "Australia/Sydney")]
        [InlineData("AUS Eastern Standard Time", "Australia/Sydney")]
        [InlineData("Nowhere Standard Time", null)]
        [InlineData("", null)]
        public void TimeZoneIdsResolveToIana(string given, string iana)
        {
            // An IANA id passes through unchanged, a Windows id is mapped to its IANA form, and an
            // unknown or empty id gives null rather than throwing.
            Assert.Equal(iana, TZHelper.GetIanaTimeZoneId(given));
            // GetTimeZone agrees with GetIanaTimeZoneId and returns null wherever no id resolves.
            Assert.Equal(iana, TZHelper.GetTimeZone(given)?.Id);
        }

        // ---- device rules ----

        [Theory]
        [InlineData("RBAAAAAA01200001", BosGenerationEnum.One_One)]
        [InlineData("RBAAAAAA02100006", BosGenerationEnum.One_One)]
        [InlineData("RBAAAAAA02100007", BosGenerationEnum.Two_Zero)]
        [InlineData("RBGEN30099990001", BosGenerationEnum.Two_One)]
        [InlineData("RBAAAAAA03150001", BosGenerationEnum.ST)]
        [InlineData("RBAAAAAA09500001", BosGenerationEnum.SB)]
        [InlineData("RBAAAAAA06000001", BosGenerationEnum.SI)]
        [InlineData("RBAAAAAA11000001", BosGenerationEnum.GEN3)]
        public void SerialNumberGivesGeneration(string serial, BosGenerationEnum generation)
        {
            // The rows pin generation boundaries; for example, the serials ending 02100006 and
            // 02100007 differ only in that last digit and fall into One_One and Two_Zero
            // respectively.
            Assert.Equal(generation, QuanotiaSerialNumberParser.Parse(serial));
        }

        [Fact]
        public void SerialNumberRejectsShortOrBadRevision()
        {
            // A five-character serial makes Parse throw InvalidOperationException, while TryParse
            // reports failure by returning false instead.
            Assert.Throws<InvalidOperationException>(() => QuanotiaSerialNumberParser.Parse("RB123"));
            Assert.False(QuanotiaSerialNumberParser.TryParse("RBAAAAAA0120XXXX", out var generation));
            // A failed TryParse still sets the out value, to Unknown.
            Assert.Equal(BosGenerationEnum.Unknown, generation);
            // The text form puts an underscore between the two digits of the generation.
            Assert.Equal("2_0", QuanotiaSerialNumberParser.ToString(BosGenerationEnum.Two_Zero));
        }

        [Theory]
        [InlineData("2.17", true)]
        [InlineData("ROSS v2, 16", false)]
        [InlineData("3.0", true)]
        [InlineData("4.1", false)]
        [InlineData("4.2", true)]
        [InlineData("5.0", false)]
        [InlineData(null, false)]
        public void FirmwareVersionDecidesSiteCoordination(string version, bool supported)
        {
            // Support is not a simple minimum version: 2.17, 3.0 and 4.2 pass while 4.1 and 5.0
            // fail, and text not in number form or null gives false rather than throwing.
            Assert.Equal(supported, new RossVersion(version).SupportsSiteCoordinator);
        }

        /// <summary>
        /// ManufactureSerialNumber is also set to the year, so both age fields order the devices
        /// the same way.
        /// </summary>
        private static DecideCoordinatorDto Device(string serial, string version, int year, string role = "Worker", bool connected = true, bool gridTie = false) =>
            new DecideCoordinatorDto
            {
                RossSerialNumber = serial, IsConnected = connected, RossVersion = new Version(version),
                ManufactureDate = new DateTime(year, 1, 1), ManufactureSerialNumber = year, SiteRole = role, IsGridTie = gridTie,
            };

        [Fact]
        public void CoordinatorIsTheOldestCapableDevice()
        {
            // old-gridtie is grid-tie and old-offline is disconnected, so neither is picked, even
            // though both are older than capable.
            var site = new List<DecideCoordinatorDto>
            {
                Device("old-gridtie", "2.18", 2018, gridTie: true),
                Device("old-offline", "2.18", 2017, connected: false),
                Device("capable", "2.18", 2021),
                Device("newer", "2.18", 2022),
            };
            // Of the devices that remain, the 2021 one wins over the 2022 one.
            Assert.Equal("capable", SiteCoordinatorHelper.DecideCoordinator(site));

            // A coordinator already chosen is kept, however young.
            site.Add(Device("chosen", "2.18", 2023, role: PhaseRole.Coordinator.ToString()));
            Assert.Equal("chosen", SiteCoordinatorHelper.DecideCoordinator(site));

            site.Add(Device("second", "2.18", 2024, role: PhaseRole.Coordinator.ToString()));
            // Two devices already holding the Coordinator role leave no single answer, and
            // DecideCoordinator throws System.Exception itself.
            Assert.Throws<Exception>(() => SiteCoordinatorHelper.DecideCoordinator(site));
        }

        [Fact]
        public void CoordinatorFallsBackToDevicesWithOldFirmware()
        {
            // Both devices run 2.10, and the older one, made in 2019, is chosen even though it is
            // listed second.
            var site = new List<DecideCoordinatorDto> { Device("b", "2.10", 2020), Device("a", "2.10", 2019) };
            Assert.Equal("a", SiteCoordinatorHelper.DecideCoordinator(site));
            // When the only device is grid-tie, no coordinator is chosen and the result is an
            // empty string.
            Assert.Equal("", SiteCoordinatorHelper.DecideCoordinator(new List<DecideCoordinatorDto> { Device("g", "2.18", 2019, gridTie: true) }));
        }

        [Theory]
        [InlineData("RB1234567890ABCD", false, "REDB123456ABCD.local")]
        [InlineData("RB12345", false, "")]
        [InlineData("XY1234567890ABCD", false, "")]
        [InlineData("G3SERIAL", true, "G3SERIAL.local")]
        public void HostNameComesFromTheSerial(string serial, bool isGen3, string host)
        {
            // For other serials the "RB" prefix becomes "REDB", "123456" and "ABCD" are kept and
            // "7890" is dropped, while a short serial or a different prefix gives ""; a Gen3
            // serial is used whole with ".local" appended.
            Assert.Equal(host, SiteCoordinatorHelper.CreateHostName(serial, isGen3));
        }

        [Theory]
        [InlineData(true, true, "1 Main St", "Warranty")]
        [InlineData(false, true, "1 Main St", "Permanently Offline")]
        [InlineData(false, false, " , ", "Unregistered")]
        [InlineData(false, false, "1 Main St", "Pending Install")]
        public void InverterStatusFollowsPriority(bool warranty, bool offComms, string address, string status)
        {
            // The last three arguments are fixed at false, true, true here, and the first match
            // wins: warranty, then permanently offline comms, then a blank address (" , " counts
            // as blank), and otherwise Pending Install.
            Assert.Equal(status, InverterStatusHelper.MakeInverterStatus(warranty, offComms, address, false, true, true));
        }

        [Fact]
        public void InverterStatusOfARunningDevice()
        {
            // With the fourth argument true the later checks apply: true, false for the fifth and
            // sixth arguments gives Offline, true, true gives Requires Attention, and false, true
            // gives Healthy.
            Assert.Equal("Offline", InverterStatusHelper.MakeInverterStatus(false, false, "1 Main St", true, true, false));
            Assert.Equal("Requires Attention", InverterStatusHelper.MakeInverterStatus(false, false, "1 Main St", true, true, true));
            Assert.Equal("Healthy", InverterStatusHelper.MakeInverterStatus(false, false, "1 Main St", true, false, true));
        }

        [Theory]
        [InlineData("N.S.W.", AustralianState.NSW, true)]
        [InlineData("western australia", AustralianState.WA, true)]
        [InlineData("Atlantis", AustralianState.Unknown, false)]
        public void StateNamesParse(string input, AustralianState state, bool parsed)
        {
            // Dotted abbreviations and lower-case full names both parse; an unknown name returns
            // false, and in that case the out value is not checked.
            Assert.Equal(parsed, StateValidator.TryParse(input, out var result));
            if (parsed) Assert.Equal(state, result);
        }

        [Fact]
        public void PublicSiteIdCountsTicksFromTheStartDate()
        {
            // The id is one leading character followed by a hexadecimal tick count, and adding
            // those ticks to 2 October 2020 must land within the last minute of the UTC clock.
            var ticks = Convert.ToInt64(SiteHelper.GetUniquePublicSiteId().Substring(1), 16);
            Assert.InRange(new DateTime(2020, 10, 2).AddTicks(ticks), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
        }

        // ---- system status telemetry: energy flow, site status, public energy data ----

        private static readonly DateTime At = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The defaults balance: 1200 W of PV, 300 W discharged from the battery and 1500 W
        /// imported (a negative grid value) make up the 3000 W AC load; the grid status follows the
        /// sign, with negative meaning import.
        /// </summary>
        private static SystemStatus Status(double pvW = 1200, double gridW = -1500, double batteryW = 300) => new SystemStatus
        {
            Date = At,
            SchemaVersion = new Version(2, 0),
            Grid = new GridStatus { P = gridW, F = 50.01, Status = gridW < 0 ? GridStatusValue.Import : GridStatusValue.Export },
            ACLoad = new ACLoadStatus { P = 3000 },
            PV = new PVStatus { PVs = { new PV { P = pvW } } },
            Battery = new BatteryStatus { P = batteryW, SoC = 87.456, Status = BatteryStatusValue.Discharging },
            Inverter = new InverterStatus { InverterSN = "SN1", InverterMode = SystemStatusEnums.InverterModeValue.Auto, InverterModePower = 0, Temperature = 41.5 },
            OuijaBoard = new OuijaBoard { SoftwareVersion = "2.18", CTComms = true },
        };

        [Fact]
        public void EnergyFlowIsBuiltFromASystemStatus()
        {
            // The flow copies the powers through, scales the SoC of 87.456 to 0.87456 (0.87 once
            // rounded), raises no issues because the inputs balance, and takes its time from the
            // status Date.
            var flow = EnergyFlowFactory.BuildForViewModels(DataForDashboard.Make(Status()), true, true).Flow;

            Assert.Equal((Watt)3000, flow.ACLoadW);
            Assert.Equal((Watt)1200, flow.PVW);
            Assert.Equal((Watt)(-1500), flow.GridNegativeIsImportW);
            Assert.Equal((Watt)300, flow.BatteryNegativeIsChargingW);
            Assert.Equal(0.87m, Math.Round(flow.BatterySoC0to1.Value, 2));
            Assert.Empty(flow.Issues);
            Assert.Equal(Instant.FromDateTimeUtc(At), flow.AtUtc);
            // A dashboard made from no status yields no view model at all, rather than an empty
            // one.
            Assert.Null(EnergyFlowFactory.BuildForViewModels(DataForDashboard.Make(null), true, true));
        }

        [Fact]
        public void EnergyFlowFromAQueryStringBalancesTheGrid()
        {
            // Sources 1500 + battery 0 - load 1000 make 500 W of export, but 700 W is reported.
            var (_, flow) = EnergyFlowFactory.Build("ML=1000&PV=1500&G=700&B=0&SOC=50&CT=1");

            // SOC is given as a percentage, so 50 becomes 0.5.
            Assert.Equal(0.5m, flow.BatterySoC0to1);
            // After balancing, the grid equals PV plus battery less both loads, and the issue list
            // shows that PV was the value adjusted to get there.
            Assert.Equal(flow.PVW + (flow.BatteryNegativeIsChargingW ?? Watt.Zero) - flow.ACLoadW - flow.BackupLoadW, flow.GridNegativeIsImportW);
            Assert.Contains(EnergyFlowIssue.BalancingAdjustmentToPV, flow.Issues);
            // An empty query string is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => EnergyFlowFactory.Build(""));
        }

        [Fact]
        public void EnergyFlowBalancesLoadsAfterMakingThemPositive()
        {
            // A main load reported as -300 W is shown as 300 W; with 500 W of backup load the
            // loads still add up to the 800 W of PV.
            var (_, flow) = EnergyFlowFactory.Build("ML=-300&BL=500&PV=800&G=0&CT=1");

            Assert.Equal(((Watt)300, (Watt)500), (flow.ACLoadW, flow.BackupLoadW));
            // The negative main-load reading also raises its own issue.
            Assert.Contains(EnergyFlowIssue.NegativeMainLoad, flow.Issues);
        }

        [Theory]
        [InlineData(BatteryStatusValue.Charging, 300, -300, EnergyFlowIssue.BatteryDataWrongDirection)]
        [InlineData(BatteryStatusValue.Discharging, -300, 300, EnergyFlowIssue.BatteryDataWrongDirection)]
        [InlineData(BatteryStatusValue.Idle, 300, 300, EnergyFlowIssue.BatteryPowerButStatusIdle)]
        [InlineData(BatteryStatusValue.Disconnected, 300, null, EnergyFlowIssue.ConfiguredWithBatteriesTrueButNoBatteryData)]
        public void EnergyFlowSculptsBatteryPowerByStatus(BatteryStatusValue status, int reportedW, int? shownW, EnergyFlowIssue issue)
        {
            // Load and PV cancel out, so the grid reading that balances is the shown battery power.
            var gridW = shownW ?? 0;
            // The grid status follows the sign, as in Status, with zero added as Idle: negative is
            // import and positive is export.
            var gridStatus = gridW < 0 ? GridStatusValue.Import : gridW > 0 ? GridStatusValue.Export : GridStatusValue.Idle;
            var input = new EnergyFlowInput(1000, 0, true, 1000, null, gridStatus, gridW, true, reportedW, status, 50, true);

            var (_, flow) = EnergyFlowFactory.Build(input);

            // A battery reading whose sign disagrees with its Charging or Discharging status is
            // flipped, an Idle status keeps the reading, and a Disconnected battery shows no
            // power; each case raises its own issue.
            Assert.Equal(shownW, flow.BatteryNegativeIsChargingW?.Value);
            Assert.Contains(issue, flow.Issues);
            // Because the grid already matches the battery power that is shown, no balancing
            // shortfall is reported.
            Assert.DoesNotContain(EnergyFlowIssue.BalancingAdjustmentInsufficient, flow.Issues);
        }

        [Fact]
        public void EnergyFlowOffGridPutsTheGapOnTheBattery()
        {
            // Off grid and with no grid reading, the battery is the only value left to balance.
            var input = new EnergyFlowInput(3000, 0, true, 2000, null, GridStatusValue.Disconnected, null, true, 200, BatteryStatusValue.Discharging, 50, false);

            var (_, flow) = EnergyFlowFactory.Build(input);

            Assert.Null(flow.GridNegativeIsImportW);
            // The battery is set to cover the gap between the 3000 W and 2000 W values, 1000 W, in
            // place of the 200 W reported, and the change is also flagged as BigAdjustment.
            Assert.Equal((Watt)1000, flow.BatteryNegativeIsChargingW);
            Assert.Contains(EnergyFlowIssue.BalancingAdjustmentToBatteryPower, flow.Issues);
            Assert.Contains(EnergyFlowIssue.BigAdjustment, flow.Issues);
        }

        /// <summary>
        /// The two mappings differ only in their third value: 4 for code 1 and 2 for code 2.
        /// </summary>
        private static readonly List<ErrorMappingModel> Mappings = new List<ErrorMappingModel> { new ErrorMappingModel(1, 4, 4, 1), new ErrorMappingModel(2, 4, 2, 1) };

        /// <summary>
        /// Adds one error, first and last seen at At, to a fresh default status, so its age is
        /// measured from At.
        /// </summary>
        private static Telemetries WithError(uint code)
        {
            var status = Status();
            status.SystemStatusErrors.Add(new Error { ErrorCode = code, Description = "fault", FirstUtc = At, LatestUtc = At });
            return new Telemetries(status);
        }

        [Fact]
        public void SiteStatusShowsInstallerFaults()
        {
            // Five minutes after the error, well inside the 15-minute window.
            var now = Instant.FromDateTimeUtc(At.AddMinutes(5));

            // Code 1 raises Fault, while code 2, whose mapping has the lower third value, leaves
            // the site OK.
            Assert.Equal(SiteStatus.Fault, SiteStatusHelper.GetSiteStatusForInstaller(WithError(1), Mappings, now, Duration.FromMinutes(15)));
            Assert.Equal(SiteStatus.OK, SiteStatusHelper.GetSiteStatusForInstaller(WithError(2), Mappings, now, Duration.FromMinutes(15)));
            Assert.Equal(SiteStatus.OK, SiteStatusHelper.GetSiteStatusForInstaller(new Telemetries(Status()), Mappings, now, Duration.FromMinutes(15)));
        }

        [Fact]
        public void SiteStatusIsOfflineWithoutRecentTelemetry()
        {
            // Without telemetry the site is Offline whatever the mappings are, and a null time and
            // window are accepted in that case.
            Assert.Equal(SiteStatus.Offline, SiteStatusHelper.GetSiteStatusForInstaller(null, Mappings, null, null));
            // Telemetry built from a null string counts as no telemetry.
            Assert.Equal(SiteStatus.Offline, SiteStatusHelper.GetSiteStatusForInstaller(new Telemetries((string)null), Mappings, null, null));
            // At 16 minutes the data is older than the 15-minute window, and Offline overrides the
            // fault; at exactly 15 minutes it still counts, so the boundary is inclusive.
            Assert.Equal(SiteStatus.Offline, SiteStatusHelper.GetSiteStatusForInstaller(WithError(1), Mappings, Instant.FromDateTimeUtc(At.AddMinutes(16)), Duration.FromMinutes(15)));
            Assert.Equal(SiteStatus.Fault, SiteStatusHelper.GetSiteStatusForInstaller(WithError(1), Mappings, Instant.FromDateTimeUtc(At.AddMinutes(15)), Duration.FromMinutes(15)));
        }

        [Fact]
        public void ErrorsOfOlderFirmwareShareOneCode()
        {
            var status = Status();
            status.OuijaBoard.SoftwareVersion = "1.5";
            status.Battery.Errors = new List<Error> { new Error { ErrorCode = 12, Description = "Over voltage", LatestUtc = At } };
            // Errors from firmware 1.5 are looked up under the single Ross1Error code, so this one
            // mapping covers the battery's code 12.
            var ross1 = new List<ErrorMappingModel> { new ErrorMappingModel((int)ErrorCode.Ross1Error, 5, 5, 5) };

            // The selector picks LevelRb from a mapping, and the time given is one day after the
            // error.
            var errors = ErrorFactory.GetErrors(ErrorModel.Serverity.Error, Instant.FromDateTimeUtc(At.AddDays(1)), status, m => m?.LevelRb, ross1);

            // The original code is kept as a bracketed prefix to the description.
            Assert.Equal("(12) Over voltage", Assert.Single(errors).Description);
            // With firmware 2.18 and the default mappings, the same call on a code 1 error returns
            // nothing at Error severity.
            Assert.Empty(ErrorFactory.GetErrors(ErrorModel.Serverity.Error, Instant.FromDateTimeUtc(At.AddDays(1)), WithError(1).SystemStatus, m => m?.LevelRb, Mappings));
        }

        [Fact]
        public void PublicEnergyDataIsInKilowattsWithGridSplit()
        {
            var inputs = new DynamicDataInputsDto("S1", new Telemetries(Status(pvW: 1234.5678)), SiteStatus.OK);

            var data = InverterSiteFactory.Make2_0("S1", null, inputs, null, null, "Model X");

            var site = Assert.Single(data.DynamicData);
            var phase = Assert.Single(site.Phases);
            // Power is given in kilowatts and split by direction: the 1500 W import becomes 1.5 kW
            // imported and 0 exported, never a negative value.
            Assert.Equal(0m, phase.ActiveExportedPowerInstantaneouskW);
            Assert.Equal(1.5m, phase.ActiveImportedPowerInstantaneouskW);
            // 1234.5678 W is 1.2345678 kW, rounded to three decimals as 1.235; the SoC of 87.456
            // shows as 0.87 and the 300 W battery as 0.3 kW.
            Assert.Equal(1.235m, site.PvPowerInstantaneouskW);
            Assert.Equal(0.87m, site.BatterySoCInstantaneous0to1);
            Assert.Equal(0.3m, site.BatteryPowerNegativeIsChargingkW);
            Assert.Equal(Quanotia.Public.Api.Schedule.InverterModeValuePublic.Auto, Assert.Single(site.Inverters).PowerMode.InverterMode);

            // Nodes[0] is the inverter, keyed by its serial, and Nodes[1] is the house.
            var inverter = data.Nodes[0];
            Assert.Equal("SN1", inverter.Id);
            // Status sets a grid frequency but no voltage, and the metadata marks the first as
            // measured and the second as not.
            Assert.True(inverter.StaticData.DynamicDataMetadata["FrequencyInstantaneousHzMetadata"].Measured);
            Assert.False(inverter.StaticData.DynamicDataMetadata["VoltageInstantaneousVMetadata"].Measured);
            Assert.Equal(1.235m, ((InverterNodeDynamicData)inverter.DynamicData[0]).PvPowerInstantaneouskW);
            // The house node reports the 3000 W AC load as 3 kW imported.
            Assert.Equal(3m, ((HouseDynamicData)data.Nodes[1].DynamicData[0]).ActiveImportedPowerInstantaneouskW);
        }

        [Fact]
        public void PublicEnergyDataOfAnExportingSiteWithoutStatus()
        {
            var exporting = InverterSiteFactory.MakeDynamic2_0(new DynamicDataInputsDto("S1", new Telemetries(Status(gridW: 800.4)), SiteStatus.OK));
            // A positive grid of 800.4 W is export: 0.8004 kW shows as 0.8 kW exported, with 0
            // imported.
            Assert.Equal(0.8m, exporting.Phases[0].ActiveExportedPowerInstantaneouskW);
            Assert.Equal(0m, exporting.Phases[0].ActiveImportedPowerInstantaneouskW);

            var empty = InverterSiteFactory.MakeDynamic2_0(new DynamicDataInputsDto("S1", null, SiteStatus.Offline));
            // With no telemetry the timestamp falls back to the Unix epoch and the data-driven
            // parts are null, while the status passed in is kept.
            Assert.Equal(new DateTime(1970, 1, 1), empty.TimestampUtc);
            Assert.Null(empty.Phases);
            Assert.Null(empty.Inverters);
            Assert.Equal(SiteStatus.Offline, empty.Status);
        }

        [Fact]
        public void PublicEnergyDataSkipsMissingPhasesAndBatteryStatus()
        {
            var status = Status();
            // The null entry in the phase list is skipped rather than reported.
            status.Grid.Phases = new List<GridPhase> { null, new GridPhase { P = 2000m } };
            var site = InverterSiteFactory.MakeDynamic2_0(new DynamicDataInputsDto("S1", new Telemetries(status), SiteStatus.OK));
            var phase = Assert.Single(site.Phases);
            // The remaining phase keeps its place as second in the list and is named B, and its
            // 2000 W shows as 2 kW exported.
            Assert.Equal((PhaseId.B, 2m), (phase.Id, phase.ActiveExportedPowerInstantaneouskW));

            var node = InverterNodeFactory.Make2_0(new DynamicDataInputsDto("S1", null, SiteStatus.Offline), 2, "Model X", null, null);
            // With no telemetry, one "Unknown" model is listed for each of the 2 given as the
            // second argument.
            Assert.Equal(new[] { "Unknown", "Unknown" }, ((InverterNodeStaticData)node.StaticData).BatteryModels);
        }

        [Fact]
        public void PublicEnergyData221CarriesBatteryModulesAndStrings()
        {
            var status = Status();
            status.Battery.I = -6.5;
            status.Battery.V = 51.2;
            status.Battery.Batteries = new List<Battery> { new Battery { P = 1234.5678, SoC = 50 }, null };
            status.Battery.TotalChargingEnergykWh = 12.3456;

            var site = InverterSiteFactory.MakeDynamic2_21(new DynamicDataInputsDto("S1", new Telemetries(status), SiteStatus.OK));

            Assert.Equal(-6.5m, site.Battery.CurrentNegativeIsChargingA);
            Assert.Equal(51.2m, site.Battery.VoltageV);
            // NumberOfModules counts both list entries, the null one included, while Modules lists
            // only the module that is present.
            Assert.Equal(2, site.Battery.NumberOfModules);
            var module = Assert.Single(site.Battery.Modules);
            // 1234.5678 W becomes 1.235 kW, and an SoC of 50 becomes 0.5.
            Assert.Equal(1.235m, module.PowerNegativeIsChargingkW);
            Assert.Equal(0.5m, module.SoC0To1);
            // The single PV string's 1200 W shows as 1.2 kW.
            Assert.Equal(1.2m, Assert.Single(site.PVs).PowerkW);
            // 12.3456 kWh is rounded to three decimals, giving 12.346.
            Assert.Equal(12.346m, site.BatteryChargeAllTimeEnergykWh);
        }

        // ---- serialization settings ----

        private class Reading
        {
            /// <summary>
            /// The properties cover each kind of value the settings must handle: a nullable unit,
            /// an Instant, a Version, an enum and a string left null.
            /// </summary>
            public Watt? P { get; set; }
            public Instant At { get; set; }
            public Version Firmware { get; set; }
            public GridStatusValue Grid { get; set; }
            public string Note { get; set; }
        }

        [Fact]
        public void SerializationSettingsWriteUnitsTimesVersionsAndEnums()
        {
            var reading = new Reading { P = (Watt)1500.12345m, At = Instant.FromDateTimeUtc(At), Firmware = new Version(2, 18), Grid = GridStatusValue.Export };

            // The ignore-nulls settings leave Note out, cut the power to three decimals, write the
            // Instant with a space and a Z, and write the Version as text and the enum by name.
            var json = JsonConvert.SerializeObject(reading, Serialization.SettingsIgnoreNullsBlueprint);
            Assert.Equal("{\"P\":1500.123,\"At\":\"2026-03-01 10:00:00Z\",\"Firmware\":\"2.18\",\"Grid\":\"Export\"}", json);
            // JSON written with one settings class is read back with the other, so both must agree
            // on these formats; the power returns with the three decimals that survived writing.
            var back = JsonConvert.DeserializeObject<Reading>(json, WebApiSerialization.SettingsIgnoreNullsBlueprint);
            Assert.Equal((Watt)1500.123m, back.P);
            Assert.Equal(reading.At, back.At);
            Assert.Equal(reading.Firmware, back.Firmware);
            // WebApiSerialization.FormattedJson keeps null members and indents its output, while
            // Serialization.FormattedJsonSkipNulls drops them.
            Assert.Contains("\"Note\": null", WebApiSerialization.FormattedJson(reading));
            Assert.DoesNotContain("Note", Serialization.FormattedJsonSkipNulls(reading));
        }

        [Fact]
        public void SerializationToBytesRoundTrips()
        {
            // WebApiSerialization round trips an array through bytes, and a null object gives null
            // rather than an empty array; in this test these calls run before the switch below is
            // set.
            Assert.Equal(new[] { "a", "b" }, WebApiSerialization.FromByteArray<string[]>(WebApiSerialization.ToByteArray(new[] { "a", "b" })));
            Assert.Null(WebApiSerialization.ToByteArray(null));
            // The host turns BinaryFormatter back on, as the library's own project does.
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
            Assert.Equal(new[] { "a", "b" }, Serialization.FromByteArray<string[]>(Serialization.ToByteArray(new[] { "a", "b" })));
            // The Redis cache helpers round trip a dictionary, checked by reading back its one
            // entry.
            Assert.Equal("v", Serialization.DeserializeForRedisCache<Dictionary<string, string>>(Serialization.SerializeForRedisCache(new Dictionary<string, string> { ["n"] = "v" }))["n"]);
        }

        [Fact]
        public void TimestampConvertersUseTheirFormat()
        {
            var utc = new UtcTimestampConverter();
            // The UTC converter writes ISO 8601 with a trailing Z and no fraction when
            // milliseconds are zero.
            Assert.Equal("\"2026-03-01T10:00:00Z\"", JsonConvert.SerializeObject(At, utc));
            // A fraction appears only when needed and is trimmed, giving .5 for 500 ms.
            Assert.Equal("\"2026-03-01T10:00:00.5Z\"", JsonConvert.SerializeObject(At.AddMilliseconds(500), utc));
            // A local DateTime is converted back to UTC before it is written, so the result
            // matches the first one.
            Assert.Equal("\"2026-03-01T10:00:00Z\"", JsonConvert.SerializeObject(At.ToLocalTime(), utc));
            // DateTimeConverter writes day/month/year, and TimestampConverter with the same
            // pattern reads it back as midnight.
            Assert.Equal("\"01/03/2026\"", JsonConvert.SerializeObject(At, new DateTimeConverter()));
            Assert.Equal(new DateTime(2026, 3, 1), JsonConvert.DeserializeObject<DateTime>("\"01/03/2026\"", new TimestampConverter("dd/MM/yyyy")));
        }

        // ---- chart alignment ----

        private static ChartDataPoint Point(long epoch) => new ChartDataPoint(At, epoch, 1, 2, 3, null, null, null, null);

        /// <summary>
        /// Point gives each chart point the same time and values, so only its epoch in seconds
        /// tells points apart.
        /// </summary>
        [Fact]
        public void ChartDataIsMatchedToRequestedTimesWithinTheWindow()
        {
            // The product is installed at epoch 50 s and gets its points out of order (1000, 100,
            // 400), and each request looks 300 s ahead.
            var product = new ProductWithChartData(null, DateTimeOffset.FromUnixTimeSeconds(50).UtcDateTime, new[] { Point(1000), Point(100), Point(400) });
            var chart = new ProductChartDataEnumerator(product, 300);

            // From 50 the window runs to 350, and 100 is the first point in it.
            chart.MoveToNextChartDataAfter(50);
            Assert.Equal(100, chart.Current.Epoch);
            // From 200 the window reaches 500, so 400 is taken even though it was listed after
            // 1000.
            chart.MoveToNextChartDataAfter(200);
            Assert.Equal(400, chart.Current.Epoch);
            // No point lies between 600 and 900, so Current is null, and because that time is
            // after installation the lack of data does not count as valid.
            chart.MoveToNextChartDataAfter(600);
            Assert.Null(chart.Current);
            Assert.False(chart.IsCurrentChartDataOrLackOfValid());
            chart.MoveToNextChartDataAfter(900);
            // 1000 falls inside the window from 900 to 1200.
            Assert.Equal(1000, chart.Current.Epoch);
            chart.MoveToNextChartDataAfter(5000);
            // Past the last point, Current stays null.
            Assert.Null(chart.Current);
        }

        [Fact]
        public void ChartTimesBeforeInstallationNeedNoData()
        {
            // Installation is at 10000 s, and the product has no points.
            var chart = new ProductChartDataEnumerator(new ProductWithChartData(null, DateTimeOffset.FromUnixTimeSeconds(10000).UtcDateTime, new ChartDataPoint[0]), 300);
            chart.MoveToNextChartDataAfter(500);
            Assert.Null(chart.Current);
            // A time before installation needs no data, so a null Current still counts as valid.
            Assert.True(chart.IsCurrentChartDataOrLackOfValid());

            Assert.Throws<ArgumentNullException>(() => new ProductChartDataEnumerator(null, 300));
            // A null product throws ArgumentNullException, while a null point list throws
            // System.Exception itself.
            Assert.Throws<Exception>(() => new ProductChartDataEnumerator(new ProductWithChartData(null, At, null), 300));
        }

        // ---- legacy electrical configuration ----

        [Fact]
        public void LegacyElectricalConfigurationIsPatchedAndCloned()
        {
            // The JSON uses single quotes, which Json.NET accepts, and gives only the legacy
            // BatteryType for the battery.
            var config = ElectricalConfiguration.FromJson("{'BatteryType':'Pylon_US2000A','BatteryChargeSettingsCustom':{'Voltage':52.5},'RelayNames':['pump']}");
            // Patching fills in the manufacturer and the model from the legacy BatteryType.
            config.PatchLegacyBatteryInfo();
            Assert.Equal(Cloud.Entities.EntityHelpers.BatteryManufacturer.Pylon, config.BatteryManufacturer);
            Assert.Equal(BatteryModel.Pylon_US2000A, config.BatteryModel);

            // Clone copies deeply: changing the nested charge settings and the relay list on the
            // clone leaves the original untouched.
            var clone = (ElectricalConfiguration)config.Clone();
            clone.BatteryChargeSettingsCustom.Voltage = 48;
            clone.RelayNames[0] = "pool";
            Assert.Equal(52.5, config.BatteryChargeSettingsCustom.Voltage);
            Assert.Equal("pump", config.RelayNames[0]);
        }

        [Fact]
        public void BatteryCapacityIsTakenAtFortyEightVolts()
        {
            // Capacity is amp-hours times 48 V, so 100 × 48 = 4800 Wh, and null amp-hours give
            // null.
            Assert.Equal((WattHour)4800, UnifiedElectricalSettings.CalculateBatteryCapacityFrom(100));
            Assert.Null(UnifiedElectricalSettings.CalculateBatteryCapacityFrom(null));
        }

        [Fact]
        public void LegacyBatteryTypeIsFilledFromTheModel()
        {
            var config = ElectricalConfiguration.FromJson("{'BatteryManufacturer':'LG','BatteryModel':'LG_RESU_10'}");
            // Here the patch works the other way, filling in the legacy BatteryType from the
            // manufacturer and the model.
            config.PatchLegacyBatteryInfo();
            Assert.Equal(BattType.LG_Resu_V1, config.BatteryType);
        }

        // ---- DOE compliance report run ----

        [Fact]
        public void ComplianceReportRunEndsByItsNodes()
        {
            // Both nodes start in Pending, and the results object moves them between its Pending,
            // InProgress, Completed and Failed lists.
            var nodes = new[] { new NodeId("S1", "NMI1"), new NodeId("S2", "NMI2") };
            var results = new ReportRunResults(nodes);
            var run = new DOEComplianceReportRun(new DOEComplianceReportParameters("group", nodes), "owner", "group", results);
            Assert.Equal(JobRunStatus.Pending, run.Status);

            run.StartOrResume();
            // Once every node is InProgress, completing InProgress[0] removes it from that list,
            // so the next InProgress[0] is the other node, which then fails.
            results.MoveToProgressNodes(results.Pending.ToList());
            results.MoveToCompletedNodes(new[] { results.InProgress[0] });
            results.MoveToFailNodes(new[] { results.InProgress[0] }, "no data");
            // Completed and failed nodes both count as done, so one of each gives 100 percent.
            Assert.Equal(100, results.GetPercentageComplete0to100());

            run.Finish(new Uri("https://example.invalid/report.csv"), 2.5);
            // One failed node makes the finished run CompleteWithError, and that node keeps its
            // failure message.
            Assert.Equal(JobRunStatus.CompleteWithError, run.Status);
            Assert.Equal("no data", results.Failed[0].Message);
        }

        [Fact]
        public void ComplianceReportRunStatusRules()
        {
            var allDone = new ReportRunResults(new[] { new NodeId("S1", "NMI1") });
            allDone.MoveToCompletedNodes(allDone.Pending.ToList());
            // The report parameters may be null here.
            var run = new DOEComplianceReportRun(null, "owner", "group", allDone);
            run.Finish(new Uri("https://example.invalid/a"), 1);
            // With every node completed, the run becomes Completed.
            Assert.Equal(JobRunStatus.Completed, run.Status);

            var noneDone = new DOEComplianceReportRun(null, "owner", "group", new ReportRunResults(new[] { new NodeId("S1", "NMI1") }));
            noneDone.Finish(new Uri("https://example.invalid/b"), 1);
            // With no node completed, the run becomes Failed.
            Assert.Equal(JobRunStatus.Failed, noneDone.Status);
            noneDone.Fail(TimeSpan.FromSeconds(2), "stopped");
            // Fail adds its time to the 1 second recorded by Finish: 1 + 2 = 3.
            Assert.Equal(3, noneDone.ExecutionTimeSeconds);

            // A completed node cannot fail, and a failed one goes back through InProgress.
            Assert.Throws<Exception>(() => allDone.MoveToFailNodes(allDone.Completed.ToList(), "late"));
            var failed = new ReportRunResults(new[] { new NodeId("S2", "NMI2") });
            // A pending node may fail directly, without passing through InProgress.
            failed.MoveToFailNodes(failed.Pending.ToList(), "x");
            Assert.Throws<Exception>(() => failed.MoveToCompletedNodes(failed.Failed.ToList()));
            // A failed node counts as done, 100 percent, and moving it back to InProgress drops
            // that to 0.
            Assert.Equal(100, failed.GetPercentageComplete0to100());
            failed.MoveToProgressNodes(failed.Failed.ToList());
            Assert.Equal(0, failed.GetPercentageComplete0to100());
        }

        // ---- assembly redirect hook ----

        [Fact]
        public void RedirectHookLoadsAnyVersionByName()
        {
            // .NET raises AppDomain.AssemblyResolve through this runtime event; the hook is read
            // back from it, since the binder here never fails on a version alone.
            static ResolveEventHandler Hook() =>
                ((ResolveEventHandler)typeof(System.Runtime.Loader.AssemblyLoadContext)
                    .GetField("AssemblyResolve", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
                ?.GetInvocationList().Cast<ResolveEventHandler>()
                .FirstOrDefault(h => h.Method.DeclaringType == typeof(FunctionsAssemblyResolver));

            // RedirectAssembly must run first, because until it does Hook returns null and calling
            // the result would throw.
            FunctionsAssemblyResolver.RedirectAssembly();

            // A request for a version that is not loaded resolves to the Newtonsoft.Json assembly
            // already loaded, matched by name alone.
            var resolved = Hook()(null, new ResolveEventArgs("Newtonsoft.Json, Version=99.0.0.0, Culture=neutral, PublicKeyToken=30ad4fe6b2a6aeed"));
            Assert.Equal(typeof(Newtonsoft.Json.JsonConvert).Assembly, resolved);
            // An unknown assembly name gives null rather than throwing.
            Assert.Null(Hook()(null, new ResolveEventArgs("No.Such.Assembly, Version=1.0.0.0")));
            // The handler is still registered after being called.
            Assert.NotNull(Hook());
        }

        // ---- fakes ----

        private class FakeLogger : ILoggerService
        {
            /// <summary>
            /// Every logging, tracking and trace overload appends its message, event name, metric
            /// name, dependency name or exception message here, for tests to search.
            /// </summary>
            public List<string> Messages { get; } = new List<string>();
            /// <summary>
            /// Properties stays empty.
            /// </summary>
            public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();
            /// <summary>
            /// Flush and Dispose do nothing.
            /// </summary>
            public void Flush() { }
            public void Dispose() { }
            public void Debug(string message, CommonLoggingProperties properties) => Messages.Add(message);
            public void Debug(string message, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void Info(string message, CommonLoggingProperties properties) => Messages.Add(message);
            public void Info(string message, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void Warning(string message, CommonLoggingProperties properties) => Messages.Add(message);
            public void Warning(string message, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void Error(string message, CommonLoggingProperties properties) => Messages.Add(message);
            public void Error(string message, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void Critical(string message, CommonLoggingProperties properties) => Messages.Add(message);
            public void Critical(string message, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void Log(string message, LogSeverityLevel level, CommonLoggingProperties properties) => Messages.Add(message);
            public void Log(string message, LogSeverityLevel level, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void TrackEvent(string eventName, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null) => Messages.Add(eventName);
            /// <summary>
            /// Only the exception's message is kept, not its type or stack trace.
            /// </summary>
            public void TrackException(Exception exception, CommonLoggingProperties properties, IDictionary<string, double> metrics = null) => Messages.Add(exception.Message);
            public void TrackException(Exception exception, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null) => Messages.Add(exception.Message);
            public void TrackException(Exception exception, object properties, IDictionary<string, double> metrics = null) => Messages.Add(exception.Message);
            public void TrackMetric(string metricName, double metric, object properties = null) => Messages.Add(metricName);
            public void TrackTrace(string message, LogSeverityLevel severityLevel, IDictionary<string, string> properties) => Messages.Add(message);
            public void TrackTrace(string message, IDictionary<string, string> properties = null) => Messages.Add(message);
            public void TrackTrace(string message, LogSeverityLevel severityLevel) => Messages.Add(message);
            public void TrackDependency(string dependencyTypeName, string target, string dependencyName, string data,
                DateTimeOffset startTime, TimeSpan duration, string resultCode, bool success) => Messages.Add(dependencyName);
            /// <summary>
            /// This overload records nothing, unlike the other TrackMetric.
            /// </summary>
            public void TrackMetric(MetricTelemetry mt) { }
        }
    }
}
