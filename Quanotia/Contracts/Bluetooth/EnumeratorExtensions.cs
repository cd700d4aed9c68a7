/*
 * Returns the enumerator's next array, or a new empty array when the enumerator is null or
 * exhausted.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Bluetooth
{
	public static class EnumeratorExtensions
	{
		public static byte[] GetNextOrEmpty(this IEnumerator<byte[]> enumerator)
		{
			if (enumerator?.MoveNext() == true)
			{
				return enumerator.Current;
			}

			return new byte[0];
		}
	}
}
