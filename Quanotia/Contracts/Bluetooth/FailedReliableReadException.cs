using System;

namespace Quanotia.Contracts.Bluetooth
{
	/// <summary>
	/// Thrown when a reliable read fails.
	/// </summary>
	public class FailedReliableReadException : Exception
	{
		public FailedReliableReadException(string message) : base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying failure available as InnerException.
		/// </summary>
		public FailedReliableReadException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
