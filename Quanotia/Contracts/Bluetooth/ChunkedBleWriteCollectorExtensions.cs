/*
 * Feeds chunks to the collector in order and returns the first complete payload, throwing on an
 * out-of-order chunk; chunks after the final one are not consumed.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Bluetooth
{
	public static class ChunkedBleWriteCollectorExtensions
	{
		public static byte[] Collect(this IEnumerable<ByteChunk> chunkSequence, ChunkedBleWriteCollector collector)
		{
			foreach (var chunk in chunkSequence)
			{
				var result = collector.Accept(chunk);
				switch (result)
				{
					case FinalByteChunk final:
						return final.CompletePayload;
					case OutOfOrderByteChunk bad:
						throw new InvalidOperationException($"Invalid byte chunk: {bad.Message}");
					default:
						break;
				}
			}

			// Reached when the sequence ends before a final chunk.
			return Array.Empty<byte>();
		}
	}
}
