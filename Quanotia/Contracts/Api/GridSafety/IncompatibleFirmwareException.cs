/*
 * Exception carrying a message, an optional inner exception and a separately settable firmware
 * version string.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class IncompatibleFirmwareException : Exception
    {
        public IncompatibleFirmwareException(string message)
            : base(message)
        {
        }

        public IncompatibleFirmwareException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Neither constructor sets this, so it stays null unless the thrower assigns it after
        /// construction.
        /// </summary>
        public string FirmwareVersion { get; set; }
    }
}
