/*
 * Holds two voltage readings and the UTC time they were taken; all three values are set once by
 * the constructor and are read-only afterwards.
 */
using Quanotia.Units;
using System;

namespace Quanotia.Contracts.Telemetry
{
    public class PVVFaultTelemetry
    {
        public PVVFaultTelemetry(Volt vpv1, Volt vpv2, DateTime timestampUtc)
        {
            Vpv1 = vpv1;
            Vpv2 = vpv2;
            TimestampUtc = timestampUtc;
        }

        public Volt Vpv1 { get; }

        public Volt Vpv2 { get; }

        public DateTime TimestampUtc { get; }
    }
}
