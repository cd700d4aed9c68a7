/*
 * Pairs an instant with a Version, and both are fixed at construction.
 */
using System;
using NodaTime;

namespace Quanotia.Contracts.Api
{
    public class SystemReportDto
    {
        public SystemReportDto(Instant time, Version version)
        {
            Time = time;
            Version = version;
        }

        public Instant Time { get; }
        public Version Version { get; }
    }
}
