using System;
using System.Linq;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Bands.Inverter;
using Quanotia.Bands.Batteries;
using Quanotia.Contracts.Telemetry;
using Quanotia.Utils;


#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // The variable is assigned but its value is never used

namespace Quanotia.Bands
{
    /// <summary>
    /// Class used to immortalises various DataBackedBands
    /// </summary>
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public static class BandForge
    {
        /// <summary>
        /// Lookup metadata based on type of parsed band
        /// </summary>
        /// <typeparam name="TBand"></typeparam>
        /// <returns></returns>
        public static BandMetadata GetMetadataFor<TBand>() where TBand: DataBackedBand => GetMetadataForBand(typeof(TBand).Name);

        /// <summary>
        /// Lookup metadata based on band name.
        /// </summary>
        /// <param name="bandName"></param>
        /// <returns></returns>
        public static BandMetadata? GetMetadataForBandOrNull(string bandName)
        {
            switch (bandName)
            {
                case nameof(BandSGInverterData):
                    return new BandMetadata(typeof(BandSGInverterData), s => DataBackedBand.CreateBand<BandSGInverterData>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterData>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 4097, 122, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterIsolation):
                    return new BandMetadata(typeof(BandSGInverterIsolation), s => DataBackedBand.CreateBand<BandSGInverterIsolation>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterIsolation>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 7937, 2, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterData):
                    return new BandMetadata(typeof(BandSGMeterData), s => DataBackedBand.CreateBand<BandSGMeterData>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterData>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 8712, 220, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGEMSStatus):
                    return new BandMetadata(typeof(BandSGEMSStatus), s => DataBackedBand.CreateBand<BandSGEMSStatus>(s), (f, i) => f.RehydrateFrameFor<BandSGEMSStatus>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 0, 4, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterPowerSystem):
                    return new BandMetadata(typeof(BandSGInverterPowerSystem), s => DataBackedBand.CreateBand<BandSGInverterPowerSystem>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterPowerSystem>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 4864, 100, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterAnalytics):
                    return new BandMetadata(typeof(BandSGInverterAnalytics), s => DataBackedBand.CreateBand<BandSGInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterAnalytics>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 28928, 84, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterBooleans):
                    return new BandMetadata(typeof(BandSGInverterBooleans), s => DataBackedBand.CreateBand<BandSGInverterBooleans>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterBooleans>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 29440, 4, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterVRT):
                    return new BandMetadata(typeof(BandSGInverterVRT), s => DataBackedBand.CreateBand<BandSGInverterVRT>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterVRT>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 30208, 6, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterWarningInfo):
                    return new BandMetadata(typeof(BandSGInverterWarningInfo), s => DataBackedBand.CreateBand<BandSGInverterWarningInfo>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterWarningInfo>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 46080, 66, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterRebootReason):
                    return new BandMetadata(typeof(BandSGInverterRebootReason), s => DataBackedBand.CreateBand<BandSGInverterRebootReason>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterRebootReason>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 0, 60, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGFirmware):
                    return new BandMetadata(typeof(BandSGFirmware), s => DataBackedBand.CreateBand<BandSGFirmware>(s), (f, i) => f.RehydrateFrameFor<BandSGFirmware>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 0, 50, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterStatus):
                    return new BandMetadata(typeof(BandSGMeterStatus), s => DataBackedBand.CreateBand<BandSGMeterStatus>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterStatus>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 8960, 4, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterCommsStats):
                    return new BandMetadata(typeof(BandSGMeterCommsStats), s => DataBackedBand.CreateBand<BandSGMeterCommsStats>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterCommsStats>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 9216, 20, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterData3P):
                    return new BandMetadata(typeof(BandSGMeterData3P), s => DataBackedBand.CreateBand<BandSGMeterData3P>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterData3P>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 14336, 76, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterWindowed3P):
                    return new BandMetadata(typeof(BandSGMeterWindowed3P), s => DataBackedBand.CreateBand<BandSGMeterWindowed3P>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterWindowed3P>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 13568, 192, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterEnergy3P):
                    return new BandMetadata(typeof(BandSGMeterEnergy3P), s => DataBackedBand.CreateBand<BandSGMeterEnergy3P>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterEnergy3P>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 13824, 32, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterInformation3P):
                    return new BandMetadata(typeof(BandSGMeterInformation3P), s => DataBackedBand.CreateBand<BandSGMeterInformation3P>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterInformation3P>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 8822, 76, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterAnalytics3P):
                    return new BandMetadata(typeof(BandSGInverterAnalytics3P), s => DataBackedBand.CreateBand<BandSGInverterAnalytics3P>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterAnalytics3P>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 28928, 120, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGMeterControl):
                    return new BandMetadata(typeof(BandSGMeterControl), s => DataBackedBand.CreateBand<BandSGMeterControl>(s), (f, i) => f.RehydrateFrameFor<BandSGMeterControl>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 8962, 8, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGCurrentInverterAnalytics):
                    return new BandMetadata(typeof(BandSGCurrentInverterAnalytics), s => DataBackedBand.CreateBand<BandSGCurrentInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandSGCurrentInverterAnalytics>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 28970, 12, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandSGInverterCountInfo):
                    return new BandMetadata(typeof(BandSGInverterCountInfo), s => DataBackedBand.CreateBand<BandSGInverterCountInfo>(s), (f, i) => f.RehydrateFrameFor<BandSGInverterCountInfo>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 30211, 4, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandTGTInverterAnalytics):
                    return new BandMetadata(typeof(BandTGTInverterAnalytics), s => DataBackedBand.CreateBand<BandTGTInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandTGTInverterAnalytics>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 28928, 120, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandTGTMeterData):
                    return new BandMetadata(typeof(BandTGTMeterData), s => DataBackedBand.CreateBand<BandTGTMeterData>(s), (f, i) => f.RehydrateFrameFor<BandTGTMeterData>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 14336, 76, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandTGTMeterWindowed):
                    return new BandMetadata(typeof(BandTGTMeterWindowed), s => DataBackedBand.CreateBand<BandTGTMeterWindowed>(s), (f, i) => f.RehydrateFrameFor<BandTGTMeterWindowed>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 13568, 192, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandTGTMeterEnergy):
                    return new BandMetadata(typeof(BandTGTMeterEnergy), s => DataBackedBand.CreateBand<BandTGTMeterEnergy>(s), (f, i) => f.RehydrateFrameFor<BandTGTMeterEnergy>(i), 0, BandReadMethod.ModbusRegister, "0", 0, 13824, 32, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandESA):
                    return new BandMetadata(typeof(BandESA), s => DataBackedBand.CreateBand<BandESA>(s), (f, i) => f.RehydrateFrameFor<BandESA>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 512, 88, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandESB):
                    return new BandMetadata(typeof(BandESB), s => DataBackedBand.CreateBand<BandESB>(s), (f, i) => f.RehydrateFrameFor<BandESB>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1280, 156, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESC):
                    return new BandMetadata(typeof(BandESC), s => DataBackedBand.CreateBand<BandESC>(s), (f, i) => f.RehydrateFrameFor<BandESC>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1360, 168, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESD):
                    return new BandMetadata(typeof(BandESD), s => DataBackedBand.CreateBand<BandESD>(s), (f, i) => f.RehydrateFrameFor<BandESD>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1793, 32, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESE):
                    return new BandMetadata(typeof(BandESE), s => DataBackedBand.CreateBand<BandESE>(s), (f, i) => f.RehydrateFrameFor<BandESE>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 24576, 58, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESF):
                    return new BandMetadata(typeof(BandESF), s => DataBackedBand.CreateBand<BandESF>(s), (f, i) => f.RehydrateFrameFor<BandESF>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 28928, 50, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESG):
                    return new BandMetadata(typeof(BandESG), s => DataBackedBand.CreateBand<BandESG>(s), (f, i) => f.RehydrateFrameFor<BandESG>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 16, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESH):
                    return new BandMetadata(typeof(BandESH), s => DataBackedBand.CreateBand<BandESH>(s), (f, i) => f.RehydrateFrameFor<BandESH>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 0, 12, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESI):
                    return new BandMetadata(typeof(BandESI), s => DataBackedBand.CreateBand<BandESI>(s), (f, i) => f.RehydrateFrameFor<BandESI>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 256, 4, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESJ):
                    return new BandMetadata(typeof(BandESJ), s => DataBackedBand.CreateBand<BandESJ>(s), (f, i) => f.RehydrateFrameFor<BandESJ>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1920, 32, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESEco):
                    return new BandMetadata(typeof(BandESEco), s => DataBackedBand.CreateBand<BandESEco>(s), (f, i) => f.RehydrateFrameFor<BandESEco>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1792, 2, 2, Endianness.Big, false, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESFallback):
                    return new BandMetadata(typeof(BandESFallback), s => DataBackedBand.CreateBand<BandESFallback>(s), (f, i) => f.RehydrateFrameFor<BandESFallback>(i), 247, BandReadMethod.Other, "0002", 0, 0, 77, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(30));
                case nameof(BandESFallbackMinimal):
                    return new BandMetadata(typeof(BandESFallbackMinimal), s => DataBackedBand.CreateBand<BandESFallbackMinimal>(s), (f, i) => f.RehydrateFrameFor<BandESFallbackMinimal>(i), 247, BandReadMethod.Other, "0002", 0, 0, 64, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(30));
                case nameof(BandESGridSafety):
                    return new BandMetadata(typeof(BandESGridSafety), s => DataBackedBand.CreateBand<BandESGridSafety>(s), (f, i) => f.RehydrateFrameFor<BandESGridSafety>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45400, 220, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESLed):
                    return new BandMetadata(typeof(BandESLed), s => DataBackedBand.CreateBand<BandESLed>(s), (f, i) => f.RehydrateFrameFor<BandESLed>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1536, 2, 2, Endianness.Big, false, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESC10):
                    return new BandMetadata(typeof(BandESC10), s => DataBackedBand.CreateBand<BandESC10>(s), (f, i) => f.RehydrateFrameFor<BandESC10>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1444, 10, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESGridStatus):
                    return new BandMetadata(typeof(BandESGridStatus), s => DataBackedBand.CreateBand<BandESGridStatus>(s), (f, i) => f.RehydrateFrameFor<BandESGridStatus>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35250, 24, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESC12):
                    return new BandMetadata(typeof(BandESC12), s => DataBackedBand.CreateBand<BandESC12>(s), (f, i) => f.RehydrateFrameFor<BandESC12>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1360, 178, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESF12):
                    return new BandMetadata(typeof(BandESF12), s => DataBackedBand.CreateBand<BandESF12>(s), (f, i) => f.RehydrateFrameFor<BandESF12>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 28928, 56, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESGridSafety12):
                    return new BandMetadata(typeof(BandESGridSafety12), s => DataBackedBand.CreateBand<BandESGridSafety12>(s), (f, i) => f.RehydrateFrameFor<BandESGridSafety12>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45400, 226, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESK):
                    return new BandMetadata(typeof(BandESK), s => DataBackedBand.CreateBand<BandESK>(s), (f, i) => f.RehydrateFrameFor<BandESK>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 1952, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESL):
                    return new BandMetadata(typeof(BandESL), s => DataBackedBand.CreateBand<BandESL>(s), (f, i) => f.RehydrateFrameFor<BandESL>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45200, 134, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(90), NodaTime.Duration.FromSeconds(60));
                case nameof(BandESM):
                    return new BandMetadata(typeof(BandESM), s => DataBackedBand.CreateBand<BandESM>(s), (f, i) => f.RehydrateFrameFor<BandESM>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47010, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(90), NodaTime.Duration.FromSeconds(60));
                case nameof(BandESN):
                    return new BandMetadata(typeof(BandESN), s => DataBackedBand.CreateBand<BandESN>(s), (f, i) => f.RehydrateFrameFor<BandESN>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47015, 4, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(90), NodaTime.Duration.FromSeconds(60));
                case nameof(BandESR):
                    return new BandMetadata(typeof(BandESR), s => DataBackedBand.CreateBand<BandESR>(s), (f, i) => f.RehydrateFrameFor<BandESR>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 29958, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESGridSafetyB):
                    return new BandMetadata(typeof(BandESGridSafetyB), s => DataBackedBand.CreateBand<BandESGridSafetyB>(s), (f, i) => f.RehydrateFrameFor<BandESGridSafetyB>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45520, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESInverterAnalytics):
                    return new BandMetadata(typeof(BandESInverterAnalytics), s => DataBackedBand.CreateBand<BandESInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandESInverterAnalytics>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35268, 48, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESO):
                    return new BandMetadata(typeof(BandESO), s => DataBackedBand.CreateBand<BandESO>(s), (f, i) => f.RehydrateFrameFor<BandESO>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 36044, 2, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESP):
                    return new BandMetadata(typeof(BandESP), s => DataBackedBand.CreateBand<BandESP>(s), (f, i) => f.RehydrateFrameFor<BandESP>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47400, 48, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandESGInverterRunningData):
                    return new BandMetadata(typeof(BandESGInverterRunningData), s => DataBackedBand.CreateBand<BandESGInverterRunningData>(s), (f, i) => f.RehydrateFrameFor<BandESGInverterRunningData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 35100, 244, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESGInverterAnalytics):
                    return new BandMetadata(typeof(BandESGInverterAnalytics), s => DataBackedBand.CreateBand<BandESGInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandESGInverterAnalytics>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 35250, 84, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(12000), NodaTime.Duration.FromSeconds(12000), NodaTime.Duration.FromSeconds(6000));
                case nameof(BandESGMeterData):
                    return new BandMetadata(typeof(BandESGMeterData), s => DataBackedBand.CreateBand<BandESGMeterData>(s), (f, i) => f.RehydrateFrameFor<BandESGMeterData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 36000, 116, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(12000), NodaTime.Duration.FromSeconds(12000), NodaTime.Duration.FromSeconds(6000));
                case nameof(BandESGMeterEnergy):
                    return new BandMetadata(typeof(BandESGMeterEnergy), s => DataBackedBand.CreateBand<BandESGMeterEnergy>(s), (f, i) => f.RehydrateFrameFor<BandESGMeterEnergy>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 36092, 64, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120000), NodaTime.Duration.FromSeconds(120000), NodaTime.Duration.FromSeconds(60000));
                case nameof(BandESGInverterBMS):
                    return new BandMetadata(typeof(BandESGInverterBMS), s => DataBackedBand.CreateBand<BandESGInverterBMS>(s), (f, i) => f.RehydrateFrameFor<BandESGInverterBMS>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 37000, 112, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(12000), NodaTime.Duration.FromSeconds(12000), NodaTime.Duration.FromSeconds(6000));
                case nameof(BandESGPeripherals):
                    return new BandMetadata(typeof(BandESGPeripherals), s => DataBackedBand.CreateBand<BandESGPeripherals>(s), (f, i) => f.RehydrateFrameFor<BandESGPeripherals>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 47013, 54, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120000), NodaTime.Duration.FromSeconds(120000), NodaTime.Duration.FromSeconds(60000));
                case nameof(BandESGBattControl):
                    return new BandMetadata(typeof(BandESGBattControl), s => DataBackedBand.CreateBand<BandESGBattControl>(s), (f, i) => f.RehydrateFrameFor<BandESGBattControl>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 47900, 36, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(20000), NodaTime.Duration.FromSeconds(20000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandESHGridInfo):
                    return new BandMetadata(typeof(BandESHGridInfo), s => DataBackedBand.CreateBand<BandESHGridInfo>(s), (f, i) => f.RehydrateFrameFor<BandESHGridInfo>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 0, 12, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESGRtcClock):
                    return new BandMetadata(typeof(BandESGRtcClock), s => DataBackedBand.CreateBand<BandESGRtcClock>(s), (f, i) => f.RehydrateFrameFor<BandESGRtcClock>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESIInvPowSettings):
                    return new BandMetadata(typeof(BandESIInvPowSettings), s => DataBackedBand.CreateBand<BandESIInvPowSettings>(s), (f, i) => f.RehydrateFrameFor<BandESIInvPowSettings>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 256, 4, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESBHybridInv):
                    return new BandMetadata(typeof(BandESBHybridInv), s => DataBackedBand.CreateBand<BandESBHybridInv>(s), (f, i) => f.RehydrateFrameFor<BandESBHybridInv>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 1280, 156, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESCSettingRegister):
                    return new BandMetadata(typeof(BandESCSettingRegister), s => DataBackedBand.CreateBand<BandESCSettingRegister>(s), (f, i) => f.RehydrateFrameFor<BandESCSettingRegister>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 1360, 178, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESDSchedules):
                    return new BandMetadata(typeof(BandESDSchedules), s => DataBackedBand.CreateBand<BandESDSchedules>(s), (f, i) => f.RehydrateFrameFor<BandESDSchedules>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 1792, 34, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESJBmsSettings):
                    return new BandMetadata(typeof(BandESJBmsSettings), s => DataBackedBand.CreateBand<BandESJBmsSettings>(s), (f, i) => f.RehydrateFrameFor<BandESJBmsSettings>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 1920, 32, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESKBattChgSettings):
                    return new BandMetadata(typeof(BandESKBattChgSettings), s => DataBackedBand.CreateBand<BandESKBattChgSettings>(s), (f, i) => f.RehydrateFrameFor<BandESKBattChgSettings>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 1952, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESEMeterData):
                    return new BandMetadata(typeof(BandESEMeterData), s => DataBackedBand.CreateBand<BandESEMeterData>(s), (f, i) => f.RehydrateFrameFor<BandESEMeterData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 24576, 58, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESFConrtySpecific):
                    return new BandMetadata(typeof(BandESFConrtySpecific), s => DataBackedBand.CreateBand<BandESFConrtySpecific>(s), (f, i) => f.RehydrateFrameFor<BandESFConrtySpecific>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 28928, 56, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandInverterAnalytics):
                    return new BandMetadata(typeof(BandInverterAnalytics), s => DataBackedBand.CreateBand<BandInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandInverterAnalytics>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 35268, 48, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESLDeviceInfo):
                    return new BandMetadata(typeof(BandESLDeviceInfo), s => DataBackedBand.CreateBand<BandESLDeviceInfo>(s), (f, i) => f.RehydrateFrameFor<BandESLDeviceInfo>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 45203, 128, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESMDred):
                    return new BandMetadata(typeof(BandESMDred), s => DataBackedBand.CreateBand<BandESMDred>(s), (f, i) => f.RehydrateFrameFor<BandESMDred>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 47007, 8, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESNMeterSettings):
                    return new BandMetadata(typeof(BandESNMeterSettings), s => DataBackedBand.CreateBand<BandESNMeterSettings>(s), (f, i) => f.RehydrateFrameFor<BandESNMeterSettings>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 47015, 44, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESPTotalEnergy):
                    return new BandMetadata(typeof(BandESPTotalEnergy), s => DataBackedBand.CreateBand<BandESPTotalEnergy>(s), (f, i) => f.RehydrateFrameFor<BandESPTotalEnergy>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 47400, 48, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandESRHWFeedPower):
                    return new BandMetadata(typeof(BandESRHWFeedPower), s => DataBackedBand.CreateBand<BandESRHWFeedPower>(s), (f, i) => f.RehydrateFrameFor<BandESRHWFeedPower>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 29958, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandGridSafetyB):
                    return new BandMetadata(typeof(BandGridSafetyB), s => DataBackedBand.CreateBand<BandGridSafetyB>(s), (f, i) => f.RehydrateFrameFor<BandGridSafetyB>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 45520, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PAdditionalBMSSettings):
                    return new BandMetadata(typeof(BandEH1PAdditionalBMSSettings), s => DataBackedBand.CreateBand<BandEH1PAdditionalBMSSettings>(s), (f, i) => f.RehydrateFrameFor<BandEH1PAdditionalBMSSettings>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 34346, 4, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PAFCISettings):
                    return new BandMetadata(typeof(BandEH1PAFCISettings), s => DataBackedBand.CreateBand<BandEH1PAFCISettings>(s), (f, i) => f.RehydrateFrameFor<BandEH1PAFCISettings>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 34240, 6, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterAC):
                    return new BandMetadata(typeof(BandEH1PInverterAC), s => DataBackedBand.CreateBand<BandEH1PInverterAC>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterAC>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33070, 80, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterACP):
                    return new BandMetadata(typeof(BandEH1PInverterACP), s => DataBackedBand.CreateBand<BandEH1PInverterACP>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterACP>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33512, 36, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterDC):
                    return new BandMetadata(typeof(BandEH1PInverterDC), s => DataBackedBand.CreateBand<BandEH1PInverterDC>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterDC>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33049, 20, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterEquipmentFault):
                    return new BandMetadata(typeof(BandEH1PInverterEquipmentFault), s => DataBackedBand.CreateBand<BandEH1PInverterEquipmentFault>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterEquipmentFault>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33510, 2, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterLoadEnergy):
                    return new BandMetadata(typeof(BandEH1PInverterLoadEnergy), s => DataBackedBand.CreateBand<BandEH1PInverterLoadEnergy>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterLoadEnergy>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33580, 36, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterProt):
                    return new BandMetadata(typeof(BandEH1PInverterProt), s => DataBackedBand.CreateBand<BandEH1PInverterProt>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterProt>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33215, 4, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterRunningData1):
                    return new BandMetadata(typeof(BandEH1PInverterRunningData1), s => DataBackedBand.CreateBand<BandEH1PInverterRunningData1>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterRunningData1>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33022, 50, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PMeterData):
                    return new BandMetadata(typeof(BandEH1PMeterData), s => DataBackedBand.CreateBand<BandEH1PMeterData>(s), (f, i) => f.RehydrateFrameFor<BandEH1PMeterData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33251, 88, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandEH1PInverterRunningData2):
                    return new BandMetadata(typeof(BandEH1PInverterRunningData2), s => DataBackedBand.CreateBand<BandEH1PInverterRunningData2>(s), (f, i) => f.RehydrateFrameFor<BandEH1PInverterRunningData2>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33110, 160, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterInfo):
                    return new BandMetadata(typeof(BandH2InverterInfo), s => DataBackedBand.CreateBand<BandH2InverterInfo>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterInfo>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 36608, 56, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterRunningData1):
                    return new BandMetadata(typeof(BandH2InverterRunningData1), s => DataBackedBand.CreateBand<BandH2InverterRunningData1>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterRunningData1>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16384, 68, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterSettingData):
                    return new BandMetadata(typeof(BandH2InverterSettingData), s => DataBackedBand.CreateBand<BandH2InverterSettingData>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterSettingData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16418, 30, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterRunningData2):
                    return new BandMetadata(typeof(BandH2InverterRunningData2), s => DataBackedBand.CreateBand<BandH2InverterRunningData2>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterRunningData2>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16433, 72, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterRunningData3):
                    return new BandMetadata(typeof(BandH2InverterRunningData3), s => DataBackedBand.CreateBand<BandH2InverterRunningData3>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterRunningData3>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16469, 54, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterPVData):
                    return new BandMetadata(typeof(BandH2InverterPVData), s => DataBackedBand.CreateBand<BandH2InverterPVData>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterPVData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16497, 18, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterMeterData):
                    return new BandMetadata(typeof(BandH2InverterMeterData), s => DataBackedBand.CreateBand<BandH2InverterMeterData>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterMeterData>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16525, 16, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterRunningData4):
                    return new BandMetadata(typeof(BandH2InverterRunningData4), s => DataBackedBand.CreateBand<BandH2InverterRunningData4>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterRunningData4>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16544, 46, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterEnergyData1):
                    return new BandMetadata(typeof(BandH2InverterEnergyData1), s => DataBackedBand.CreateBand<BandH2InverterEnergyData1>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterEnergyData1>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16572, 134, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterEnergyData2):
                    return new BandMetadata(typeof(BandH2InverterEnergyData2), s => DataBackedBand.CreateBand<BandH2InverterEnergyData2>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterEnergyData2>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 16711, 160, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterSettings4W):
                    return new BandMetadata(typeof(BandH2InverterSettings4W), s => DataBackedBand.CreateBand<BandH2InverterSettings4W>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterSettings4W>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 32768, 58, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterSettings8W):
                    return new BandMetadata(typeof(BandH2InverterSettings8W), s => DataBackedBand.CreateBand<BandH2InverterSettings8W>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterSettings8W>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 18436, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterSettings9W):
                    return new BandMetadata(typeof(BandH2InverterSettings9W), s => DataBackedBand.CreateBand<BandH2InverterSettings9W>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterSettings9W>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 33557, 16, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterSettings10W):
                    return new BandMetadata(typeof(BandH2InverterSettings10W), s => DataBackedBand.CreateBand<BandH2InverterSettings10W>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterSettings10W>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 14052, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandH2InverterBat2Data):
                    return new BandMetadata(typeof(BandH2InverterBat2Data), s => DataBackedBand.CreateBand<BandH2InverterBat2Data>(s), (f, i) => f.RehydrateFrameFor<BandH2InverterBat2Data>(i), 0, BandReadMethod.ModbusRegister, "0001", 0, 20736, 14, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(2000), NodaTime.Duration.FromSeconds(1000));
                case nameof(BandETA):
                    return new BandMetadata(typeof(BandETA), s => DataBackedBand.CreateBand<BandETA>(s), (f, i) => f.RehydrateFrameFor<BandETA>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35000, 66, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandETB):
                    return new BandMetadata(typeof(BandETB), s => DataBackedBand.CreateBand<BandETB>(s), (f, i) => f.RehydrateFrameFor<BandETB>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35100, 244, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETC):
                    return new BandMetadata(typeof(BandETC), s => DataBackedBand.CreateBand<BandETC>(s), (f, i) => f.RehydrateFrameFor<BandETC>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 36000, 90, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETD):
                    return new BandMetadata(typeof(BandETD), s => DataBackedBand.CreateBand<BandETD>(s), (f, i) => f.RehydrateFrameFor<BandETD>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 37000, 28, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETE):
                    return new BandMetadata(typeof(BandETE), s => DataBackedBand.CreateBand<BandETE>(s), (f, i) => f.RehydrateFrameFor<BandETE>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45200, 134, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETF):
                    return new BandMetadata(typeof(BandETF), s => DataBackedBand.CreateBand<BandETF>(s), (f, i) => f.RehydrateFrameFor<BandETF>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45350, 20, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETG):
                    return new BandMetadata(typeof(BandETG), s => DataBackedBand.CreateBand<BandETG>(s), (f, i) => f.RehydrateFrameFor<BandETG>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45400, 220, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETH):
                    return new BandMetadata(typeof(BandETH), s => DataBackedBand.CreateBand<BandETH>(s), (f, i) => f.RehydrateFrameFor<BandETH>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47000, 30, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETI):
                    return new BandMetadata(typeof(BandETI), s => DataBackedBand.CreateBand<BandETI>(s), (f, i) => f.RehydrateFrameFor<BandETI>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47500, 78, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETJ):
                    return new BandMetadata(typeof(BandETJ), s => DataBackedBand.CreateBand<BandETJ>(s), (f, i) => f.RehydrateFrameFor<BandETJ>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47900, 32, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETK):
                    return new BandMetadata(typeof(BandETK), s => DataBackedBand.CreateBand<BandETK>(s), (f, i) => f.RehydrateFrameFor<BandETK>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45127, 14, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETG14):
                    return new BandMetadata(typeof(BandETG14), s => DataBackedBand.CreateBand<BandETG14>(s), (f, i) => f.RehydrateFrameFor<BandETG14>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45400, 226, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETL):
                    return new BandMetadata(typeof(BandETL), s => DataBackedBand.CreateBand<BandETL>(s), (f, i) => f.RehydrateFrameFor<BandETL>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47400, 48, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETR):
                    return new BandMetadata(typeof(BandETR), s => DataBackedBand.CreateBand<BandETR>(s), (f, i) => f.RehydrateFrameFor<BandETR>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47599, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETGridSafetyB):
                    return new BandMetadata(typeof(BandETGridSafetyB), s => DataBackedBand.CreateBand<BandETGridSafetyB>(s), (f, i) => f.RehydrateFrameFor<BandETGridSafetyB>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45520, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETH19):
                    return new BandMetadata(typeof(BandETH19), s => DataBackedBand.CreateBand<BandETH19>(s), (f, i) => f.RehydrateFrameFor<BandETH19>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47000, 80, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETInverterAnalytics):
                    return new BandMetadata(typeof(BandETInverterAnalytics), s => DataBackedBand.CreateBand<BandETInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandETInverterAnalytics>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35268, 48, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETGridStatus):
                    return new BandMetadata(typeof(BandETGridStatus), s => DataBackedBand.CreateBand<BandETGridStatus>(s), (f, i) => f.RehydrateFrameFor<BandETGridStatus>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35250, 24, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETC19):
                    return new BandMetadata(typeof(BandETC19), s => DataBackedBand.CreateBand<BandETC19>(s), (f, i) => f.RehydrateFrameFor<BandETC19>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 36000, 116, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandETS):
                    return new BandMetadata(typeof(BandETS), s => DataBackedBand.CreateBand<BandETS>(s), (f, i) => f.RehydrateFrameFor<BandETS>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47601, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHA):
                    return new BandMetadata(typeof(BandBHA), s => DataBackedBand.CreateBand<BandBHA>(s), (f, i) => f.RehydrateFrameFor<BandBHA>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35000, 66, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300), NodaTime.Duration.FromSeconds(300));
                case nameof(BandBHB):
                    return new BandMetadata(typeof(BandBHB), s => DataBackedBand.CreateBand<BandBHB>(s), (f, i) => f.RehydrateFrameFor<BandBHB>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35100, 244, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHC):
                    return new BandMetadata(typeof(BandBHC), s => DataBackedBand.CreateBand<BandBHC>(s), (f, i) => f.RehydrateFrameFor<BandBHC>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 36000, 90, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHD):
                    return new BandMetadata(typeof(BandBHD), s => DataBackedBand.CreateBand<BandBHD>(s), (f, i) => f.RehydrateFrameFor<BandBHD>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 37000, 28, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHE):
                    return new BandMetadata(typeof(BandBHE), s => DataBackedBand.CreateBand<BandBHE>(s), (f, i) => f.RehydrateFrameFor<BandBHE>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45200, 134, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHF):
                    return new BandMetadata(typeof(BandBHF), s => DataBackedBand.CreateBand<BandBHF>(s), (f, i) => f.RehydrateFrameFor<BandBHF>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45350, 20, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHG):
                    return new BandMetadata(typeof(BandBHG), s => DataBackedBand.CreateBand<BandBHG>(s), (f, i) => f.RehydrateFrameFor<BandBHG>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45400, 220, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHH):
                    return new BandMetadata(typeof(BandBHH), s => DataBackedBand.CreateBand<BandBHH>(s), (f, i) => f.RehydrateFrameFor<BandBHH>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47000, 30, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHExtraLed):
                    return new BandMetadata(typeof(BandBHExtraLed), s => DataBackedBand.CreateBand<BandBHExtraLed>(s), (f, i) => f.RehydrateFrameFor<BandBHExtraLed>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47019, 10, 2, Endianness.Big, false, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHI):
                    return new BandMetadata(typeof(BandBHI), s => DataBackedBand.CreateBand<BandBHI>(s), (f, i) => f.RehydrateFrameFor<BandBHI>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47500, 78, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHJ):
                    return new BandMetadata(typeof(BandBHJ), s => DataBackedBand.CreateBand<BandBHJ>(s), (f, i) => f.RehydrateFrameFor<BandBHJ>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47900, 32, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHK):
                    return new BandMetadata(typeof(BandBHK), s => DataBackedBand.CreateBand<BandBHK>(s), (f, i) => f.RehydrateFrameFor<BandBHK>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45127, 14, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHG14):
                    return new BandMetadata(typeof(BandBHG14), s => DataBackedBand.CreateBand<BandBHG14>(s), (f, i) => f.RehydrateFrameFor<BandBHG14>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45400, 226, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHL):
                    return new BandMetadata(typeof(BandBHL), s => DataBackedBand.CreateBand<BandBHL>(s), (f, i) => f.RehydrateFrameFor<BandBHL>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47400, 48, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHR):
                    return new BandMetadata(typeof(BandBHR), s => DataBackedBand.CreateBand<BandBHR>(s), (f, i) => f.RehydrateFrameFor<BandBHR>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47599, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHGridSafetyB):
                    return new BandMetadata(typeof(BandBHGridSafetyB), s => DataBackedBand.CreateBand<BandBHGridSafetyB>(s), (f, i) => f.RehydrateFrameFor<BandBHGridSafetyB>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 45520, 6, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHH19):
                    return new BandMetadata(typeof(BandBHH19), s => DataBackedBand.CreateBand<BandBHH19>(s), (f, i) => f.RehydrateFrameFor<BandBHH19>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47000, 80, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHInverterAnalytics):
                    return new BandMetadata(typeof(BandBHInverterAnalytics), s => DataBackedBand.CreateBand<BandBHInverterAnalytics>(s), (f, i) => f.RehydrateFrameFor<BandBHInverterAnalytics>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35268, 48, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHGridStatus):
                    return new BandMetadata(typeof(BandBHGridStatus), s => DataBackedBand.CreateBand<BandBHGridStatus>(s), (f, i) => f.RehydrateFrameFor<BandBHGridStatus>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 35250, 24, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHC19):
                    return new BandMetadata(typeof(BandBHC19), s => DataBackedBand.CreateBand<BandBHC19>(s), (f, i) => f.RehydrateFrameFor<BandBHC19>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 36000, 116, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandBHS):
                    return new BandMetadata(typeof(BandBHS), s => DataBackedBand.CreateBand<BandBHS>(s), (f, i) => f.RehydrateFrameFor<BandBHS>(i), 247, BandReadMethod.ModbusRegister, "0002", 0, 47601, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(20), NodaTime.Duration.FromSeconds(10));
                case nameof(BandHVEI):
                    return new BandMetadata(typeof(BandHVEI), s => DataBackedBand.CreateBand<BandHVEI>(s), (f, i) => f.RehydrateFrameFor<BandHVEI>(i), 1, BandReadMethod.ModbusRegister, null, 0, 4096, 26, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(600));
                case nameof(BandHVEI10):
                    return new BandMetadata(typeof(BandHVEI10), s => DataBackedBand.CreateBand<BandHVEI10>(s), (f, i) => f.RehydrateFrameFor<BandHVEI10>(i), 1, BandReadMethod.ModbusRegister, null, 0, 4096, 28, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(600));
                case nameof(BandHVRC):
                    return new BandMetadata(typeof(BandHVRC), s => DataBackedBand.CreateBand<BandHVRC>(s), (f, i) => f.RehydrateFrameFor<BandHVRC>(i), 1, BandReadMethod.ModbusRegister, null, 0, 4240, 8, 2, Endianness.Big, false, true, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandHVSI):
                    return new BandMetadata(typeof(BandHVSI), s => DataBackedBand.CreateBand<BandHVSI>(s), (f, i) => f.RehydrateFrameFor<BandHVSI>(i), 1, BandReadMethod.ModbusRegister, null, 0, 4352, 148, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandHVP1):
                    return new BandMetadata(typeof(BandHVP1), s => DataBackedBand.CreateBand<BandHVP1>(s), (f, i) => f.RehydrateFrameFor<BandHVP1>(i), 1, BandReadMethod.ModbusRegister, null, 0, 5120, 192, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandHVP1ModuleVoltage):
                    return new BandMetadata(typeof(BandHVP1ModuleVoltage), s => DataBackedBand.CreateBand<BandHVP1ModuleVoltage>(s), (f, i) => f.RehydrateFrameFor<BandHVP1ModuleVoltage>(i), 1, BandReadMethod.ModbusRegister, null, 0, 5216, 16, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(10));
                case nameof(BandHVP1ModuleTemperature):
                    return new BandMetadata(typeof(BandHVP1ModuleTemperature), s => DataBackedBand.CreateBand<BandHVP1ModuleTemperature>(s), (f, i) => f.RehydrateFrameFor<BandHVP1ModuleTemperature>(i), 1, BandReadMethod.ModbusRegister, null, 0, 5296, 16, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(600));
                case nameof(BandHVP1CellVoltage):
                    return new BandMetadata(typeof(BandHVP1CellVoltage), s => DataBackedBand.CreateBand<BandHVP1CellVoltage>(s), (f, i) => f.RehydrateFrameFor<BandHVP1CellVoltage>(i), 1, BandReadMethod.ModbusRegister, null, 0, 5376, 240, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(600));
                case nameof(BandHVP1CellTemperature):
                    return new BandMetadata(typeof(BandHVP1CellTemperature), s => DataBackedBand.CreateBand<BandHVP1CellTemperature>(s), (f, i) => f.RehydrateFrameFor<BandHVP1CellTemperature>(i), 1, BandReadMethod.ModbusRegister, null, 0, 6144, 240, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(1200), NodaTime.Duration.FromSeconds(600));
                case nameof(BandHVSN1):
                    return new BandMetadata(typeof(BandHVSN1), s => DataBackedBand.CreateBand<BandHVSN1>(s), (f, i) => f.RehydrateFrameFor<BandHVSN1>(i), 1, BandReadMethod.ModbusFile, null, 1, 0, 128, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandHVSN2):
                    return new BandMetadata(typeof(BandHVSN2), s => DataBackedBand.CreateBand<BandHVSN2>(s), (f, i) => f.RehydrateFrameFor<BandHVSN2>(i), 1, BandReadMethod.ModbusFile, null, 1, 64, 128, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandHVFWSize):
                    return new BandMetadata(typeof(BandHVFWSize), s => DataBackedBand.CreateBand<BandHVFWSize>(s), (f, i) => f.RehydrateFrameFor<BandHVFWSize>(i), 1, BandReadMethod.ModbusRegister, null, 0, 3968, 4, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandHVFWCRC):
                    return new BandMetadata(typeof(BandHVFWCRC), s => DataBackedBand.CreateBand<BandHVFWCRC>(s), (f, i) => f.RehydrateFrameFor<BandHVFWCRC>(i), 1, BandReadMethod.ModbusRegister, null, 0, 3970, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandHVFWStart):
                    return new BandMetadata(typeof(BandHVFWStart), s => DataBackedBand.CreateBand<BandHVFWStart>(s), (f, i) => f.RehydrateFrameFor<BandHVFWStart>(i), 1, BandReadMethod.ModbusRegister, null, 0, 3971, 2, 2, Endianness.Big, false, true, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandHVFWState):
                    return new BandMetadata(typeof(BandHVFWState), s => DataBackedBand.CreateBand<BandHVFWState>(s), (f, i) => f.RehydrateFrameFor<BandHVFWState>(i), 1, BandReadMethod.ModbusRegister, null, 0, 3972, 2, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandHVFWBlock):
                    return new BandMetadata(typeof(BandHVFWBlock), s => DataBackedBand.CreateBand<BandHVFWBlock>(s), (f, i) => f.RehydrateFrameFor<BandHVFWBlock>(i), 1, BandReadMethod.ModbusRegister, null, 0, 3973, 132, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(600), NodaTime.Duration.FromSeconds(300));
                case nameof(BandPylonUSModuleAnalogData):
                    return new BandMetadata(typeof(BandPylonUSModuleAnalogData), s => DataBackedBand.CreateBand<BandPylonUSModuleAnalogData>(s), (f, i) => f.RehydrateFrameFor<BandPylonUSModuleAnalogData>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 63, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandPylonUSStackInfo):
                    return new BandMetadata(typeof(BandPylonUSStackInfo), s => DataBackedBand.CreateBand<BandPylonUSStackInfo>(s), (f, i) => f.RehydrateFrameFor<BandPylonUSStackInfo>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 49, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandPylonUSModuleChargeManagement):
                    return new BandMetadata(typeof(BandPylonUSModuleChargeManagement), s => DataBackedBand.CreateBand<BandPylonUSModuleChargeManagement>(s), (f, i) => f.RehydrateFrameFor<BandPylonUSModuleChargeManagement>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 10, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandPylonUSModuleAlarmInfo):
                    return new BandMetadata(typeof(BandPylonUSModuleAlarmInfo), s => DataBackedBand.CreateBand<BandPylonUSModuleAlarmInfo>(s), (f, i) => f.RehydrateFrameFor<BandPylonUSModuleAlarmInfo>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 34, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandPylonUSStackAlarms):
                    return new BandMetadata(typeof(BandPylonUSStackAlarms), s => DataBackedBand.CreateBand<BandPylonUSStackAlarms>(s), (f, i) => f.RehydrateFrameFor<BandPylonUSStackAlarms>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 4, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandPylonUSStackLimits):
                    return new BandMetadata(typeof(BandPylonUSStackLimits), s => DataBackedBand.CreateBand<BandPylonUSStackLimits>(s), (f, i) => f.RehydrateFrameFor<BandPylonUSStackLimits>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 9, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandPylon42_2000):
                    return new BandMetadata(typeof(BandPylon42_2000), s => DataBackedBand.CreateBand<BandPylon42_2000>(s), (f, i) => f.RehydrateFrameFor<BandPylon42_2000>(i), 0, BandReadMethod.Other, null, 0, 0, 55, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon42_3000):
                    return new BandMetadata(typeof(BandPylon42_3000), s => DataBackedBand.CreateBand<BandPylon42_3000>(s), (f, i) => f.RehydrateFrameFor<BandPylon42_3000>(i), 0, BandReadMethod.Other, null, 0, 0, 61, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon42_5000):
                    return new BandMetadata(typeof(BandPylon42_5000), s => DataBackedBand.CreateBand<BandPylon42_5000>(s), (f, i) => f.RehydrateFrameFor<BandPylon42_5000>(i), 0, BandReadMethod.Other, null, 0, 0, 63, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon44):
                    return new BandMetadata(typeof(BandPylon44), s => DataBackedBand.CreateBand<BandPylon44>(s), (f, i) => f.RehydrateFrameFor<BandPylon44>(i), 0, BandReadMethod.Other, null, 0, 0, 32, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon44C):
                    return new BandMetadata(typeof(BandPylon44C), s => DataBackedBand.CreateBand<BandPylon44C>(s), (f, i) => f.RehydrateFrameFor<BandPylon44C>(i), 0, BandReadMethod.Other, null, 0, 0, 33, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon44_5000):
                    return new BandMetadata(typeof(BandPylon44_5000), s => DataBackedBand.CreateBand<BandPylon44_5000>(s), (f, i) => f.RehydrateFrameFor<BandPylon44_5000>(i), 0, BandReadMethod.Other, null, 0, 0, 34, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon47):
                    return new BandMetadata(typeof(BandPylon47), s => DataBackedBand.CreateBand<BandPylon47>(s), (f, i) => f.RehydrateFrameFor<BandPylon47>(i), 0, BandReadMethod.Other, null, 0, 0, 25, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(31536000), NodaTime.Duration.FromSeconds(31535000), NodaTime.Duration.FromSeconds(31535000));
                case nameof(BandPylon4F):
                    return new BandMetadata(typeof(BandPylon4F), s => DataBackedBand.CreateBand<BandPylon4F>(s), (f, i) => f.RehydrateFrameFor<BandPylon4F>(i), 0, BandReadMethod.Other, null, 0, 0, 1, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(31536000), NodaTime.Duration.FromSeconds(31535000), NodaTime.Duration.FromSeconds(31535000));
                case nameof(BandPylon51):
                    return new BandMetadata(typeof(BandPylon51), s => DataBackedBand.CreateBand<BandPylon51>(s), (f, i) => f.RehydrateFrameFor<BandPylon51>(i), 0, BandReadMethod.Other, null, 0, 0, 32, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(31536000), NodaTime.Duration.FromSeconds(31535000), NodaTime.Duration.FromSeconds(31535000));
                case nameof(BandPylon92):
                    return new BandMetadata(typeof(BandPylon92), s => DataBackedBand.CreateBand<BandPylon92>(s), (f, i) => f.RehydrateFrameFor<BandPylon92>(i), 0, BandReadMethod.Other, null, 0, 0, 10, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(120), NodaTime.Duration.FromSeconds(30), NodaTime.Duration.FromSeconds(2));
                case nameof(BandPylon93):
                    return new BandMetadata(typeof(BandPylon93), s => DataBackedBand.CreateBand<BandPylon93>(s), (f, i) => f.RehydrateFrameFor<BandPylon93>(i), 0, BandReadMethod.Other, null, 0, 0, 17, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(31536000), NodaTime.Duration.FromSeconds(31535000), NodaTime.Duration.FromSeconds(31535000));
                case nameof(BandPylon96):
                    return new BandMetadata(typeof(BandPylon96), s => DataBackedBand.CreateBand<BandPylon96>(s), (f, i) => f.RehydrateFrameFor<BandPylon96>(i), 0, BandReadMethod.Other, null, 0, 0, 6, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(31536000), NodaTime.Duration.FromSeconds(31535000), NodaTime.Duration.FromSeconds(31535000));
                case nameof(BandModuleAnalogData):
                    return new BandMetadata(typeof(BandModuleAnalogData), s => DataBackedBand.CreateBand<BandModuleAnalogData>(s), (f, i) => f.RehydrateFrameFor<BandModuleAnalogData>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 65, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandModuleAlarmInfo):
                    return new BandMetadata(typeof(BandModuleAlarmInfo), s => DataBackedBand.CreateBand<BandModuleAlarmInfo>(s), (f, i) => f.RehydrateFrameFor<BandModuleAlarmInfo>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 35, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandStackInfo):
                    return new BandMetadata(typeof(BandStackInfo), s => DataBackedBand.CreateBand<BandStackInfo>(s), (f, i) => f.RehydrateFrameFor<BandStackInfo>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 49, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandStackAlarms):
                    return new BandMetadata(typeof(BandStackAlarms), s => DataBackedBand.CreateBand<BandStackAlarms>(s), (f, i) => f.RehydrateFrameFor<BandStackAlarms>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 4, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandStackLimits):
                    return new BandMetadata(typeof(BandStackLimits), s => DataBackedBand.CreateBand<BandStackLimits>(s), (f, i) => f.RehydrateFrameFor<BandStackLimits>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 9, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandModuleChargeManagement):
                    return new BandMetadata(typeof(BandModuleChargeManagement), s => DataBackedBand.CreateBand<BandModuleChargeManagement>(s), (f, i) => f.RehydrateFrameFor<BandModuleChargeManagement>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1, 10, 1, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandH2BATClusterRegister):
                    return new BandMetadata(typeof(BandH2BATClusterRegister), s => DataBackedBand.CreateBand<BandH2BATClusterRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2BATClusterRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 1301, 82, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandH2BATClusterStatusRegister):
                    return new BandMetadata(typeof(BandH2BATClusterStatusRegister), s => DataBackedBand.CreateBand<BandH2BATClusterStatusRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2BATClusterStatusRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 4501, 62, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandH2AlarmParameterInfoRegister):
                    return new BandMetadata(typeof(BandH2AlarmParameterInfoRegister), s => DataBackedBand.CreateBand<BandH2AlarmParameterInfoRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2AlarmParameterInfoRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 50001, 192, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandH2SystemRunningParameterInfoRegister):
                    return new BandMetadata(typeof(BandH2SystemRunningParameterInfoRegister), s => DataBackedBand.CreateBand<BandH2SystemRunningParameterInfoRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2SystemRunningParameterInfoRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 50301, 30, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(10000));
                case nameof(BandH2TimeInfoRegister):
                    return new BandMetadata(typeof(BandH2TimeInfoRegister), s => DataBackedBand.CreateBand<BandH2TimeInfoRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2TimeInfoRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 50401, 12, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandH2ClusterRelayStatusRegister):
                    return new BandMetadata(typeof(BandH2ClusterRelayStatusRegister), s => DataBackedBand.CreateBand<BandH2ClusterRelayStatusRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2ClusterRelayStatusRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 60101, 16, 2, Endianness.Big, true, false, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                case nameof(BandH2BatteryVersionlRegister):
                    return new BandMetadata(typeof(BandH2BatteryVersionlRegister), s => DataBackedBand.CreateBand<BandH2BatteryVersionlRegister>(s), (f, i) => f.RehydrateFrameFor<BandH2BatteryVersionlRegister>(i), 1, BandReadMethod.ModbusRegister, null, 0, 2, 2, 2, Endianness.Big, true, true, NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(15000), NodaTime.Duration.FromSeconds(5000));
                default:
                    return null;
            }
        }
        public static BandMetadata GetMetadataForBand(string bandName) =>
            GetMetadataForBandOrNull(bandName) ?? throw new NotSupportedException("Unknown Band requested: " + bandName);
    }
}
