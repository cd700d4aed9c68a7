namespace Quanotia.Bands.Inverter {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Quanotia.Units;

    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"Quanotia.Tools.BandGenerator", @"1.0.0.0")]
    public class BandESLDeviceInfo : DataBackedBand {
        public BandESLDeviceInfo() : base(BandForge.GetMetadataFor<BandESLDeviceInfo>(), false) {}
        public BandESLDeviceInfo(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandESLDeviceInfo>()) {}
        public BandESLDeviceInfo(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandESLDeviceInfo>()) {}

        // Serial number of the inverter
        public string SerialNumberRW2 { get { var value = GetBufS(0, 16, StringProcessors.EmsProDecode); return value;  } }

        // Inverter model name
        public string ModelNameRW { get { var value = GetBufS(16, 10, StringProcessors.EmsProDecode); return value;  } }
        public bool FactoryReset { get { var value = GetBool<int>(GetU16(26), 1, 0, false); return value;  } }
        public ushort ClearData { get { var value = GetU16(28); return value;  } }
        public ushort Reserved0xB0A2 { get { var value = GetU16(30); return value;  } }
        public ushort Reserved0xB0A3 { get { var value = GetU16(32); return value;  } }
        public ushort Restart { get { var value = GetU16(34); return value;  } }
        public ushort ResetSPS { get { var value = GetU16(36); return value;  } }

        // Total energy generation
        public Quanotia.Units.WattHour PVETotal { get { var value = GetU32<Quanotia.Units.WattHour>(38, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // Daily energy generation
        public Quanotia.Units.WattHour PVEDay { get { var value = GetU32<Quanotia.Units.WattHour>(42, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // PCC Total Power of Export
        public Quanotia.Units.WattHour INTETotalSell { get { var value = GetU32<Quanotia.Units.WattHour>(46, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // PCC  Total hours of export
        public System.TimeSpan HTotalW { get { var value = GetU32(50, TimeSpan.FromHours(1.000000d)); return value;  } }

        // PCC Daily Power Sell
        public Quanotia.Units.WattHour EDaySellW { get { var value = GetU16<Quanotia.Units.WattHour>(54, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // PCC Total Power of Import
        public Quanotia.Units.WattHour INTETotalBuyW { get { var value = GetU32<Quanotia.Units.WattHour>(56, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // PCC Day Power Buy
        public Quanotia.Units.WattHour EDayBuyW { get { var value = GetU16<Quanotia.Units.WattHour>(60, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // Total Load of energy generation
        public Quanotia.Units.WattHour ETotalLoadW { get { var value = GetU32<Quanotia.Units.WattHour>(62, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public Quanotia.Units.WattHour ELoadDayW { get { var value = GetU16<Quanotia.Units.WattHour>(66, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // Battery Charge energy total
        public Quanotia.Units.WattHour EBatteryChargeW { get { var value = GetU32<Quanotia.Units.WattHour>(68, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // Battery charge energy day
        public Quanotia.Units.WattHour EChargeDayW { get { var value = GetU16<Quanotia.Units.WattHour>(72, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // Battery discharge energy total
        public Quanotia.Units.WattHour EBatteryDischargeW { get { var value = GetU32<Quanotia.Units.WattHour>(74, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }

        // Battery discharge energy day
        public Quanotia.Units.WattHour EdischargeDayW { get { var value = GetU16<Quanotia.Units.WattHour>(78, 0.1M * Quanotia.Units.WattHour.Kilo); return value;  } }
        public ushort Reserved0XB0BB { get { var value = GetU16(80); return value;  } }

        // Safety Country
        public Quanotia.Contracts.Telemetry.Country SafetyCountryW { get { var value = (Quanotia.Contracts.Telemetry.Country)(byte)GetU16(82); return value;  } }

        // ISO Limit for PV (RW)
        public Quanotia.Units.Ohm LIsoLimit { get { var value = GetU16<Quanotia.Units.Ohm>(84, 10 * Quanotia.Units.Ohm.Kilo); return value;  } }
        public Quanotia.Contracts.Telemetry.VRTMode VRT { get { var value = (Quanotia.Contracts.Telemetry.VRTMode)GetU16(86); return value;  } }
        public bool Reserved0xB0BF { get { var value = GetBool<int>(GetU16(88), 1, 0, false); return value;  } }
        public System.TimeSpan BurnInResetTime { get { var value = GetU16(92, TimeSpan.FromMinutes(1.000000d)); return value;  } }
        public Quanotia.Units.Volt PVStartVoltage { get { var value = GetU16<Quanotia.Units.Volt>(94, Quanotia.Units.Volt.Deci); return value;  } }

        // (RW) Enable MPPT4 for ShadowFixSetting
        public bool LEnableMPPT4Shadow { get { var value = GetBool<int>(GetU16(96), 1, 0, false); return value;  } }
        public bool LBackUpEnable { get { var value = GetBool<int>(GetU16(98), 1, 0, true); return value;  } }
        public bool LAutoStartBackup { get { var value = GetBool<int>(GetU16(100), 1, 0, true); return value;  } }
        public Quanotia.Contracts.Telemetry.GridWaveQualityLevelCheck LGridWaveCheckLevel { get { var value = (Quanotia.Contracts.Telemetry.GridWaveQualityLevelCheck)(byte)GetU16(102); return value;  } }
        public bool Reserved0xB0C7 { get { var value = GetBool<int>(GetU16(104), 1, 0, true); return value;  } }
        public System.TimeSpan BackupStartDly { get { var value = GetU16(106, TimeSpan.FromMilliseconds(1.000000d)); return value;  } }
        public Quanotia.Contracts.Telemetry.UpsStdVoltType UpsStdVoltTypeL { get { var value = (Quanotia.Contracts.Telemetry.UpsStdVoltType)GetU16(108); return value;  } }
        public ushort Reserved0xB0CA { get { var value = GetU16(110); return value;  } }
        public bool Reserved0xB0CB { get { var value = GetBool<int>(GetU16(112), 1, 0, false); return value;  } }
        public System.TimeSpan Reserved0xB0CC { get { var value = GetU16(114, TimeSpan.FromSeconds(1.000000d)); return value;  } }
        public bool Reserved0xB0CD { get { var value = GetBool<int>(GetU16(116), 0, 1, true); return value;  } }
        public ushort Reserved0xB0CE { get { var value = GetU16(118); return value;  } }
        public ushort DerateRateVDE { get { var value = GetU16(120); return value;  } }

        // When three phase is enabled, this can allow unbalanced output.
        public bool ThreePhaseUnbalancedOutput { get { var value = GetBool<int>(GetU16(122), 1, 0, false); return value;  } }
        public bool Reserved0xB0D1 { get { var value = GetBool<int>(GetU16(124), 1, 0, true); return value;  } }
        public bool HighImpMode { get { var value = GetBool<int>(GetU16(126), 1, 0, false); return value;  } }
    }
}
