/*
 * Message-only exception type; it carries no device or operation data.
 */
using System;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    public class NoActiveBleConnectionException : Exception
    {
        public NoActiveBleConnectionException(string message)
            : base(message)
        {
        }
    }
}
