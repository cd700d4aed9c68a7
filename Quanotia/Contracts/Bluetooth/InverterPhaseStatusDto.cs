/*
 * Immutable per-phase inverter readings, with an age, a meter status and a meter type alongside.
 * Each Phases entry is an unnamed tuple of active power, reactive power and apparent power.
 */
using Quanotia.Units;
using NodaTime;
using System;

namespace Quanotia.Contracts.Bluetooth
{
    public class InverterPhaseStatusDto
    {
        /// <summary>
        /// Empty array for the parameterless constructor; the other constructor stores its array
        /// argument as given, null included.
        /// </summary>
        public (Watt, VoltAmpsReactive, VoltAmps)[] Phases { get; } = Array.Empty<(Watt, VoltAmpsReactive, VoltAmps)>();

        public InverterPhaseStatusDto()
        {
        }

        public InverterPhaseStatusDto(Duration? age, bool? meterStatus, sbyte? meterType, (Watt, VoltAmpsReactive, VoltAmps)[] phases)
        {
            Age = age;
            MeterStatus = meterStatus;
            MeterType = meterType;
            Phases = phases;
        }

        public Duration? Age { get; }
        public bool? MeterStatus { get; }
        public sbyte? MeterType { get; }
    }
}
