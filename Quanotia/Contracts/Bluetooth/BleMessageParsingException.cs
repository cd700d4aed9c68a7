/*
 * Exception for failures while parsing a Bluetooth LE message, optionally wrapping the exception
 * that caused it.
 */
using System;

namespace Quanotia.Contracts.Bluetooth
{
    public class BleMessageParsingException : Exception
    {
        public BleMessageParsingException(string message, Exception innerException) : base(message, innerException) 
        {}

        public BleMessageParsingException(string message) : base(message) 
        { }
    }
}
