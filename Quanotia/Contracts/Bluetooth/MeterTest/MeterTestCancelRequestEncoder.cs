/*
 * Packs a meter test cancel request into one flag byte followed by the UTF-8 test id, and unpacks
 * it again. Encode and Decode share this header layout.
 */
using System.Text;

namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public class MeterTestCancelRequestEncoder : IDecoder<MeterTestCancelRequestDto>
    {
        private const byte CancelField = 1;

        public MeterTestCancelRequestDto Decode(byte[] bytes)
        {
            return new MeterTestCancelRequestDto()
            {
                CancelAllPendingTests = (bytes[0] & CancelField) == CancelField,
                MeterTestId = Encoding.UTF8.GetString(bytes, 1, bytes.Length - 1)
            };
        }

        public byte[] Encode(MeterTestCancelRequestDto payload)
        {
            var requestIdBytes = Encoding.UTF8.GetBytes(payload.MeterTestId ?? string.Empty);
            var bytes = new byte[1 + requestIdBytes.Length];
            // Bit 0 holds CancelAllPendingTests. A null MeterTestId encodes as no id bytes, so it
            // decodes as an empty string, not null. Decode needs at least one byte.
            bytes[0] |= (byte)(payload.CancelAllPendingTests ? CancelField : 0);
            requestIdBytes.CopyTo(bytes,1);
            return bytes;
        }
    }
}
