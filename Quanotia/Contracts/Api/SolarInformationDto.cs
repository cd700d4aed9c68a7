/*
 * Reports solar telemetry at one instant. PVs holds one PVDto per input, each with nullable power,
 * current and voltage. Alongside the PVs it carries optional third-party power and current.
 */
using System.Collections.Generic;
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Contracts.Api
{
    public class SolarInformationDto
    {
        public SolarInformationDto(Instant telemetryDateUtc, List<PVDto> pVs, Watt? thirdPartyPower, Ampere? thirdPartyCurrent)
        {
            TelemetryDateUtc = telemetryDateUtc;
            // The list is stored by reference, so a change the caller makes to it afterwards shows
            // through this property.
            PVs = pVs;
            ThirdPartyPower = thirdPartyPower;
            ThirdPartyCurrent = thirdPartyCurrent;
        }

        public Instant TelemetryDateUtc { get; }
        public List<PVDto> PVs { get; }
        /// <summary>
        /// The setters are private, so these values are set only by the constructor.
        /// </summary>
        public Watt? ThirdPartyPower { get; private set; }
        public Ampere? ThirdPartyCurrent { get; private set; }
    }

    /// <summary>
    /// One PV input reading, in which any of power, current or voltage may be null.
    /// </summary>
    public class PVDto
    {
        public PVDto(Watt? p, Ampere? i, Volt? v)
        {
            P = p;
            I = i;
            V = v;
        }

        public Watt? P { get; }
        public Ampere? I { get; }
        public Volt? V { get; }
    }
}
