using Quanotia.Contracts.Telemetry;
using System;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// BSD-GUI-CDSU Deviceinformation
    /// </summary>
    public interface IBandBHH: IBand
    {
        /// <summary>
        /// App Mode
        /// </summary>
        ushort AppModeIndex { get; }

        /// <summary>
        /// Breeze On Off
        /// </summary>
        bool BreezeOnOff { get; }

        /// <summary>
        /// The status of com LED
        /// </summary>
        LEDState ComLEDState { get; }

        /// <summary>
        /// Data sending interval
        /// Unit Min
        /// </summary>
        TimeSpan DataSendInterval { get; }

        /// <summary>
        /// DRED CMD, support a bit
        /// If bit0 is 1, support DRM11bit =1 support DRM12 ...
        /// </summary>
        ushort DREDcmd { get; }

        /// <summary>
        /// DRED off grid
        /// </summary>
        bool DredOffGridCheck { get; }

        /// <summary>
        /// Communications timeout
        /// Unit Min
        /// </summary>
        TimeSpan CommsTimeout { get; }

        /// <summary>
        /// LED Test flag
        /// </summary>
        bool Ledtestflag { get; }

        /// <summary>
        /// Control log data record
        /// Default 1
        /// </summary>
        bool LogDataEnable { get;  }

        /// <summary>
        /// Meter L 1Check Value
        /// </summary>
        MeterConnectStatus MeterCheckValueL1 { get; }

        /// <summary>
        /// Meter L2 Check Value
        /// </summary>
        MeterConnectStatus MeterCheckValueL2 { get; }

        /// <summary>
        /// Meter L3 Check Value
        /// </summary>
        MeterConnectStatus MeterCheckValueL3 { get; }

        /// <summary>
        /// Grid meter check company
        /// </summary>
        bool MeterConnectCheckFlag { get; }

        /// <summary>
        /// Simulate Meter Power
        /// </summary>
        Units.Watt SimulateMeterPower { get; }

        /// <summary>
        /// WiFi LED State
        /// </summary>
        LEDState WiFiLEDState { get; }

        /// <summary>
        /// WiFi Or LAN Switch
        /// </summary>
        ushort WiFiOrLANSwitch { get; }

    }
}
