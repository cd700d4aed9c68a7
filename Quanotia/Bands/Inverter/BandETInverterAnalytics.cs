using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

#pragma warning disable 1591

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    ///     <para>Nominal	Band Size: 48</para>
    ///     <para>This is a generated class based on its Band specification in a JSON csv findable as InverterV19As4791.AnalyticsBandA</para>
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandETInverterAnalytics : DataBackedBand
    {
        public BandETInverterAnalytics() : base(BandForge.GetMetadataFor<BandETInverterAnalytics>())
        {
        }

        public BandETInverterAnalytics(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandETInverterAnalytics>())
        {
        }

        public BandETInverterAnalytics(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandETInverterAnalytics>())
        {
        }

        /// <summary>
        /// The Max Grid Frequency within the last minute
        /// </summary>
        public Frequency MaxGridFreqWithin1Min => GetU16<Frequency>(0, Frequency.Centi);
        /// <summary>
        /// The Min Grid Frequency within the last minute
        /// </summary>
        public Frequency MinGridFreqWithin1Min => GetU16<Frequency>(2, Frequency.Centi);

        /// <summary>
        /// The Max Grid voltage for L1 within the last minute
        /// </summary>
        public Volt MaxGridVoltageWithin1MinL1 => GetU16<Volt>(4, Volt.Deci);
        /// <summary>
        /// The Min Grid voltage for L1 within the last minute
        /// </summary>
        public Volt MinGridVoltageWithin1MinL1 => GetU16<Volt>(6, Volt.Deci);
        /// <summary>
        /// The Max Grid voltage for L2 within the last minute
        /// </summary>
        public Volt MaxGridVoltageWithin1MinL2 => GetU16<Volt>(8, Volt.Deci);
        /// <summary>
        /// The Min Grid voltage for L2 within the last minute
        /// </summary>
        public Volt MinGridVoltageWithin1MinL2 => GetU16<Volt>(10, Volt.Deci);
        /// <summary>
        /// The Max Grid voltage for L3 within the last minute
        /// </summary>
        public Volt MaxGridVoltageWithin1MinL3 => GetU16<Volt>(12, Volt.Deci);
        /// <summary>
        /// The Min Grid voltage for L3 within the last minute
        /// </summary>
        public Volt MinGridVoltageWithin1MinL3 => GetU16<Volt>(14, Volt.Deci);

        /// <summary>
        /// The Max Backup power for L1 within the last minute
        /// </summary>
        public Watt MaxBackupPowerWithin1MinL1 => GetU32<Watt>(16, Watt.Unit);
        /// <summary>
        /// The Max Backup power for L2 within the last minute
        /// </summary>
        public Watt MaxBackupPowerWithin1MinL2 => GetU32<Watt>(20, Watt.Unit);
        /// <summary>
        /// The Max Backup power for L3 within the last minute
        /// </summary>
        public Watt MaxBackupPowerWithin1MinL3 => GetU32<Watt>(24, Watt.Unit);
        /// <summary>
        /// The Max Backup power for all three phases within the last minute
        /// </summary>
        public Watt MaxBackupPowerWithin1MinTotal => GetU32<Watt>(28, Watt.Unit);

        /// <summary>
        /// When the inverter HVRT trip, the inverter record increase the event times every 2 seconds,
        /// it will plus 1 each 2 seconds
        /// </summary>
        public UInt16 GridHvrtEventTimes => GetU16(32);
        /// <summary>
        /// When the inverter LVRT trip, the inverter record increase the event times every 2 seconds,
        /// it will plus 1 each 2 seconds
        /// </summary>
        public UInt16 GridLvrtEventTimes => GetU16(34);

        public UInt32 InvErrorMsgRecordForEms => GetU32(36);
        public UInt32 InvWarningCodeRecordForEms => GetU32(40);
        public UInt32 InvCpldWarningRecordForEms => GetU32(44);
    }
}
