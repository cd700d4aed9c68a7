/*
 * Exception type that carries only a message and adds no other data.
 */
namespace Quanotia.Contracts.Api.Settings
{
    using System;

    public class SettingValidationException : Exception
    {
        public SettingValidationException(string message)
            : base(message)
        { }
    }
}
