/*
 * Groups the enumerations that describe a system's telemetry status, its devices and their
 * settings. They are nested types of one static class, so callers refer to them as
 * SystemStatusEnums.X. Most members take implicit values counted from zero in declaration order,
 * while some enums set values explicitly and leave gaps. Display attributes give user-facing names
 * and sort order for some enums, and Description attributes label selected Country members. Unless
 * a value is set, it depends on position, so inserting or reordering a member changes the number
 * of every implicit member after it.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public static class SystemStatusEnums
    {
        /// <summary>
        /// Relay1 has value 0, not 1, so a one-based relay number n corresponds to the member with
        /// value n minus 1.
        /// </summary>
        public enum RelayID
        {
            Relay1,
            Relay2,
            Relay3,
            Relay4
        }

        public enum RelayWorkingMode
        {
            Auto = 0,
            Schedule = 1,
            On = 2,
            Off = 3
        }

        /// <summary>
        /// Backed by byte, so the values are 0 and 1. A cast from any other byte still compiles and
        /// gives an unnamed value.
        /// </summary>
        public enum LoadMode : byte
        {
            Disconnected,
            Connected
        }

        public enum DataVersion
        {
            Version1
        }

        /// <summary>
        /// Product Status/mode - summarizes the status and power flows of a system.
        /// </summary>
        public enum InverterModeValue
        {
            /// <summary>
            /// Values run 0 through 29 with no gaps, and Stop stands apart at 0xFF (255), so 30 to
            /// 254 have no name. Display names are the labels shown to users and can differ from
            /// the member spelling, e.g. Offgrid is shown as Off Grid and SIOFF as SI Off.
            /// </summary>
            [Display(Name = "No Mode")]               NoMode = 0,
            [Display(Name = "Auto")]                  Auto = 1,
            [Display(Name = "Charge Battery")]        ChargeBattery = 2,
            [Display(Name = "Discharge Battery")]     DischargeBattery = 3,
            [Display(Name = "Import Power")]          ImportPower = 4,
            [Display(Name = "Export Power")]          ExportPower = 5,
            [Display(Name = "Conserve")]              Conserve = 6,
            [Display(Name = "Off Grid")]              Offgrid = 7,
            [Display(Name = "Hibernate")]             Hibernate = 8,
            [Display(Name = "Buy Power")]             BuyPower = 9,
            [Display(Name = "Sell Power")]            SellPower = 10,
            [Display(Name = "Force Charge Battery")]  ForceChargeBattery = 11,
            [Display(Name = "Force Discharge Battery")]   ForceDischargeBattery = 12,
            [Display(Name = "Solar Power")]           SolarPower = 13,
            [Display(Name = "Loading Grid")]          Loadinggrid = 14,
            [Display(Name = "Waiting Mode")]          Waitingmode = 15,
            [Display(Name = "Standby Mode")]          Standbymode = 16,
            [Display(Name = "Loading Battery")]       Loadingbattery = 17,
            [Display(Name = "Loading Load")]          Loadingload = 18,
            [Display(Name = "Standing By")]           Standingby = 19,
            [Display(Name = "No Working")]            Noworking = 20,
            [Display(Name = "No Work PV Without Load Output")] Noworkpvwithoutloadoutput = 21,
            [Display(Name = "Balance Plan")]          Balanceplan = 22,
            [Display(Name = "Balance Model")]         BalanceModel = 23,
            [Display(Name = "Fault Mode")]            Faultmode = 24,
            [Display(Name = "N/A")]                   NA = 25,
            [Display(Name = "Start")]                 Start = 26,
            [Display(Name = "Off")]                   Off = 27,
            [Display(Name = "SI Off")]                SIOFF = 28,
            [Display(Name = "SF Standby")]            SF_STANDBY = 29,
            [Display(Name = "Stop")]                  Stop = 0xFF,
        }

        /// <summary>
        /// PV status - summarizes the inverter input status of the system.
        /// </summary>
        public enum PVStatusValue
        {
            /// <summary>
            /// Generating is value 0, so a field of this type that is never assigned reads as
            /// Generating. Invalid is 4.
            /// </summary>
            Generating,
            NotGenerating,
            NotConnected,
            NA,
            Invalid
        }

        /// <summary>
        /// Battery status - summarizes the battery input/output status of the system.
        /// </summary>
        public enum BatteryStatusValue
        {
            /// <summary>
            /// Charging is value 0, so an unassigned field reads as Charging rather than Unknown
            /// (11) or Invalid (12).
            /// </summary>
            Charging,
            Discharging,
            Idle,
            Disconnected,
            Disabled,
            Offline,
            NA,
            NoClock,
            Maintenance,
            Partial,
            Low,
            Unknown,
            Invalid
        }

        /// <summary>
        /// Grid status - summarizes the import/export status from the grid of a system.
        /// </summary>
        public enum GridStatusValue
        {
            /// <summary>
            /// Import is value 0 and so the default of an unassigned field. Invalid is the last
            /// value, 9.
            /// </summary>
            Import,
            Export,
            Disconnected,
            Idle,
            Unknown,
            Offline,
            NA,
            NoGrid,
            LowVoltage,
            Invalid
        }

        public enum Country
        {
            /// <summary>
            /// Members are not declared in value order, and each implicit member takes the previous
            /// member's value plus one. Italy to Australia are 0 to 9, France resets to 10, and the
            /// run continues to New_Zealand at 44. Explicit values 50 to 58, 68 and 252 to 255 sit
            /// in between, all distinct and within a byte. A new implicit member placed right after
            /// Japan60Hz (53) would take 54 and duplicate IndiaHigher.
            /// </summary>
            Italy, //0
            Czech, //1
            Germany, //2
            Spain, //3
            GreeceMainland, //4
            Denmark, //5
            Belgium, //6
            RomaniaSpecial, //7
            G83Spec, //8
            Australia, //9
            AustraliaWestern = 50,
            AUHorizon = 68,  //0x44
            [Description("India Higher")]
            IndiaHigher = 54,
            [Description("Microgrid")]
            AUMicroGrid = 51,
            /// <summary>
            /// The explicit 10 resumes the count after Australia (9), so each later implicit member
            /// adds one, matching the trailing number comments.
            /// </summary>
            France = 10, //10
            China, //11
            America, //12
            Poland, //13
            SouthAfrica, //14
            Australia_L, //15
            Brazil, //16
            ThailandM, //17
            ThailandP, //18
            Mauritius, //19
            Holland, //20
            Northern_Ireland, //21
            China_High_Pressure, //22
            France_50KhZ, //23
            France_60KhZ, //24
            [Description("Australia Ergon")]
            Australia_Ergon, //25
            [Description("Australia Energex")]
            Australia_Energex, //26
            Holland_16_or_20_Amp, //27
            Korea, //28
            China_Station, //29
            Austria, //30
            India, //31
            Grid_Default_50Hz, //32
            Warehouse, //33
            Phillipines, //34
            Ireland, //35
            Taiwan, //36
            Bulgaria, //37
            Barbados, //38
            China_Max_Pressure, //39
            G59_3, //40
            Sweden, //41
            Chile, //42
            Brazil_Low_Voltage, //43
            New_Zealand, //44
            [Description("Japan 50Hz")]
            Japan50Hz = 52,
            [Description("Japan 60Hz")]
            Japan60Hz = 53,
            /// <summary>
            /// 252 to 255 fill the top of the byte range. Unknown is 255, while the default value 0
            /// is Italy.
            /// </summary>
            G59_2 = 252,
            CHNspecial = 253,
            Default = 254,
            Unknown = 255,
            [Description("Dewa Low Volt")]
            DewaLowVolt = 55,
            [Description("Dewa Medium Volt")]
            DewaMediumVolt = 56,
            Slovakia = 57,
            [Description("Green Grid")]
            GreenGrid = 58
        }

        public enum Generation
        {
            /// <summary>
            /// Gen 1, all the way up to Gen 1.5
            /// </summary>
            Gen1,
            /// <summary>
            /// Gen 2
            /// </summary>
            Gen2
        }

        /// <summary>
        /// Unknown is value 0, so a series that was never assigned reads as Unknown.
        /// </summary>
        public enum ChipsetSeries
        {
            Unknown,
            Series6,
            Series10
        }


        public enum SpecialScriptSystemVersion
        {
            NotExist = 0,
            Detecting = 1
        }
        
        /// <summary>
        /// Work mode for ES inverter
        /// </summary>
        public enum ESWorkModeValue
        {
            /// <summary>
            /// NoMode to Battery are implicit (0 to 4); Bypass, Fault and VFStart jump to 8,
            /// 16 and 32, Chargingstate to NA follow on from 33, and Unknown is 0xFFFF (65535).
            /// </summary>
            NoMode,
            Wait,
            Online,
            Check,
            Battery,
            Bypass=8,
            Fault=16,
            /// <summary>
            /// Bypass, Fault and VFStart are powers of two, but the enum has no Flags attribute.
            /// Chargingstate through NA follow directly as 33 to 40.
            /// </summary>
            VFStart=32,
            Chargingstate,
            CompleteChargeState,
            Dischargestate,
            CompleteDischargeState,
            Standbymodestate,
            Startupstate,
            PowerDownstate,
            NA,
            Unknown = 0xFFFF
        }
        /// <summary>
        /// Uses names from ESWorkModeValue but numbers them 0 to 6 by position, so Bypass is 3 here
        /// and 8 there, and NoMode is 6 here and 0 there. An integer cast between the two enums
        /// therefore changes the meaning, while conversion by name keeps it.
        /// </summary>
        public enum ESWorkModeValueGen1
        {
            Wait,
            Online,
            Offgrid,
            Bypass,
            Fault,
            VFStart,
            NoMode
        }

        public enum UpdateStatus
        {
            /// <summary>
            /// NotUpdating is 0 and Try1 to Try5 take 1 to 5, so the attempt number equals the
            /// value. UpdateFinished follows at 6.
            /// </summary>
            NotUpdating,
            Try1,
            Try2,
            Try3,
            Try4,
            Try5,
            UpdateFinished,
            UpdateFailed,
            UpdateFileNotExist,
        }

        public enum IoTDeviceType
        {
            Plug, //0
            AC,
        }

        public enum BatteryIndex
        {
            Lithium_Ion
        }

        public enum SignalStrength { 
            /// <summary>
            /// Error is set to -1 so that VeryWeak to Excellent take 0 to 4. Display Order puts
            /// Error last at 5, while the others keep their value as their order.
            /// </summary>
            [Display(Name = "Error", Order = 5)]
            Error = -1,
            [Display(Name = "Very Weak", Order = 0)]
            VeryWeak,
            [Display(Name = "Weak", Order = 1)]
            Weak,
            [Display(Name = "Ok", Order = 2)]
            Ok,
            [Display(Name = "Strong", Order = 3)]
            Strong,
            [Display(Name = "Excellent", Order = 4)]
            Excellent };

        public enum ExternalConnectionType
        {
            /// <summary>
            /// UNKNOWN is value 0 and so the default. CONNNECT_4G is 5.
            /// </summary>
            UNKNOWN,
            MOBILE,
            WIFI,
            ACCESS_POINT,
            ETHERNET,
            CONNNECT_4G
        }

        /// <summary>
        /// On is value 0, so an unassigned Status reads as On. OK is 7.
        /// </summary>
        public enum Status { On, Off, Connected, Disconnected, Normal, Fault, NA, OK }

        /// <summary>
        /// Values follow declaration position, not the number in the name: DRM0 is 0, DRM18 is 2,
        /// DRM2 is 3 and INACTIVE is 15. A DRM number therefore cannot be cast to its member
        /// directly.
        /// </summary>
        public enum DREDCommand { DRM0, DRM1, DRM18, DRM2, DRM24, DRM3, DRM34, DRM4, DRM45, DRM5, DRM6, DRM7, DRM8, DRM86, DRM87, INACTIVE }

        #region ConfigState
        public enum BackUpSupportStatus
        {
            /// <summary>
            /// NoBackup is value 0 and the default, and NoConnection is 6.
            /// </summary>
            NoBackup,
            PVMeetingBackupLoad,
            PVAndBatteryMeetingBackupLoad,
            BatteryMeetingBackupLoad,
            NoBatteries,
            Offline,
            NoConnection
        }
        #endregion


        #region OuijaBoard
        public enum OuijaBoardRev
        {
            OuijaBoardV1
        }

        public enum OuijaBoardHardware
        {
            /// <summary>
            /// Unknown is 0, so the V4 revisions start at 1 and an unassigned field reads as
            /// Unknown.
            /// </summary>
            Unknown,
            V4_2,
            V4_5,
            V4_6,
            V4_8,
            V4_9,
        }

        #endregion

        #region Mocked enums
        public enum BatteryDisabledReason
        {
            CrossCharging,
            UnderVoltage,
            Mismatch,
            Alarms,
            Other
        }

        public enum SystemStatusError
        {
            /// <summary>
            /// None is 3, not 0, so a field that is never assigned holds Inverter rather than None.
            /// </summary>
            Inverter,
            Battery,
            DataNotInRange,
            None
        }
        #endregion
    }
}
