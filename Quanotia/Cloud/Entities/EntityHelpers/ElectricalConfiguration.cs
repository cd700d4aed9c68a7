/*
 * Carries one site's electrical and battery configuration as nullable properties, built from JSON
 * by FromJson. Clone makes a copy whose nested settings objects and arrays are copied too, so
 * edits to the copy leave the source untouched. PatchLegacyBatteryInfo fills in whichever side of
 * the battery identity is missing, either the legacy BatteryType or the manufacturer and model
 * pair, and changes the instance in place. Equals compares a chosen subset of properties, so two
 * configurations can be equal while differing in properties it does not read.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using Quanotia.Contracts.Telemetry.SystemStatus;

namespace Cloud.Entities.EntityHelpers
{
    public class ElectricalConfiguration : ICloneable
    {
        /// <summary>
        /// Newtonsoft builds the object through the parameterless constructor before filling
        /// properties. A property absent from the JSON therefore keeps its initializer, which
        /// leaves BackupOn true, while an explicit null in the JSON overwrites it.
        /// </summary>
        public static ElectricalConfiguration FromJson(string json) => JsonConvert.DeserializeObject<ElectricalConfiguration>(json);

        public string SchemaVersion { get; set; }

        /// <summary>
        /// Starts as true on construction; only an explicit assignment, including a null read from
        /// JSON, changes it.
        /// </summary>
        public bool? BackupOn { get; set; } = true;
        public int? GroupEventId { get; set; }
        public int? LimitExportPower { get; set; }
        public bool? IsLimitExportPower { get; set; }
        public int? LimitExportPowerUserValue { get; set; }
        public int? SiteLimit { get; set; }
        public int? GridTieInverterMaxCapacity { get; set; }
        public bool? ShadowScan { get; set; }
        public Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums.Country? SafetyCountry { get; set; }
        public bool? OffGridCharge { get; set; }
        /// <summary>
        /// The Auto charge and discharge settings are copied by Clone but are not read by Equals.
        /// </summary>
        public BattChargeSettings BatteryChargeSettingsAuto { get; set; }
        public BattChargeSettings BatteryDischargeSettingsAuto { get; set; }

        //Custom Battery Settings
        public BattChargeSettings BatteryChargeSettingsCustom { get; set; }
        public BattChargeSettings BatteryDischargeSettingsCustom { get; set; }

        //For battery charge cutoff
        public double? ChargeCurrentOverride { get; set; }

        //For battery discharging limits
        public double? DischargeCurrentOverride { get; set; }

        /// <summary>
        /// The Range attribute is checked only when a DataAnnotations validator runs; the setter
        /// accepts any int, and null passes the range check.
        /// </summary>
        [Range(0, 100)]
        public int? MinimumSoC { get; set; }

        [Range(0, 100)]
        public int? MinimumSoCOffGrid { get; set; }

        /// <summary>
        /// Hidden from debugger variable views, so the value is inspected through SetTime instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _setTime = null;

        /// <summary>
        /// A plain pass-through to _setTime with no conversion or validation; Clone rebuilds its
        /// value separately.
        /// </summary>
        public DateTime? SetTime

        {
            get => _setTime;
            set => _setTime = value;
        }

        public double? PowerFactor { get; set; }

        public bool? FloatSettingsEnable { get; set; }

        /// <summary>
        /// Copied by Clone through BattFloatSettings.Clone, but not compared by Equals.
        /// </summary>
        public BattFloatSettings SetBatteryFloat { get; set; }

        public bool? DredSubscribed { get; set; }
        public int? BatteryCapacity { get; set; }
        /// <summary>
        /// Clone copies both arrays with ToArray; only RelayConnections takes part in Equals.
        /// </summary>
        public bool[] RelayConnections { get; set; }
        public string[] RelayNames { get; set; }

        public bool? IoTConnectionSetup { get; set; }
        public bool? EnableMobileNetwork { get; set; }
        public string MobileNetworkProviderProfile { get; set; }

        //Added for Zigbee upgrade
        public bool? BMSDetected { get; set; }
        public bool? UpdateFirmware { get; set; }

        //Added for Retrofit mode
        public bool? RetrofitMode { get; set; }
        public DateTime? DateTimeUpdated { get; set; }
        public FanMode? fanMode { get; set; }

        public BatteryManufacturer? BatteryManufacturer { get; set; }
        public BatteryModel? BatteryModel { get; set; }
        public BattType? BatteryType { get; set; }

        /// <summary>
        /// MemberwiseClone first copies every property, sharing reference-type members with the
        /// source. The steps below replace the shared settings objects and arrays with copies so
        /// the clone does not alias them. SchemaVersion and MobileNetworkProviderProfile stay
        /// shared, and strings cannot be changed in place.
        /// </summary>
        public object Clone()
        {
            var clone = (ElectricalConfiguration)MemberwiseClone();

            if (DateTimeUpdated != null)
            {
                // DateTime is a value type, so this rebuild from Ticks and Kind produces the same
                // instant with the same Kind.
                clone.DateTimeUpdated = new DateTime(DateTimeUpdated.Value.Ticks, DateTimeUpdated.Value.Kind);
            }

            // Same rebuild as for DateTimeUpdated; a null SetTime is already null in the shallow
            // copy.
            if (SetTime != null)
            {
                clone.SetTime = new DateTime(SetTime.Value.Ticks, SetTime.Value.Kind);
            }

            // The null-conditional call leaves a null nested setting null in the clone instead of
            // throwing. Each non-null one is replaced by its own Clone result, so changing a
            // voltage on the clone does not change the source.
            clone.BatteryChargeSettingsAuto = (BattChargeSettings)BatteryChargeSettingsAuto?.Clone();
            clone.BatteryDischargeSettingsAuto = (BattChargeSettings)BatteryDischargeSettingsAuto?.Clone();
            clone.BatteryChargeSettingsCustom = (BattChargeSettings)BatteryChargeSettingsCustom?.Clone();
            clone.BatteryDischargeSettingsCustom = (BattChargeSettings)BatteryDischargeSettingsCustom?.Clone();
            clone.SetBatteryFloat = (BattFloatSettings)SetBatteryFloat?.Clone();
            // ToArray makes a new array with the same entries, so setting an element on the
            // clone's array leaves the source's array unchanged; null stays null.
            clone.RelayConnections = RelayConnections?.ToArray();
            clone.RelayNames = RelayNames?.ToArray();

            return clone;
        }

        /// <summary>
        /// Changes this instance so the legacy BatteryType and the manufacturer and model pair
        /// agree, reading nulls through GetValueOrDefault. At most one direction runs per call. If
        /// only the type reads as something other than None, it fills manufacturer and model. If
        /// only the manufacturer does, it fills the type from the model. If both or neither do,
        /// nothing changes.
        /// </summary>
        public void PatchLegacyBatteryInfo()
        {
            //Migratation From V1 to V2
            //1) Add fields 'Battery Manufacturer' and 'Battery Model'
            //2) Backfill migrates existing environments

            if (BatteryType.GetValueOrDefault() != Entities.EntityHelpers.BattType.None  &&  BatteryManufacturer.GetValueOrDefault() == Entities.EntityHelpers.BatteryManufacturer.None)
            { //Migrate data from BatteryType

                // Example: BatteryType Pylon_US2000A with no manufacturer becomes manufacturer
                // Pylon and model Pylon_US2000A, and BatteryType is left as it was. Types not
                // listed reach the default branch and leave manufacturer and model unchanged.
                switch (BatteryType.Value)
                {
                    // Manufacturer - None
                    case Entities.EntityHelpers.BattType.None:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.None;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.None;
                        break;

                    // Model - Unknown
                    case Entities.EntityHelpers.BattType.Unknown:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Unknown;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Unknown;
                        break;

                    // Custom
                    case Entities.EntityHelpers.BattType.Custom:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Custom;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Custom;
                        break;

                    // LG
                    case Entities.EntityHelpers.BattType.LG_Resu_V1:
                    // Both LG legacy types map to the single model LG_RESU_6_5, so the type
                    // version cannot be recovered from the model afterwards.
                    case Entities.EntityHelpers.BattType._LG_V2:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.LG;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.LG_RESU_6_5;
                        break;
                    // Pylon
                    case Entities.EntityHelpers.BattType.Pylon_US2000A:
                    // Both Pylon legacy types map to the one model Pylon_US2000A.
                    case Entities.EntityHelpers.BattType._Pylon_V2:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Pylon;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Pylon_US2000A;
                        break;
                    // LeadAcid
                    case Entities.EntityHelpers.BattType.Lead_Acid_Flooded:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.LeadAcid;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.LeadAcid_Flooded;
                        break;
                    case Entities.EntityHelpers.BattType.Lead_Acid_Sealed:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.LeadAcid;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.LeadAcid_Sealed;
                        break;
                    // SimpliPHi
                    case Entities.EntityHelpers.BattType.SimpliPHi_2_6:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.SimpliPHi;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.SimpliPHi_2_6;
                        break;
                    case Entities.EntityHelpers.BattType.SimpliPHi_3_4:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.SimpliPHi;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.SimpliPHi_3_4;
                        break;
                    // Redflow
                    case Entities.EntityHelpers.BattType.Redflow_V1:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Redflow;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Redflow_V1;
                        break;
                    // Aquion
                    case Entities.EntityHelpers.BattType.AquionAspen48S2_2:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Aquion;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Aquion_Aspen_48S_2_2;
                        break;
                    case Entities.EntityHelpers.BattType.AquionS20P:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Aquion;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Aquion_S20P;
                        break;
                    case Entities.EntityHelpers.BattType.AquionS30:
                        BatteryManufacturer = Entities.EntityHelpers.BatteryManufacturer.Aquion;
                        BatteryModel = Entities.EntityHelpers.BatteryModel.Aquion_S30;
                        break;

                    // * Future proofing for new models being added to list when BatteryType  field is deprecated
                    default:
                        break;
                }
            }
            else if (BatteryType.GetValueOrDefault() == Entities.EntityHelpers.BattType.None  &&  BatteryManufacturer.GetValueOrDefault() != Entities.EntityHelpers.BatteryManufacturer.None)
            { //Migrate data from BatteryManufacturer and BatteryModel

                // Only BatteryType is written here; manufacturer and model stay as they are. A
                // null model reads as default(BatteryModel) before matching.
                switch (BatteryModel.GetValueOrDefault())
                {
                    // Manufacturer - None
                    case Entities.EntityHelpers.BatteryModel.None:
                        BatteryType = Entities.EntityHelpers.BattType.None;
                        break;

                    // Model - Unknown
                    case Entities.EntityHelpers.BatteryModel.Unknown:
                        BatteryType = Entities.EntityHelpers.BattType.Unknown;
                        break;

                    // Custom
                    case Entities.EntityHelpers.BatteryModel.Custom:
                        BatteryType = Entities.EntityHelpers.BattType.Custom;
                        break;

                    // LG
                    case Entities.EntityHelpers.BatteryModel.LG_RESU_6_4Ex:
                    // Every LG model maps back to LG_Resu_V1 and never to _LG_V2, so a model set
                    // as LG_RESU_10 yields BatteryType LG_Resu_V1.
                    case Entities.EntityHelpers.BatteryModel.LG_RESU_3_3:
                    case Entities.EntityHelpers.BatteryModel.LG_RESU_6_5:
                    case Entities.EntityHelpers.BatteryModel.LG_RESU_10:
                    case Entities.EntityHelpers.BatteryModel.LG_RESU_Plus:
                    case Entities.EntityHelpers.BatteryModel.LG_M48063P3S:
                    case Entities.EntityHelpers.BatteryModel.LG_M48126P3S:
                        BatteryType = Entities.EntityHelpers.BattType.LG_Resu_V1;
                        break;

                    // Pylon
                    case Entities.EntityHelpers.BatteryModel.Pylon_US2000A:
                    // Both Pylon models map to Pylon_US2000A and never to _Pylon_V2.
                    case Entities.EntityHelpers.BatteryModel.Pylon_US2000B:
                        BatteryType = Entities.EntityHelpers.BattType.Pylon_US2000A;
                        break;

                    // LeadAcid
                    case Entities.EntityHelpers.BatteryModel.LeadAcid_Flooded:
                        BatteryType = Entities.EntityHelpers.BattType.Lead_Acid_Flooded;
                        break;
                    case Entities.EntityHelpers.BatteryModel.LeadAcid_Sealed:
                        BatteryType = Entities.EntityHelpers.BattType.Lead_Acid_Sealed;
                        break;

                    // SimpliPHi
                    case Entities.EntityHelpers.BatteryModel.SimpliPHi_2_6:
                        BatteryType = Entities.EntityHelpers.BattType.SimpliPHi_2_6;
                        break;
                    case Entities.EntityHelpers.BatteryModel.SimpliPHi_3_4:
                        BatteryType = Entities.EntityHelpers.BattType.SimpliPHi_3_4;
                        break;

                    // Redflow
                    case Entities.EntityHelpers.BatteryModel.Redflow_V1:
                        BatteryType = Entities.EntityHelpers.BattType.Redflow_V1;
                        break;

                    // Aquion
                    case Entities.EntityHelpers.BatteryModel.Aquion_Aspen_48S_2_2:
                        BatteryType = Entities.EntityHelpers.BattType.AquionAspen48S2_2;
                        break;

                    case Entities.EntityHelpers.BatteryModel.Aquion_S20P:
                        BatteryType = Entities.EntityHelpers.BattType.AquionS20P;
                        break;

                    case Entities.EntityHelpers.BatteryModel.Aquion_S30:
                        BatteryType = Entities.EntityHelpers.BattType.AquionS30;
                        break;

                    // * Future proofing for new models being added to list but BatteryType field being deprecated.
                    default:
                        // A model with no legacy equivalent leaves BatteryType unchanged, so it
                        // still reads as None.
                        break;
                }
            }
        }

        /// <summary>
        /// Requires the exact runtime type ElectricalConfiguration, so any object whose runtime
        /// type is a subclass compares unequal. Nullable properties compare with lifted ==, where
        /// two nulls are equal and null against a value is not. Properties not checked below never
        /// affect the result: GroupEventId, ShadowScan, ChargeCurrentOverride,
        /// DischargeCurrentOverride, the Auto settings, FloatSettingsEnable, SetBatteryFloat,
        /// RelayNames, UpdateFirmware, BMSDetected, BatteryType and both timestamps.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (typeof(ElectricalConfiguration) != obj.GetType())
            {
                return false;
            }

            var compareObj = (ElectricalConfiguration)obj;

            // String == compares content, so two equal strings from separate deserializations
            // match.
            if (SchemaVersion != compareObj.SchemaVersion)
            {
                return false;
            }
            if (BackupOn != compareObj.BackupOn)
            {
                return false;
            }
            if (BatteryCapacity != compareObj.BatteryCapacity)
            {
                return false;
            }
            // A custom settings object present on only one side makes the configurations unequal.
            // When both sides have one, only Voltage and Current are compared, the same fields
            // BattChargeSettings.Equals checks.
            if (BatteryChargeSettingsCustom != null && compareObj.BatteryChargeSettingsCustom == null)
            {
                return false;
            }
            if (BatteryChargeSettingsCustom == null && compareObj.BatteryChargeSettingsCustom != null)
            {
                return false;
            }
            if (BatteryChargeSettingsCustom != null && compareObj.BatteryChargeSettingsCustom != null)
            {
                if (BatteryChargeSettingsCustom.Current != compareObj.BatteryChargeSettingsCustom.Current)
                {
                    return false;
                }
                if (BatteryChargeSettingsCustom.Voltage != compareObj.BatteryChargeSettingsCustom.Voltage)
                {
                    return false;
                }
            }
            // The discharge settings follow the same presence and value rules as the charge
            // settings above.
            if (BatteryDischargeSettingsCustom != null && compareObj.BatteryDischargeSettingsCustom == null)
            {
                return false;
            }
            if (BatteryDischargeSettingsCustom == null && compareObj.BatteryDischargeSettingsCustom != null)
            {
                return false;
            }
            if (BatteryDischargeSettingsCustom != null && compareObj.BatteryDischargeSettingsCustom != null)
            {
                if (BatteryDischargeSettingsCustom.Current != compareObj.BatteryDischargeSettingsCustom.Current)
                {
                    return false;
                }
                if (BatteryDischargeSettingsCustom.Voltage != compareObj.BatteryDischargeSettingsCustom.Voltage)
                {
                    return false;
                }
            }
            // Manufacturer and model are compared but BatteryType is not, so running
            // PatchLegacyBatteryInfo on only one side can change the result when it fills in
            // manufacturer and model.
            if (BatteryManufacturer != compareObj.BatteryManufacturer)
            {   return false;
            }
            if (BatteryModel != compareObj.BatteryModel)
            {   return false;
            }
            if (DredSubscribed != compareObj.DredSubscribed)
            {
                return false;
            }
            if (EnableMobileNetwork != compareObj.EnableMobileNetwork)
            {
                return false;
            }
            if (IoTConnectionSetup != compareObj.IoTConnectionSetup)
            {
                return false;
            }
            if (LimitExportPower != compareObj.LimitExportPower)
            {
                return false;
            }
            if (LimitExportPowerUserValue != compareObj.LimitExportPowerUserValue)
            {
                return false;
            }
            if (SiteLimit != compareObj.SiteLimit)
            {
                return false;
            }
            if (GridTieInverterMaxCapacity != compareObj.GridTieInverterMaxCapacity)
            {
                return false;
            }
            if (IsLimitExportPower != compareObj.IsLimitExportPower)
            {
                return false;
            }
            if (MinimumSoC != compareObj.MinimumSoC)
            {
                return false;
            }
            if (MinimumSoCOffGrid != compareObj.MinimumSoCOffGrid)
            {
                return false;
            }
            // PowerFactor is a double compared exactly, so values that differ only by rounding,
            // such as 0.95 and 0.9500001, are unequal.
            if (PowerFactor != compareObj.PowerFactor)
            {
                return false;
            }
            if (MobileNetworkProviderProfile != compareObj.MobileNetworkProviderProfile)
            {
                return false;
            }
            if (SafetyCountry != compareObj.SafetyCountry)
            {
                return false;
            }
            if (RetrofitMode != compareObj.RetrofitMode)
            {
                return false;
            }
            if (OffGridCharge != compareObj.OffGridCharge)
            {
                return false;
            }
            if (fanMode != compareObj.fanMode)
            {
                return false;
            }
            // A null array on only one side makes the configurations unequal. Order matters in the
            // comparison below, so [true, false] and [false, true] differ.
            if (RelayConnections != null && compareObj.RelayConnections == null)
            {
                return false;
            }
            if (RelayConnections == null && compareObj.RelayConnections != null)
            {
                return false;
            }
            // Relay arrays are equal only when they have the same length and the same entries.
            if (RelayConnections != null && compareObj.RelayConnections != null)
            {
                if (!RelayConnections.SequenceEqual(compareObj.RelayConnections))
                {
                    return false;
                }
            }

            return true;
        }

        }
}
