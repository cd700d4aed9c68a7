/*
 * Relay summaries and their 17-byte wire form. RelayStateEncoder.Encode writes a leading byte of
 * 1, then four 4-byte groups for relays 1 to 4. Each group holds installed, base state, override
 * and whether the name starts with "Relay", each as a tri-state signed byte. Decode skips the
 * leading byte and reads the same groups into a RelayStateSummaryDto, so desired settings go in
 * and summaries come out.
 */
using System;
using System.Runtime.InteropServices;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Bluetooth
{
    public class IndividualRelaySummaryDto
    {
        public IndividualRelaySummaryDto(bool? installed, bool? baseState, bool? @override, bool? isDefaultName)
        {
            Installed = installed;
            BaseState = baseState;
            Override = @override;
            IsDefaultName = isDefaultName;
        }

        public bool? Installed { get; }

        public bool? BaseState { get; }

        public bool? Override { get; }
        public bool? IsDefaultName { get; }
    }

    public class RelayStateSummaryDto
    {
        public RelayStateSummaryDto(IndividualRelaySummaryDto relay1, IndividualRelaySummaryDto relay2, IndividualRelaySummaryDto relay3, IndividualRelaySummaryDto relay4)
        {
            Relay1 = relay1;
            Relay2 = relay2;
            Relay3 = relay3;
            Relay4 = relay4;
        }

        public IndividualRelaySummaryDto Relay1 { get; }
        public IndividualRelaySummaryDto Relay2 { get; }
        public IndividualRelaySummaryDto Relay3 { get; }
        public IndividualRelaySummaryDto Relay4 { get; }
    }

    public class RelayStateEncoder
    {
        public byte[] Encode(RelayDesiredSettings relaySettings)
        {
            var relaysBytes = new byte[1 + 16];
            var relays = relaysBytes.AsSpan();
            // Decode does not read this byte; the relay groups start at offset 1.
            relays[0] = 1; // should contains fields

            // Groups sit at offsets 1, 5, 9 and 13, and MemoryMarshal.Cast reinterprets the bytes
            // as sbyte in place, so the writes land in relaysBytes.
            EncodeOneRelayInto(
                MemoryMarshal.Cast<byte, sbyte>(relays.Slice(1, 4)),
                relaySettings.Relay1);
            EncodeOneRelayInto(
                MemoryMarshal.Cast<byte, sbyte>(relays.Slice(5, 4)),
                relaySettings.Relay2);
            EncodeOneRelayInto(
                MemoryMarshal.Cast<byte, sbyte>(relays.Slice(9, 4)),
                relaySettings.Relay3);
            EncodeOneRelayInto(
                MemoryMarshal.Cast<byte, sbyte>(relays.Slice(13, 4)),
                relaySettings.Relay4);

            return relaysBytes;
        }

        internal static void EncodeOneRelayInto(Span<sbyte> destination, IndividualRelayDesiredSettings relay)
        {
            // A null relay yields -1 in all four bytes through the null-conditional chain.
            destination[0] = GetSbyte(relay?.Installed);
            destination[1] = GetSbyte(relay?.BaseState);
            destination[2] = GetSbyte(relay?.Override);
            // Case-insensitive prefix test: "relay 2" gives 127, "Pump" gives -128 and a null name
            // gives -1.
            destination[3] = GetSbyte(relay?.Name?.StartsWith("Relay", StringComparison.InvariantCultureIgnoreCase));
        }

        internal static sbyte GetSbyte(bool? state)
        {
            // Same tri-state code as ManagedSettingsSummaryEncoder: 127 for true, -128 for false
            // and -1 for null.
            return state switch
            {
                true => (sbyte)127,
                false => (sbyte)-128,
                null => (sbyte)-1,
            };
        }

        /// <summary>
        /// Inverse of GetSbyte; every byte other than 127 and -128 decodes as null.
        /// </summary>
        internal static bool? FromSbyte(sbyte @byte) =>
            @byte switch
            {
                -128 => false,
                127 => true,
                _ => (bool?)null,
            };

        /// <summary>
        /// Needs at least 17 bytes; slicing a shorter span throws.
        /// </summary>
        public RelayStateSummaryDto Decode(ReadOnlyMemory<byte> relaySettings)
        {
            var shorts = MemoryMarshal.Cast<byte, sbyte>(relaySettings.Span);
            // First byte will be the contains fields
            return new RelayStateSummaryDto(
                DecodeOneRelay(shorts.Slice(1, 4)),
                DecodeOneRelay(shorts.Slice(5, 4)),
                DecodeOneRelay(shorts.Slice(9, 4)),
                DecodeOneRelay(shorts.Slice(13, 4)));
        }


        /// <summary>
        /// Reads a group in the order EncodeOneRelayInto writes it, so the fourth byte becomes
        /// IsDefaultName.
        /// </summary>
        internal static IndividualRelaySummaryDto DecodeOneRelay(ReadOnlySpan<sbyte> readOnlySpan)
        {
            bool? installed = FromSbyte(readOnlySpan[0]);
            bool? baseState = FromSbyte(readOnlySpan[1]);
            bool? @override = FromSbyte(readOnlySpan[2]);
            bool? fromSbyte = FromSbyte(readOnlySpan[3]);

            return new IndividualRelaySummaryDto(installed, baseState, @override, fromSbyte);
        }
    }
}
