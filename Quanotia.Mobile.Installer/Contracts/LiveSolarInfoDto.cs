/*
 * Solar reading with voltage, current and power for two strings, plus optional third-party power
 * and current, and a computed total.
 */
using NodaTime;

using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
  public class LiveSolarInfoDto : LiveInfoDto
  {
    public LiveSolarInfoDto(Instant timeSent, Volt string1Voltage, Ampere string1Current, Watt string1PowerW, Volt string2Voltage, Ampere string2Current, Watt string2PowerW, Watt? thirdPartyPower, Ampere? thirdPartyCurrent) : base(timeSent)
    {
      this.String1Voltage = string1Voltage;
      this.String1Current = string1Current;
      this.String1PowerW = string1PowerW;
      this.String2Voltage = string2Voltage;
      this.String2Current = string2Current;
      this.String2PowerW = string2PowerW;
      this.ThirdPartyPowerW = thirdPartyPower;
      this.ThirdPartyCurrent = thirdPartyCurrent;
    }

    /// <summary>
    /// Treats missing third-party power as zero: 1000 W plus 800 W with null third-party gives 1800
    /// W, and with 500 W it gives 2300 W.
    /// </summary>
    public Watt TotalPowerW => String1PowerW + String2PowerW + (this.ThirdPartyPowerW ?? (Watt)0);

    /// <summary>
    /// String values stay settable after construction, unlike the third-party pair, and TotalPowerW
    /// reflects any later change.
    /// </summary>
    public Volt String1Voltage { get; set; }
    public Ampere String1Current { get; set; }
    public Watt String1PowerW { get; set; }
    public Volt String2Voltage { get; set; }
    public Ampere String2Current { get; set; }
    public Watt String2PowerW { get; set; }
    public Watt? ThirdPartyPowerW { get; }
    public Ampere? ThirdPartyCurrent { get; }
  }
}
