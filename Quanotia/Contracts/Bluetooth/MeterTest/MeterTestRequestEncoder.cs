/*
 * Packs a meter test request into a flag byte followed by the UTF-8 request id, and unpacks it.
 * Decode reads the same bits that Encode sets.
 */
using System.Text;

namespace Quanotia.Contracts.Bluetooth.MeterTest;

public class MeterTestRequestEncoder : IDecoder<MeterTestRequestDto>
{
    const byte ForceField = 1;
    const byte StartImmediatelyField = 2;

    public MeterTestRequestDto Decode(byte[] bytes)
    {
        return new MeterTestRequestDto()
        {
            Force = (bytes[0]&ForceField) == ForceField,
            StartImmediately = (bytes[0]&StartImmediatelyField) == StartImmediatelyField,
            Id = Encoding.UTF8.GetString(bytes, 1, bytes.Length-1),
        };
    }

    public byte[] Encode(MeterTestRequestDto payload)
    {
        var requestIdBytes = Encoding.UTF8.GetBytes(payload.Id??string.Empty);
        var bytes = new byte[1 + requestIdBytes.Length];
        // Bit 0 is Force and bit 1 is StartImmediately, so both set gives 3. A null Id is sent as
        // no bytes and decodes as an empty string.
        bytes[0] |= (byte)(payload.Force ? ForceField : 0);
        bytes[0] |= (byte)(payload.StartImmediately ? StartImmediatelyField: 0);
        requestIdBytes.CopyTo(bytes, 1);
        return bytes;
    }
}
