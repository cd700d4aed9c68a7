/*
 * Immutable per-phase solar readings as named power, voltage and current tuples, plus an age. The
 * parameterless constructor leaves Phases as an empty array and Age as null.
 */
using Quanotia.Units;
using NodaTime;
using System;

namespace Quanotia.Contracts.Bluetooth
{
    public class InverterSolarStatusDto
    {
        public (Watt Power, Volt Voltage, Ampere Current)[] Phases { get; } = Array.Empty<(Watt, Volt, Ampere)>();

        public InverterSolarStatusDto()
        {
        }

        public InverterSolarStatusDto((Watt Power, Volt Voltage, Ampere Current)[] phases, Duration? age)
        {
            Phases = phases;
            Age = age;
        }

        public Duration? Age { get; }
    }
}
