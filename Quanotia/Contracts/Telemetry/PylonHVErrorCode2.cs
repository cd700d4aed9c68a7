using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// The second 32-bit error word of a Pylon HV battery stack, read as raw flags next to
    /// <see cref="PylonHVErrorCode1"/>. No bits are named.
    /// </summary>
    [Flags]
    public enum PylonHVErrorCode2 : uint
    {
    }
}
