/*
 * Turns raw device telemetry into the contract types used to report system status, and defines the
 * status records and attributes those types carry. Event and IoTDevice are plain records whose
 * properties are tagged with SystemStatus and Display attributes giving log level, role,
 * visibility and expected value ranges. The static helper maps inverter work and power modes,
 * relay readings, battery cabinet data, battery errors and network adaptor state into status
 * values. Each helper method stands alone. The mode converters share only the issues list the
 * caller passes in, to which they append a ConversionIssueType when a mode is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using Quanotia.Contracts.Network;
using Quanotia.Extensions;
using Quanotia.Utils;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    /// <summary>
    /// Value-equality record for a status event: two events are equal when both Message (compared
    /// with string ==, so by value) and WhenUtc match. GetHashCode is built from the same two
    /// fields, so equal events hash alike and can be used as dictionary or set keys.
    /// </summary>
    public class Event : IEquatable<Event>
    {
        /// <summary>
        /// Stores both arguments as given; no conversion to UTC is done here, so callers must pass
        /// a time already in UTC.
        /// </summary>
        public Event(string message, DateTime whenUtc)
        {
            Message = message;
            WhenUtc = whenUtc;
        }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Message")]
        public string Message { get; set; }

        /// <summary>
        /// WhenUtc is written and read through UtcTimestampConverter instead of Json.NET's default
        /// DateTime handling.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units="")]
        [Display(Name = "When (UTC)")]
        [JsonConverter(typeof(UtcTimestampConverter))]
        public DateTime WhenUtc { get; set; }

        #region equality

        public bool Equals(Event other)
        {
            return Message == other.Message && WhenUtc == other.WhenUtc;
        }

        public override int GetHashCode() => GetDefaultHashCode();

        /// <summary>
        /// Classic multiply-and-add hash: start at 17, then for each field multiply by 23 and add
        /// its hash, e.g. the first step gives 17 * 23 = 391 plus the Message hash. In the default
        /// unchecked context any int overflow wraps instead of throwing.
        /// </summary>
        private int GetDefaultHashCode()
        {
            var hash = 17;
            // A null Message is hashed as the text "null", which avoids calling GetHashCode on
            // null; equality still tells a null message apart from the literal text.
            hash = hash * 23 + (Message ?? "null").GetHashCode();
            hash = hash * 23 + WhenUtc.GetHashCode();
            return hash;
        }
        #endregion
    }
    /// <summary>
    /// Status record for one IoT appliance. Its electrical readings are nullable so that a reading
    /// not reported stays null rather than zero. The MinValue and MaxValue in the attributes
    /// declare expected ranges, such as -1 to 1 for power factor, but this class does not enforce
    /// them.
    /// </summary>
    public class IoTDevice
    {
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Type", Description = "The type of IoT appliance")]
        public IoTDeviceType Type { get; set; }
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Status", Description = "Status of the appliance")]
        public Status Status { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 300, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Voltage", Description = "The voltage at the appliance")]
        public double? V { get => _v; set => _v = value; }
        [SystemStatus(MinValue = 0, MaxValue = 50.0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Current", Description = "The current used by the appliance")]
        public double? I { get => _i; set => _i = value; }
        [SystemStatus(MinValue = 0, MaxValue = 20000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Power", Description = "The power used by the appliance")]
        public double? P { get => _p; set => _p = value; }
        [SystemStatus(MinValue = -1.0, MaxValue = 1.0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Power Factor", Description = "The power factor at the appliance")]
        public double? PowerFactor { get => _powerFactor; set => _powerFactor = value; }
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "ID", Description = "Appliance ID")]
        public string ID { get; set; } = null;

        #region backing_fields
        /// <summary>
        /// Backing fields start as null, so V, I, P and PowerFactor read as null until something
        /// assigns them.
        /// </summary>
        private double? _v = null;
        private double? _i = null;
        private double? _p = null;
        private double? _powerFactor = null;
        #endregion
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Model", Description = "The model of the IoT appliance")]
        public string Model { get; set; } = null;
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Name", Description = "The name given to the IoT appliance")]
        public string Name { get; set; } = null;
    }

    /// <summary>
    /// Metadata attribute describing how a status property is logged and shown: log level, role,
    /// visibility, numeric or date range, and units. It holds values only and checks nothing
    /// itself.
    /// </summary>
    public class SystemStatusAttribute : Attribute
    {
        public LogLevels LogLevel { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public string MinDate { get; set; }
        public string MaxDate { get; set; }
        public Visibilities Visibility { get; set; }
        public Roles Role { get; set; }
        public string Units { get; set; }
    }

    /// <summary>
    /// Simple name and description pair, kept separate from the DataAnnotations Display attribute
    /// used on the records above.
    /// </summary>
    public class DisplayExtendedAttribute : Attribute
    {
        public string Description { get; set; }
        public string Name { get; set; }
    }

    public static class SystemStatusConverterHelper
    {
        /// <summary>
        /// Pulls a board version out of a free-form hardware string. Null or empty input, or text
        /// with no version, yields Unknown.
        /// </summary>
        public static OuijaBoardHardware GetHardwareVersion(string hardwareVersionString)
        {
            if (string.IsNullOrEmpty(hardwareVersionString))
            {
                return OuijaBoardHardware.Unknown;
            }
            // Takes the first "V", digit, ".", digit run and swaps the dot for an underscore, e.g.
            // "Board V2.1 rev" gives "V2_1". Only one digit is allowed on each side: "V2.15" gives
            // "V2_1", and "V10.2" has no match at all. With no match, Value is empty and the parse
            // below fails.
            string workingString = System.Text.RegularExpressions.Regex.Match(hardwareVersionString, @"V[0-9]\.[0-9]").Value.Replace('.', '_');
            // ignoreCase only affects the enum name lookup; the regex itself needs an upper-case
            // V, so "v2.1" never gets this far as a match.
            if (Enum.TryParse(workingString, true, out OuijaBoardHardware version))
            {
                return version;
            }

            return OuijaBoardHardware.Unknown;
        }


        /// <summary>
        /// Builds one RelayStatus per dictionary entry whose key is a known relay number. Null
        /// input gives an empty list, and keys outside 1 to 4 are silently dropped. The output
        /// follows the dictionary's enumeration order, and DayMinutesRun is always reported as 0.
        /// </summary>
        public static List<RelayStatus> GetRelayStatusFromTelemetry(Dictionary<int, RelayTelemetry> relayTelemetry)
        {
            var relayStatusList = new List<RelayStatus>();
            if (relayTelemetry == null)
            {
                return relayStatusList;
            }
            foreach (var entry in relayTelemetry)
            {
                var relayIdNumber = entry.Key;
                var telemetry = entry.Value;
                // GetRelayId returns null for unknown numbers, which is what makes the skip below
                // work.
                var relayId = GetRelayId(relayIdNumber);
                if (!relayId.HasValue)
                {
                    continue;
                }

                var powerStatus = telemetry.State ? Status.On : Status.Off;
                RelayWorkingMode modeFromTelemetry = GetRelayWorkingMode(telemetry);
                // Name is the enum's text, so key 3 becomes "Relay3".
                var status = new RelayStatus
                {
                    ID = relayId.Value,
                    Name = $"{relayId}",
                    Status = powerStatus,
                    Mode = modeFromTelemetry,
                    DayMinutesRun = 0
                };
                relayStatusList.Add(status);
            }

            return relayStatusList;
        }

        /// <summary>
        /// Maps relay numbers 1 to 4 onto RelayID. Every other number, including 0 and negatives,
        /// returns null so that callers can skip it.
        /// </summary>
        internal static RelayID? GetRelayId(int relayId)
        {
            switch (relayId)
            {
            case 1:
                return RelayID.Relay1;
            case 2:
                return RelayID.Relay2;
            case 3:
                return RelayID.Relay3;
            case 4:
                return RelayID.Relay4;
            default:
                return null;
            }
        }

        /// <summary>
        /// Takes no input and returns a grid port whose values are all null, with the boolean set
        /// to false.
        /// </summary>
        public static GridInteractivePort GetGridInteractivePort()
        {
            var gridPort = new GridInteractivePort(null,
                                                   null,
                                                   null,
                                                   null,
                                                   null,
                                                   false,//Currently unavailable
                                                   null);//Currently unavailable
            return gridPort;
        }

        /// <summary>
        /// Gets ESWorkMode from telemetry
        /// </summary>
        /// <param name="workMode"></param>
        /// <param name="issues"></param>
        /// <returns></returns>
        public static ESWorkModeValue GetESWorkMode(InverterWorkMode? workMode, List<ConversionIssueType> issues)
        {
            // Switching on the nullable value directly means null matches none of the cases and
            // drops through to the null check below.
            switch (workMode)
            {
            case InverterWorkMode.NoMode:
                return ESWorkModeValue.NoMode;
            case InverterWorkMode.WaitMode:
                return ESWorkModeValue.Wait;
            case InverterWorkMode.OnlineMode:
                return ESWorkModeValue.Online;
            // A value with both the WaitMode and OnlineMode flags set is reported as NoMode rather
            // than as either mode.
            case InverterWorkMode.WaitMode | InverterWorkMode.OnlineMode:
                return ESWorkModeValue.NoMode;
            case InverterWorkMode.Offline:
                return ESWorkModeValue.Bypass;
            case InverterWorkMode.Fault:
                return ESWorkModeValue.Fault;
            }

            // Only a missing mode is recorded as an issue. Any other value not listed above, such
            // as another flag combination, also returns NoMode, but without adding an issue.
            if (workMode == null)
            {
                issues.Add(ConversionIssueType.MissingOrUnknownWorkMode);
                return ESWorkModeValue.NoMode;
            }
            return ESWorkModeValue.NoMode;
        }

        /// <summary>
        /// Gets ESWorkMode from telemetry
        /// </summary>
        /// <param name="workMode"></param>
        /// <param name="issues"></param>
        /// <returns></returns>
        public static ESWorkModeValue GetESWorkMode(InverterETWorkMode? workMode, List<ConversionIssueType> issues)
        {
            // Unlike the overload above, this one checks for null first and throws on an unlisted
            // value. Adding a member to InverterETWorkMode therefore requires a new case here, or
            // conversion will fail at runtime.
            ESWorkModeValue workmode;
            if (workMode == null)
            {
                issues.Add(ConversionIssueType.MissingOrUnknownWorkMode);
                return ESWorkModeValue.NoMode;
            }

            switch (workMode.Value)
            {
            case InverterETWorkMode.Wait:
                workmode = ESWorkModeValue.Wait;
                break;
            case InverterETWorkMode.Ongrid:
                workmode = ESWorkModeValue.Online;
                break;
            case InverterETWorkMode.Offgrid:
                // ET off-grid maps to Battery, while the other overload maps Offline to Bypass.
                workmode = ESWorkModeValue.Battery;
                break;
            case InverterETWorkMode.Fault:
                workmode = ESWorkModeValue.Fault;
                break;
            case InverterETWorkMode.Check:
                workmode = ESWorkModeValue.Check;
                break;
            case InverterETWorkMode.Flash:
                workmode = ESWorkModeValue.NoMode; //Closest match - ignored
                break;
            default:
                throw new InvalidOperationException();
            }

            return workmode;
        }

        /// <summary>
        /// Maps each source power mode onto the status enum member of the same name. Null adds
        /// MissingOrUnknownPowerMode and returns NoMode. Any value not listed falls to the default
        /// and returns NoMode without adding an issue.
        /// </summary>
        public static SystemStatusEnums.InverterModeValue GetInverterMode(InverterModeValue? mode, List<ConversionIssueType> issues)
        {
            if (mode == null)
            {
                issues.Add(ConversionIssueType.MissingOrUnknownPowerMode);
                return SystemStatusEnums.InverterModeValue.NoMode;
            }

            SystemStatusEnums.InverterModeValue inverterMode;
            switch (mode)
            {
            case InverterModeValue.NoMode:
                inverterMode = SystemStatusEnums.InverterModeValue.NoMode;
                break;
            case InverterModeValue.Auto:
                inverterMode = SystemStatusEnums.InverterModeValue.Auto;
                break;
            case InverterModeValue.ChargeBattery:
                inverterMode = SystemStatusEnums.InverterModeValue.ChargeBattery;
                break;
            case InverterModeValue.DischargeBattery:
                inverterMode = SystemStatusEnums.InverterModeValue.DischargeBattery;
                break;
            case InverterModeValue.ImportPower:
                inverterMode = SystemStatusEnums.InverterModeValue.ImportPower;
                break;
            case InverterModeValue.ExportPower:
                inverterMode = SystemStatusEnums.InverterModeValue.ExportPower;
                break;
            case InverterModeValue.Conserve:
                inverterMode = SystemStatusEnums.InverterModeValue.Conserve;
                break;
            case InverterModeValue.Offgrid:
                inverterMode = SystemStatusEnums.InverterModeValue.Offgrid;
                break;
            case InverterModeValue.Hibernate:
                inverterMode = SystemStatusEnums.InverterModeValue.Hibernate;
                break;
            case InverterModeValue.Stop:
                inverterMode = SystemStatusEnums.InverterModeValue.Stop;
                break;
            case InverterModeValue.ForceChargeBattery:
                inverterMode = SystemStatusEnums.InverterModeValue.ForceChargeBattery;
                break;
            case InverterModeValue.ForceDischargeBattery:
                inverterMode = SystemStatusEnums.InverterModeValue.ForceDischargeBattery;
                break;
            case InverterModeValue.BuyPower:
                inverterMode = SystemStatusEnums.InverterModeValue.BuyPower;
                break;
            case InverterModeValue.SellPower:
                inverterMode = SystemStatusEnums.InverterModeValue.SellPower;
                break;
            default:
                inverterMode = SystemStatusEnums.InverterModeValue.NoMode;
                break;
            }

            return inverterMode;
        }


        /// <summary>
        /// ES power mode mapping. Null is reported as an issue, and unlisted values return NoMode
        /// silently. ChargePlusPV is the one renamed case and becomes ForceChargeBattery.
        /// </summary>
        public static SystemStatusEnums.InverterModeValue GetInverterMode(InverterESPowerMode? mode, List<ConversionIssueType> issues)
        {
            if (mode == null)
            {
                issues.Add(ConversionIssueType.MissingOrUnknownPowerMode);
                return SystemStatusEnums.InverterModeValue.NoMode;
            }

            switch (mode)
            {
            case InverterESPowerMode.NoMode:
                return SystemStatusEnums.InverterModeValue.NoMode;
            case InverterESPowerMode.Auto:
                return SystemStatusEnums.InverterModeValue.Auto;
            case InverterESPowerMode.ChargeBattery:
                return SystemStatusEnums.InverterModeValue.ChargeBattery;
            case InverterESPowerMode.DischargeBattery:
                return SystemStatusEnums.InverterModeValue.DischargeBattery;
            case InverterESPowerMode.ImportPower:
                return SystemStatusEnums.InverterModeValue.ImportPower;
            case InverterESPowerMode.ExportPower:
                return SystemStatusEnums.InverterModeValue.ExportPower;
            case InverterESPowerMode.Conserve:
                return SystemStatusEnums.InverterModeValue.Conserve;
            case InverterESPowerMode.Offgrid:
                return SystemStatusEnums.InverterModeValue.Offgrid;
            case InverterESPowerMode.Stop:
                return SystemStatusEnums.InverterModeValue.Stop  ;
            case InverterESPowerMode.ChargePlusPV:
                return SystemStatusEnums.InverterModeValue.ForceChargeBattery;
            case InverterESPowerMode.BuyPower:
                return SystemStatusEnums.InverterModeValue.BuyPower;
            case InverterESPowerMode.SellPower:
                return SystemStatusEnums.InverterModeValue.SellPower;
            }

            return SystemStatusEnums.InverterModeValue.NoMode;
        }


        /// <summary>
        /// ET power mode mapping, following the same null and fallback rules as the ES overload.
        /// ChargePlusPV becomes ForceChargeBattery and DischargeDeratePV becomes
        /// ForceDischargeBattery.
        /// </summary>
        public static SystemStatusEnums.InverterModeValue GetInverterMode(InverterETPowerMode? mode, List<ConversionIssueType> issues)
        {
            if (mode == null)
            {
                issues.Add(ConversionIssueType.MissingOrUnknownPowerMode);
                return SystemStatusEnums.InverterModeValue.NoMode;
            }

            switch (mode)
            {
            case InverterETPowerMode.NoMode:
                return SystemStatusEnums.InverterModeValue.NoMode;
            case InverterETPowerMode.Auto:
                return SystemStatusEnums.InverterModeValue.Auto;
            case InverterETPowerMode.ChargeBattery:
                return SystemStatusEnums.InverterModeValue.ChargeBattery;
            case InverterETPowerMode.ChargePlusPV:
                return SystemStatusEnums.InverterModeValue.ForceChargeBattery;
            case InverterETPowerMode.DischargeBattery:
                return SystemStatusEnums.InverterModeValue.DischargeBattery;
            case InverterETPowerMode.DischargeDeratePV:
                return SystemStatusEnums.InverterModeValue.ForceDischargeBattery;
            case InverterETPowerMode.ImportPower:
                return SystemStatusEnums.InverterModeValue.ImportPower;
            case InverterETPowerMode.ExportPower:
                return SystemStatusEnums.InverterModeValue.ExportPower;
            case InverterETPowerMode.Conserve:
                return SystemStatusEnums.InverterModeValue.Conserve;
            case InverterETPowerMode.Offgrid:
                return SystemStatusEnums.InverterModeValue.Offgrid;
            case InverterETPowerMode.Stop:
                return SystemStatusEnums.InverterModeValue.Stop;
            case InverterETPowerMode.BuyPower:
                return SystemStatusEnums.InverterModeValue.BuyPower;
            case InverterETPowerMode.SellPower:
                return SystemStatusEnums.InverterModeValue.SellPower;
            }

            return SystemStatusEnums.InverterModeValue.NoMode;
        }
        /// <summary>
        /// Works out how a relay is being driven from the reason its telemetry gives. No reason,
        /// the Default reason, or any unlisted reason gives Auto.
        /// </summary>
        internal static RelayWorkingMode GetRelayWorkingMode(RelayTelemetry telemetry)
        {
            if (!telemetry.Reason.HasValue)
            {
                return RelayWorkingMode.Auto;
            }

            switch (telemetry.Reason.Value)
            {
            case RelayReason.DesiredOverride:
                // An override reports the relay's actual state as the mode, so a relay that is on
                // under override shows On and one that is off shows Off.
                return telemetry.State ? RelayWorkingMode.On : RelayWorkingMode.Off;
            case RelayReason.Schedule:
                return RelayWorkingMode.Schedule;

            case RelayReason.DesiredBase:
                // DesiredBase is shown as Schedule, the same as a real schedule.
                return RelayWorkingMode.Schedule;
            case RelayReason.Default:
                return RelayWorkingMode.Auto;
            }

            return RelayWorkingMode.Auto;
        }

        /// <summary>
        /// Reduces cabinet telemetry to a fan status and a temperature, reading only the first
        /// cabinet in the list.
        /// </summary>
        public static BatteryCabinetStatus GetBatteryCabinet(BatteryCabinetTelemetry batteryCabinetTelemetry)
        {
            if (batteryCabinetTelemetry == null)
            {
                // Null telemetry gives a null temperature. Telemetry with no cabinets or missing
                // bands instead reaches the end of the method and gives 0.0, so the two cases can
                // be told apart.
                return new BatteryCabinetStatus(null, Status.Off);
            }

            var currentBatteryCabinetFanStatus = Status.Off;
            
            // The fan counts as On only when IsFanOn is exactly true. False, null, or any missing
            // link in the chain leaves it Off.
            if (batteryCabinetTelemetry?.Cabinets?.FirstOrDefault()?.Bands?.FanStateBand?.Data?.IsFanOn == true)
            {
                currentBatteryCabinetFanStatus = Status.On;
            }

            // Any null along the chain makes the whole expression null, and the return below turns
            // that into 0.0.
            double? dsMaxTempC = batteryCabinetTelemetry?.Cabinets?.FirstOrDefault()?.Bands?.TemperatureBand?.Data?.Actual.AsDouble();
            
            //Accepts nulls
            return new BatteryCabinetStatus((dsMaxTempC ?? 0.0),
                                                        currentBatteryCabinetFanStatus);
        }

        /// <summary>
        /// Picks out recent battery-count errors and turns them into Battery status errors. Null
        /// input gives an empty sequence.
        /// </summary>
        public static IEnumerable<Error> GetBatteryErrors(List<ErrorTelemetry> errors, DateTime telemetryTimestampUtc)
        {
            if (errors == null)
            {
                return Enumerable.Empty<Error>();
            }

            var recognisedBatteryErrors = new[]
            {
                                                  ErrorCode.NoBatteries,
                                                  ErrorCode.ExtraBatteries,
                                                  ErrorCode.MissingBatteries
                                          };
            // Keeps only the three battery codes, and only errors whose LatestUtc is strictly
            // later than two seconds before the telemetry time. With telemetry at time T, an error
            // last seen at T minus 1.5 s is kept, while one at exactly T minus 2 s is dropped.
            // ToList runs the query now, so later changes to the input list do not affect the
            // result.
            var batteryErrors = errors.Where(e => recognisedBatteryErrors.Contains(e.ErrorCode))
                                      .Where(e => e.LatestUtc > telemetryTimestampUtc.AddSeconds(-2))
                                      .Select(e =>
                                      {
                                          // The text is the code's description, or the enum name
                                          // if there is none. Any telemetry message is appended
                                          // after a space, and the numeric code is passed on as a
                                          // uint.
                                          var message = e.ErrorCode.GetDescription();
                                          message = !string.IsNullOrEmpty(message) ? message : e.ErrorCode.ToString();
                                          if (!string.IsNullOrEmpty(e.Message))
                                          {
                                              message += " " + e.Message;
                                          }
                                          return new Error(SystemStatusError.Battery, message, (uint)e.ErrorCode);
                                      })
                                      .ToList();
            return batteryErrors;
        }


        /// <summary>
        /// Summarises the network adaptors into a ConnectionStatus. The IoT Hub flag is set to true
        /// on both paths.
        /// </summary>
        public static ConnectionStatus GetConnectionStatus(NetworkAdaptorsStatus status)
        {
            if (status == null)
            {
                // With no adaptor data, only the access flags are set, and the connection type and
                // signal strength keep their defaults.
                return new ConnectionStatus
                {
                    IsIOTHubAccessable = true,
                    IsLANAccessable = false,
                    IsWIFIAccessable = false
                };
            }
            // The connection name is taken from the WLAN name whichever link is chosen below.
            // Wi-Fi access uses IsConnected, while LAN access uses HasLanIana.
            var connectionStatus = new ConnectionStatus
            {
                IsIOTHubAccessable = true,
                LANConnectionName = status.WlanName,
                IsWIFIAccessable = IsConnected(status.WlanStatus),
                IsLANAccessable = status.HasLanIana
            };


            // The branches are checked in priority order: Wi-Fi with internet, then Ethernet with
            // internet, then a 4G network type, then WWAN with internet. Only the first match sets
            // the type and signal, so a device with both Wi-Fi and Ethernet internet reports WIFI.
            if (status.WlanStatus == NetworkStatusEnum.InternetAccess)
            {
                connectionStatus.LANConnectionType = ExternalConnectionType.WIFI;
                // The raw signal number is cast straight to the enum without a range check. A
                // missing reading becomes the enum value whose underlying number is -1.
                connectionStatus.LANConnectionSignalStrength = (SignalStrength?) (status.WlanSignal ?? -1);
            }
            else if (status.LanStatus == NetworkStatusEnum.InternetAccess)
            {
                connectionStatus.LANConnectionType = ExternalConnectionType.ETHERNET;
                // Ethernet and 4G carry no signal reading, so fixed strengths are reported:
                // Excellent for Ethernet and Ok for 4G.
                connectionStatus.LANConnectionSignalStrength = SignalStrength.Excellent;
            }
            else if (status.NetworkType == NetworkType.ConnectionType4G)
            {
                connectionStatus.LANConnectionType = ExternalConnectionType.CONNNECT_4G;
                connectionStatus.LANConnectionSignalStrength = SignalStrength.Ok;
            }
            else if (status.WwanStatus == NetworkStatusEnum.InternetAccess)
            {
                connectionStatus.LANConnectionType = ExternalConnectionType.MOBILE;
                connectionStatus.LANConnectionSignalStrength = (SignalStrength?) (status.WwanSignal ?? -1);
            }
            else
            {
                // No usable link leaves the signal strength unset.
                connectionStatus.LANConnectionType = ExternalConnectionType.UNKNOWN;
            }

            return connectionStatus;
        }

        /// <summary>
        /// Decides the Wi-Fi access flag. InternetAccess, ConfiguredMode and ValidateFailed count
        /// as accessible. Connected, NoInternet and every other value do not.
        /// </summary>
        internal static bool IsConnected(NetworkStatusEnum networkStatus)
        {
            switch (networkStatus)
            {
                case NetworkStatusEnum.Connected:
                case NetworkStatusEnum.NoInternet:
                    return false;
                case NetworkStatusEnum.InternetAccess:
                case NetworkStatusEnum.ConfiguredMode:
                case NetworkStatusEnum.ValidateFailed:
                    return true;
                default:
                    return false;
            }
        }
    }
}
