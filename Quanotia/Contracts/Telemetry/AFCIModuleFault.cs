using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Represents a module for which a fault has been modelled.    This structure is the result
    /// of the way that the ROSS software has implemented this part of the task API
    /// </summary>
    [Flags]
    public enum AFCIModuleFault : ushort
    {
        None = 0x0000,

        /// <summary>
        /// One bit per module, so several faulty modules combine in one value.
        /// </summary>
        Module1 = 0x0001,
        Module2 = 0x0002,
        Module3 = 0x0004,
        Module4 = 0x0008,
        Module5 = 0x0010,
    }
}
