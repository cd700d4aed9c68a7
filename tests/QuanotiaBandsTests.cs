/*
 * Unit tests for the band layer and the inverter readers built on it. Band builds a band from
 * big-endian register values, Telemetry wraps bands as raw base64 frames aged from a fixed instant
 * and rebuilds them, and Bridge hands that telemetry to an InverterTelemetryBridge. Reader tests
 * therefore run from bytes through telemetry frames and rehydration into each reader's decoding.
 * Every time comes from Now through FixedClock, so the ages, uptimes and instants in the
 * assertions are exact. Other tests cover band writers, firmware version parsing, hardware
 * identification and battery energy estimates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Quanotia.Bands;
using Quanotia.Bands.Batteries;
using Quanotia.Bands.Inverter;
using Quanotia.Batteries;
using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Goodwe;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;
using Quanotia.Utils;
using Xunit;

namespace Quanotia.Tests
{
    // Part 001: bands, inverter readers, hardware configurations and battery energy.
    public class QuanotiaBandsTests
    {
        /// <summary>
        /// Single reference instant shared by the telemetry timestamp, frame stamps and FixedClock,
        /// so ages computed against the clock come out as whole seconds.
        /// </summary>
        private static readonly Instant Now = Instant.FromUtc(2024, 3, 15, 10, 20, 35);

        /// <summary>
        /// Clock pinned to Now; readers and the bridge see frames stamped Now minus age as exactly
        /// that old.
        /// </summary>
        private sealed class FixedClock : IClock
        {
            public Instant GetCurrentInstant() => Now;
        }

        /// <summary>
        /// A band of the recipe's length with the given big-endian 16-bit registers set.
        /// </summary>
        private static T Band<T>(params (int Offset, ushort Value)[] registers) where T : DataBackedBand, new()
        {
            // The array length comes from the band's recipe, so the band factory accepts it;
            // registers not listed stay zero.
            var bytes = new byte[BandForge.GetMetadataFor<T>().LengthInBytes];
            foreach (var (offset, value) in registers)
            {
                // Offsets are byte offsets and the high byte goes first: (136, 1200) puts 0x04 at
                // byte 136 and 0xB0 at byte 137. A later pair with the same offset overwrites an
                // earlier one.
                bytes[offset] = (byte)(value >> 8);
                bytes[offset + 1] = (byte)value;
            }

            return DataBackedBand.CreateBand<T>(bytes);
        }

        /// <summary>
        /// Telemetry at 100 s of uptime carrying the bands as raw frames stamped the given age ago.
        /// </summary>
        private static RossDeviceTelemetry Telemetry(Duration age, params DataBackedBand[] bands)
        {
            var telemetry = new RossDeviceTelemetry { TimestampUtc = Now.ToDateTimeUtc() };
            // 100 000 ms gives 100 s of uptime; with an age of zero the rebuilt frames carry a
            // creation uptime of 100 s, which the PV power reading reports.
            telemetry.OuijaBoard.RossUpTimeMilliseconds = 100_000;
            // Each band becomes a raw frame stamped age before Now, with zero creation uptime
            // before rebuilding.
            var frames = bands.Select(b => new Frame<DataBackedBand>(Now - age, b, Duration.Zero).AsTelemetry()).ToList();
            telemetry.Inverter = new InverterTelemetry("SN1", "SH5000", "01020014", "ES14", "Success", frames);
            // Turns the raw frames back into typed DataBands; the readers work from these, so the
            // telemetry is not usable by a bridge without this step.
            telemetry.RebuildDataBackedBands();
            return telemetry;
        }

        /// <summary>
        /// Frames are fresh (age zero). The product local time is eleven hours ahead of Now in UTC.
        /// </summary>
        private static InverterTelemetryBridge Bridge(params DataBackedBand[] bands) =>
            new InverterTelemetryBridge(Telemetry(Duration.Zero, bands), new ProductLocalTimeTelemetry(new DateTime(2024, 3, 15, 21, 20, 35), null, LocalTimeSource.Unknown), new FixedClock());

        [Fact]
        public void BandsDecodeFromBytesAndBase64()
        {
            // A 55-byte pack band; the assertions show the layout: byte 2 the cell count, bytes
            // 3-4 the first cell voltage, 44-45 pack current, 53-54 the cycle count.
            var bytes = new byte[55];
            bytes[2] = 15;
            (bytes[3], bytes[4]) = (0x0C, 0xE4);
            (bytes[44], bytes[45]) = (0xFF, 0x9C);
            (bytes[53], bytes[54]) = (0x01, 0x2C);
            // 0x0CE4 is 3300, read as 3.3 V; 0xFF9C is -100 as a signed 16-bit value, read as -10
            // A; 0x012C is 300 cycles.
            var pack = new BandPylon42_2000(bytes);

            Assert.Equal(15, pack.CellCount);
            Assert.Equal(3.3m, pack.CellVoltage1.Value);
            Assert.Equal(-10m, pack.PackCurrent.Value);
            Assert.Equal(300, pack.Cycle);
            // A band built from the base64 text equals the one built from the same bytes, so
            // equality goes by content.
            Assert.Equal(pack, new BandPylon42_2000(Convert.ToBase64String(bytes)));

            // The band survives a trip through base64: 1200 at byte 136 reads as 1200 W and 125 at
            // byte 20 as 12.5 A.
            var inverter = DataBackedBand.CreateBand<BandESB>(Band<BandESB>((136, 1200), (20, 125)).ToBase64String());
            Assert.Equal(1200m, inverter.Ppv1.Value);
            Assert.Equal(12.5m, inverter.IBattery1.Value);
            // A byte array shorter than the recipe's length is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new BandESB(new byte[10]));
            Assert.Equal(TimeSpan.FromSeconds(5), Band<BandESFConrtySpecific>((14, 5)).Line1AvgFaultTime);
            Assert.Equal(3, Band<BandESN>((2, 3)).ErrLogCurrentPage);
            // Bytes 2-5 read as one 32-bit value, high word first: 1 × 65536 + 1234 = 66770,
            // scaled by 10 to 667700. The value at 46 gives 1234 × 10 = 12340.
            var energy = Band<BandESPTotalEnergy>((2, 1), (4, 1234), (46, 1234));
            Assert.Equal((667700m, 12340m), (energy.ActiveETtotalSell_R.Value, energy.ActiveEtotalBuy_Total.Value));
        }

        [Fact]
        public void SignedValuesAlarmLayoutAndEpochTimesDecode()
        {
            // -125 stored as 0xFF83 is read signed and scaled by tenths to -12.5 A.
            Assert.Equal(-12.5m, Band<BandESGBattControl>((14, unchecked((ushort)-125))).WBMSBatCurrent.Value);

            var alarms = new byte[BandForge.GetMetadataFor<BandModuleAlarmInfo>().LengthInBytes];
            (alarms[2], alarms[18]) = (15, 6);
            (alarms[23], alarms[24]) = ((byte)PylonAlarmState.BelowLimit, (byte)PylonAlarmState.AboveLimit);
            // With 15 and 6 in bytes 2 and 18, the assertions expect bytes 23 and 24 to hold
            // CellTempAvgGroup4Status and MOSFETTempStatus.
            var info = new BandModuleAlarmInfo(alarms);
            Assert.Equal(PylonAlarmState.BelowLimit, info.CellTempAvgGroup4Status);
            Assert.Equal(PylonAlarmState.AboveLimit, info.MOSFETTempStatus);

            // Seconds since the Unix epoch become a DateTime five seconds before Now.
            Assert.Equal(new DateTime(2024, 3, 15, 10, 20, 30), ConversionHelpers.ConvertToEpoch(1710498030));
        }

        [Fact]
        public void BandRecipesAreLookedUpByTypeAndName()
        {
            var recipe = BandForge.GetMetadataFor<BandESB>();

            // The recipe gives the Modbus device address, the base register, the length in bytes
            // and the byte order.
            Assert.Equal((247, 1280, 156, Endianness.Big), (recipe.DeviceAddress, recipe.BaseAddress, recipe.LengthInBytes, recipe.MsgEndianness));
            Assert.Equal(recipe, BandForge.GetMetadataForBand(nameof(BandESB)));
            // The OrNull lookup gives null for an unknown band name, while GetMetadataForBand
            // throws NotSupportedException.
            Assert.Null(BandForge.GetMetadataForBandOrNull("BandUnknown"));
            Assert.Throws<NotSupportedException>(() => BandForge.GetMetadataForBand("BandUnknown"));
        }

        [Fact]
        public void FramesGoToTelemetryAndBack()
        {
            var start = Now - Duration.FromSeconds(100);
            var band = Band<BandESB>((136, 1200));
            // A frame made at Now with 100 s of uptime, turned into its telemetry form.
            var telemetryFrame = new Frame<BandESB>(Now, band, Duration.FromSeconds(100)).AsTelemetry();

            // Rehydrating against start, the instant uptime began, restores the creation uptime as
            // stamp minus start: Now − (Now − 100 s) = 100 s.
            var frame = telemetryFrame.RehydrateFrame(start);
            Assert.Equal(nameof(BandESB), telemetryFrame.Name);
            Assert.Equal(band, frame.Data);
            Assert.Equal(Duration.FromSeconds(100), frame.CreationUptime);
            Assert.Equal(1200m, telemetryFrame.RehydrateFrameFor<BandESB>(start).Data.Ppv1.Value);

            var telemetry = Telemetry(Duration.Zero, band);
            // A frame whose name has no recipe is added to the raw list.
            telemetry.Inverter.RawDataBands.Add(new TelemetryFrame("BandUnknown", Now.ToDateTimeUtc(), "AAAA"));
            telemetry.RebuildDataBackedBands();
            // Rebuilding keeps only the known band and records one UnknownTelemetryBandType error
            // instead of throwing.
            Assert.IsType<BandESB>(Assert.Single(telemetry.Inverter.DataBands).Data);
            Assert.Equal(ErrorCode.UnknownTelemetryBandType, Assert.Single(telemetry.Errors).ErrorCode);
        }

        [Fact]
        public void InverterReaderDerivesStateSettingsAndDefaultsFromBands()
        {
            // One bridge carries every band the ES14 reader needs, so comms, grid, fault, PV,
            // battery, time and settings checks all read from the same fresh frames.
            var reader = new GoodweES14InverterReader(Bridge(
                Band<BandESB>((52, 0), (68, 0), (70, 0x10), (136, 1200), (138, 800), (20, 125), (36, 2)),
                Band<BandESC12>((18, 1), (46, 5000), (146, (ushort)Country.Australia), (162, 20)),
                Band<BandESE>(),
                Band<BandESG>((0, 0x1803), (2, 0x0F0A), (4, 0x141E)),
                Band<BandESR>((0, 1))));

            Assert.True(reader.HasInverterComms());
            Assert.True(reader.IsGridDisconnected());
            Assert.True(reader.HasGroundFault());
            // PV power is Ppv1 plus the value at byte 138: 1200 + 800 = 2000 W, paired with the
            // frame's 100 s creation uptime.
            Assert.Equal((Duration.FromSeconds(100), 2000m * Watt.Unit), reader.GetTotalPVGenerationPower());
            // 12.5 A with work mode 2 (read as Discharging elsewhere in this class) comes out
            // negative, since positive means charging.
            Assert.Equal(-12.5m, reader.GetBatteryCurrentPositiveIsCharging()?.Value);
            // Each BandESG register holds two one-byte fields; 0x1803, 0x0F0A and 0x141E give 24,
            // 3, 15, 10, 20 and 30, read as the inverter time five seconds before Now.
            Assert.Equal(Instant.FromUtc(2024, 3, 15, 10, 20, 30), reader.GetInverterTimeData().timeUtc);
            Assert.True(reader.IsReadyForSettings().Ready);
            Assert.Equal(InverterEnergySources.AC | InverterEnergySources.Battery | InverterEnergySources.PV, reader.GetPossibleEnergySources());

            var settings = reader.GetInverterEnvironmentSettings();
            Assert.Equal(Country.Australia, settings.SafetyCountry?.Value);
            Assert.Equal(5000m, settings.SiteExportLimitW?.Value.Value);
            // 20 at byte 162 becomes 0.2 as a fraction from 0 to 1.
            Assert.Equal(0.2m, settings.BattOfflineSOCUnderMin0to1?.Value);
            Assert.Equal(GoodWeSiteExportLimitType.GoodWeSpecial, settings.SiteExportLimitType?.Value);
            // The GoodWeSpecial limit type expands into both of its register flags set.
            Assert.Equal((true, true), Interpreter.Get2Registers(settings.SiteExportLimitType.Value.Value));

            var defaults = reader.GetInverterDefaults();
            // Defaults are keyed by property name and register address in hex, and each carries
            // the band-qualified property name.
            Assert.Equal("BandESC12.BackUpEnable", defaults["BackUpEnable (0x0556)"].Name);
            Assert.Equal("BandESC12.BatteryModePVCharge", defaults["BatteryModePVCharge (0x05A8)"].Name);
        }

        /// <summary>
        /// Writer with one typed property; the setter records a signed 16-bit write at byte 46 in
        /// watts, and the getter always gives null.
        /// </summary>
        private sealed class Esc12Writer : GenericBandWriter<BandESC12>
        {
            public Watt? FeedPowerPara
            {
                get => null;
                set => SetS16(nameof(FeedPowerPara), 46, value, Watt.Unit);
            }

            /// <summary>
            /// Exposes the protected grouping of pending writes into runs of adjacent registers,
            /// starting from the named write.
            /// </summary>
            public List<WriteRegister> ContiguousFrom(string name) => FindContiguousRegisters(PendingWrites[name]);
        }

        [Fact]
        public void BandWriterRecordsRegisterWritesAndBuildsTheBand()
        {
            var writer = new Esc12Writer();
            // The string value goes through the FeedPowerPara setter, found by property name.
            writer.SetFieldValue(nameof(Esc12Writer.FeedPowerPara), "4500");
            writer.SetBool("FeedPowerEnable", 18, true, 1, 0);
            // With no source band the register starts at zero, so 3 shifted left by 4 under mask
            // 0x00F0 gives 0x30.
            writer.SetMaskedU16("FlagNibble", 20, 3, 0x00F0, 4);
            // 1505 W at a resolution of 10 W is stored as 150; the half step is dropped.
            writer.SetUnitProperty<ushort, Watt>("BattChargePower", 22, 1505m * Watt.Unit, 10m * Watt.Unit);

            var band = writer.ConvertToBand();
            Assert.Equal(4500m, band.FeedPowerPara.Value);
            Assert.True(band.FeedPowerEnable);
            // Writes at bytes 18, 20 and 22 form one run of adjacent registers; the write at byte
            // 46 is not adjacent and is left out.
            Assert.Equal(new ushort[] { 1, 0x30, 150 }, writer.ContiguousFrom("FeedPowerEnable").Select(r => Convert.ToUInt16(r.Value)));
            Assert.Equal((ushort)46, writer.PendingWrites["FeedPowerPara"].OffsetInBytes);
            // Writing the same name a second time throws.
            Assert.Throws<InvalidOperationException>(() => writer.SetBool("FeedPowerEnable", 18, false, 1, 0));
        }

        [Fact]
        public void ValueIsReadByBandDotPropertyPath()
        {
            var telemetry = new RossDeviceTelemetry { TimestampUtc = Now.ToDateTimeUtc() };
            telemetry.Inverter = new InverterTelemetry("SN1", "SH5000", "01020014", "ES14", "Success",
                new List<TelemetryFrame> { new TelemetryFrame(nameof(BandESB), Now.ToDateTimeUtc(), Band<BandESB>((20, 125), (36, 2)).ToBase64String()) });

            // The path is band name then property; the value comes back as text, 125 at byte 20
            // giving "12.5".
            Assert.Equal("12.5", InverterReaderEx.GetValueByBand("BandESB.IBattery1", telemetry));
            Assert.Equal("Discharging", InverterReaderEx.GetValueByBand("BandESB.BatteryWorkMode", telemetry));
            // An unknown property, a band missing from the telemetry and a path one level too deep
            // all give null.
            Assert.Null(InverterReaderEx.GetValueByBand("BandESB.Nope", telemetry));
            Assert.Null(InverterReaderEx.GetValueByBand("BandESC.RPControlPara", telemetry));
            Assert.Null(InverterReaderEx.GetValueByBand("BandESB.IBattery1.Value", telemetry));
        }

        [Fact]
        public void HardwareIsIdentifiedFromModelFirmwareAndSerialNumber()
        {
            var provider = new HardwareConfigurationProvider();

            // Model and firmware version pick a configuration; the expected result is exactly one
            // match.
            Assert.Equal("ES12", provider.TryIdentifyDevice(HardwareType.Inverter, HardwareModelHelpers.ParseModelName("SH5000"), 13).Single().ConfigurationName);
            Assert.Equal("ET19", provider.TryIdentifyDevice(HardwareType.Inverter, HardwareModel.ST10000, 21).Single().ConfigurationName);
            // Here a fourth argument is passed; with 0 and 6 for SH5000 elsewhere in this class no
            // configuration matches.
            Assert.Equal("ESGen2", provider.TryIdentifyDevice(HardwareType.Inverter, HardwareModelHelpers.ParseModelName("SH5000-G3"), 3, 6).Single().ConfigurationName);
            Assert.Equal(HardwareFamily.Inverter_Goodwe_BH, provider.IdentifyFamily(HardwareType.Inverter, HardwareModel.SB9600));
            Assert.Equal(HardwareModel.SI6000, HardwareModelHelpers.DetermineFromSerialNumber("QN000000" + "0624" + "0001"));
            Assert.True(HardwareModelHelpers.IsGen3(HardwareModel.EH1P5K));
            Assert.False(HardwareModelHelpers.IsGen3(HardwareModel.SH5000));

            var bh = provider.GetHardwareSettingsFor("BH19");
            Assert.Equal(9600, bh.GetCapabilities("SB9600").PlateRatedBatteryCapacityWattHours);
            Assert.Equal(6000m, bh.GetCapabilities(HardwareModel.GW6000_BH).MaxExportPower.Value);
            // A model outside the BH configuration has no battery capacity there.
            Assert.Null(bh.GetCapabilities(HardwareModel.SH5000).PlateRatedBatteryCapacityWattHours);
        }

        [Fact]
        public void FirmwareVersionsAreParsed()
        {
            // The eight digits split into 0102 and 0045, giving ArmAndDspVersions(45, 102).
            Assert.Equal(new ArmAndDspVersions(45, 102), ArmAndDspVersions.GetOrThrow("01020045"));
            // A six-digit string splits into 12, 13 and 14; only the first and last pairs are
            // used.
            Assert.Equal(new ArmAndDspVersions(14, 12), ArmAndDspVersions.GetOrThrow("121314"));
            // The first four characters give "102" once the leading zero is dropped, and the rest
            // is kept whole as "12345".
            Assert.Equal(("12345", "102"), InverterAdapterHelper.ExtractArmAndDsp("010212345"));
            Assert.Equal("14", InverterAdapterHelper.GetARMVersionFromInternal("V1-14-2"));
            Assert.False(ArmAndDspVersions.TryGet("garbage", out var none));
            Assert.Null(none);
            // Null gives zero versions rather than failing.
            Assert.Equal(new ArmAndDspVersions(0, 0), ArmAndDspVersions.GetOrZeros(null));
            Assert.Throws<InvalidOperationException>(() => ArmAndDspVersions.GetOrThrow("0102700000"));
        }

        [Fact]
        public void BatteryEnergyAndLimitsAreEstimatedFromStatusAndConfiguration()
        {
            // 50 V × 200 gives 10 000 Wh in total; 60 % state of charge means 6000 Wh stored.
            BatteryStatus Measurements() => new BatteryStatus
            {
                V = 50, Capacity = 200, SoC = 60, Status = SystemStatusEnums.BatteryStatusValue.Idle,
                Batteries = new List<Battery> { new Battery { MaxChargeCurrent = 40, MaxDischargeCurrent = 60 } },
            };
            SystemStatus Status(SystemStatusEnums.GridStatusValue grid) => new SystemStatus
            {
                Inverter = new InverterStatus { ModelName = "SH5000", FirmwareVersion = "01020014", BatteryMeasurements = Measurements() },
                Battery = Measurements(),
                Grid = new GridStatus { Status = grid },
            };
            // The fractions 0.1 and 0.3 are the minimum state of charge on grid and off grid, and
            // 50 A caps charge and discharge current.
            var configuration = new GenericInverterConfiguration(0.1m, 0.3m, 50 * Ampere.Unit, null, null, null, true);

            var onGrid = new BatteryEnergyUtility(Status(SystemStatusEnums.GridStatusValue.Import), configuration);
            Assert.Equal(10000m, onGrid.EstimateTotalBatteryEnergyWh().Value);
            // 6000 − 0.1 × 10 000 = 5000 Wh with false; with true the 0.3 floor applies, 6000 −
            // 3000 = 3000 Wh.
            Assert.Equal(5000m, onGrid.EstimateCurrentlyAccessibleEnergyInBatteryWh(false).Value);
            Assert.Equal(3000m, onGrid.EstimateCurrentlyAccessibleEnergyInBatteryWh(true).Value);
            // The battery's 40 A charge limit is below the configured 50 A, so 40 wins.
            Assert.Equal(40m, onGrid.GetBatteryMaxChargeA().Value);
            // Discharge takes the lower of 60 A and 50 A: 50 A × 50 V = 2500 W.
            Assert.Equal(2500m, onGrid.GetBatteryMaxDischargeW().Value);
            // With the grid disconnected the off-grid minimum of 0.3 is used.
            Assert.Equal(0.3m, new BatteryEnergyUtility(Status(SystemStatusEnums.GridStatusValue.Disconnected), configuration).GetMinSoc0to1());
        }

        [Theory]
        [InlineData(nameof(BandETG14), 62, 2, nameof(BandETG14.GridProtect), true)]
        [InlineData(nameof(BandETG), 62, 2, nameof(BandETG.GridProtect), true)]
        [InlineData(nameof(BandBHG14), 62, 2, nameof(BandBHG14.GridProtect), true)]
        [InlineData(nameof(BandETE), 118, 2, nameof(BandETE.BurnInMode), false)]
        [InlineData(nameof(BandETE), 122, 0, nameof(BandETE.UpsPhaseType), true)]
        public void BooleanRegistersReadTheirOnOffAndDefaultValues(string band, int offset, ushort raw, string property, bool expected)
        {
            // The same register value means on in some bands and off in others (2 is true for
            // GridProtect, false for BurnInMode, and 0 is true for UpsPhaseType), so each case
            // names its expected result.
            var bytes = new byte[BandForge.GetMetadataForBand(band).LengthInBytes];
            (bytes[offset], bytes[offset + 1]) = ((byte)(raw >> 8), (byte)raw);
            // Bands are made by name from base64 and the property is read by reflection, so one
            // test body covers several band types.
            var decoded = BandForge.GetMetadataForBand(band).CreateBandHelper(Convert.ToBase64String(bytes));

            Assert.Equal(expected, decoded.GetType().GetProperty(property).GetValue(decoded));
        }

        [Fact]
        public void MaskedRegistersReadAndWriteOnlyTheirBits()
        {
            // Register 40 holds both PV modes: low byte 1 for PV1, high byte 2 for PV2.
            var etb = Band<BandETB>((38, 0x0000), (40, 0x0201));
            Assert.Equal((PvMode)1, etb.PV1Mode);
            Assert.Equal((PvMode)2, etb.PV2Mode);

            var writer = new GenericBandWriter<BandESC12>(Band<BandESC12>((20, 0xABCD)));
            writer.SetMaskedU16("FlagNibble", 20, 3, 0x00F0, 4);
            // Starting from 0xABCD, the mask clears 0x00F0 to give 0xAB0D, then 3 << 4 sets 0x30:
            // 0xAB3D; bits outside the mask are kept.
            Assert.Equal((ushort)0xAB3D, writer.PendingWrites["FlagNibble"].Value);
        }

        [Fact]
        public void OldFramesGoStaleAndExpireSoCommsAreLost()
        {
            var frame = new Frame<BandESB>(Now, Band<BandESB>(), Duration.FromSeconds(100));
            // From a creation uptime of 100 s, refresh comes 10 s later, stale 20 s later and
            // expiry 120 s later.
            Assert.Equal((110, 120, 220), ((int)frame.RefreshAt.TotalSeconds, (int)frame.StaleAt.TotalSeconds, (int)frame.ExpiresAt.TotalSeconds));

            // Frames stamped 20 s before Now.
            var bridge = new InverterTelemetryBridge(Telemetry(Duration.FromSeconds(20), Band<BandESB>(), Band<BandESC12>(), Band<BandESE>()),
                new ProductLocalTimeTelemetry(DateTime.MinValue, null, LocalTimeSource.Unknown), new FixedClock());
            // 20 s old frames are not within 15 s, and the ES12 reader reports no inverter comms
            // from them.
            Assert.False(bridge.HasRecentFrames(Duration.FromSeconds(15)));
            Assert.False(new GoodweES12InverterReader(bridge).HasInverterComms());
        }

        [Theory]
        [InlineData("ES", nameof(BandESB), 52)]
        [InlineData("ET", nameof(BandETB), 72)]
        [InlineData("BH", nameof(BandBHB), 72)]
        [InlineData("ESG", nameof(BandESGInverterRunningData), 72)]
        [InlineData("EH1P", nameof(BandESGInverterRunningData), 72)]
        [InlineData("ESGen2", nameof(BandESBHybridInv), 52)]
        public void GridLossAndFaultCountAsDisconnected(string config, string band, int offset)
        {
            bool IsDisconnected(GridMode mode)
            {
                var bytes = new byte[BandForge.GetMetadataForBand(band).LengthInBytes];
                // The grid mode is the low byte of the big-endian register at offset, so it goes
                // at offset + 1.
                bytes[offset + 1] = (byte)mode;
                var bridge = Bridge(BandForge.GetMetadataForBand(band).CreateBandHelper(Convert.ToBase64String(bytes)));
                // Any configuration name not listed falls to the ESGen2 reader.
                IInverterReader reader = config switch
                {
                    "ES" => new GoodweESInverterReader(bridge),
                    "ET" => new GoodweETInverterReader(bridge),
                    "BH" => new GoodweBHInverterReader(bridge),
                    "ESG" => new ESGInverterReader(bridge),
                    "EH1P" => new EH1PInverterReader(bridge),
                    _ => new ESGen2InverterReader(bridge),
                };
                return reader.IsGridDisconnected();
            }

            // Loss and Fault both count as disconnected; only OK does not.
            Assert.Equal(new[] { true, false, true }, new[] { GridMode.Loss, GridMode.OK, GridMode.Fault }.Select(IsDisconnected));
        }

        [Fact]
        public void PvInsulationWarningIsAGroundFaultOnSg()
        {
            // The warning code at byte 62 decides: PV insulation counts as a ground fault, a lost
            // meter does not.
            Assert.True(new SGInverterReader(Bridge(Band<BandSGInverterData>((62, (ushort)SGWarningCode.PVInsulationAbnormal)))).HasGroundFault());
            Assert.False(new SGInverterReader(Bridge(Band<BandSGInverterData>((62, (ushort)SGWarningCode.MeterLost)))).HasGroundFault());
        }

        [Fact]
        public void UnsupportedModelsFallBackOrAreRejected()
        {
            // A bridge with no bands at all.
            var reader = new UnsupportedInverterReader(Bridge());
            Assert.Same(SupportedHardwareConfigurations.UnsupportedInverterConfiguration, reader.HardwareSettings);
            Assert.False(reader.IsReadyForSettings().Ready);

            var provider = new HardwareConfigurationProvider();
            // An unparsed model name and a battery model asked for as an inverter both give
            // Unknown, while IdentifyFamily on Unknown throws.
            Assert.Equal(HardwareFamily.Unknown, provider.TryIdentifyFamily(HardwareModelHelpers.ParseModelName("XYZ-9000")));
            Assert.Equal(HardwareFamily.Unknown, provider.TryIdentifyFamily(HardwareType.Inverter, HardwareModel.PylonHV));
            Assert.Empty(provider.TryIdentifyDevice(HardwareType.Inverter, HardwareModel.SH5000, 0, 6));
            Assert.Throws<ArgumentOutOfRangeException>(() => provider.IdentifyFamily(HardwareType.Inverter, HardwareModel.Unknown));
            Assert.Throws<InvalidOperationException>(() => provider.GetHardwareSettingsFor("XYZ"));
            Assert.Equal(HardwareModel.Unknown, HardwareModelHelpers.DetermineFromSerialNumber("QN0000009900"));
        }
    }
}
