/*
 * Summarises a managed setting and converts it to and from a compact byte layout. Bytes 0 to 3
 * hold MaxIndex as a little-endian int32, byte 4 holds the Disabled flag, and the remaining bytes
 * hold SettingId in UTF-8. Encoding and then decoding returns the same values, except that a null
 * SettingId comes back as an empty string.
 */
using System;
using System.Buffers.Binary;
using System.Text;

namespace Quanotia.Contracts.Bluetooth
{
    public class ManagedSettingsSummaryDto
    {
        public ManagedSettingsSummaryDto(int maxIndex, bool? disabled, string settingId)
        {
            MaxIndex = maxIndex;
            Disabled = disabled;
            SettingId = settingId;
        }

        public int MaxIndex { get; }
        public bool? Disabled { get; }
        public string SettingId { get; }
    }

    public class ManagedSettingsSummaryEncoder
    {
        public byte[] Encode(ManagedSettingsSummaryDto summary)
        {
            // Tri-state flag as a signed byte: true is 127, false is -128 and null is -1.
            sbyte encodedBool = summary.Disabled.HasValue ? (summary.Disabled.Value ? (sbyte)127 : (sbyte)-128) : (sbyte)-1;
            byte[] stringBytes = Encoding.UTF8.GetBytes(summary.SettingId ?? string.Empty);
            var result = new byte[5 + stringBytes.Length];
            BinaryPrimitives.WriteInt32LittleEndian(result, summary.MaxIndex);
            result[4] = (byte)encodedBool;
            stringBytes.CopyTo(result, 5);
            return result;
        }

        public ManagedSettingsSummaryDto Decode(byte[] payload)
        {
            int maxIndex = BinaryPrimitives.ReadInt32LittleEndian(payload);
            // Only 127 and -128 map to true and false; any other byte, -1 included, decodes as
            // null.
            bool? disabled = (sbyte)payload[4] switch
            {
                -128 => false,
                127 => true,
                _ => null,
            };
            // Decode needs at least 5 bytes; with exactly 5 the id is empty.
            string settingId = Encoding.UTF8.GetString(payload, 5, payload.Length - 5);
            return new ManagedSettingsSummaryDto(maxIndex, disabled, settingId);
        }

    }
}
