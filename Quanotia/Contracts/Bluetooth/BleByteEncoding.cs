/*
 * Converts settings, telemetry and identity objects to and from compact little-endian byte
 * payloads for Bluetooth transfer. Every encoder has a decoder that reads the same fixed offsets.
 * Missing values travel as in-band markers rather than separate flags: Int32.MinValue,
 * ushort.MaxValue, 0xFF, zero, or a 127/-128/0 byte for true/false/null. Each pair must therefore
 * agree on both the marker and the offset. Settings payloads share one shape: a
 * configuration-state byte, the desired and reported values, then a UTF-8 request id that runs to
 * the end of the buffer. The solar, grid, inverter and system status payloads begin with a
 * reading-type byte that encoders set to zero and decoders skip, and no state is shared between
 * calls beyond two constants.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using NodaTime;
using Quanotia.Contracts.Capabilities;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Network;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth
{
    public static class BleByteEncoding
    {
        /// <summary>
        /// Written in place of a null serial number. A real serial whose text equals this constant
        /// will also decode as null.
        /// </summary>
        private const string SerialNumberNullDiscriminant = "RB";

        /// <summary>
        /// Builds a pipe-separated id from H for a human actor or A otherwise, the answer
        /// character, the command, the value, the first eight characters of userId and the Unix
        /// time in whole seconds. For example, true, 'Y', "cmd", "1", "abcdefgh12" and a time of
        /// 1000 seconds give "H|Y|cmd|1|abcdefgh|1000". Substring throws
        /// ArgumentOutOfRangeException when userId has fewer than eight characters.
        /// </summary>
        public static string GenerateDesiredId( bool isHumanActor, char answer, string command, string value, string userId, Instant time )
        {
            return $"{( isHumanActor ? "H" : "A" )}|{answer}|{command}|{value}|{userId.Substring( 0, 8 )}|{time.ToUnixTimeSeconds()}";
        }

        /// <summary>
        /// Produces raw deflate data with no zlib or gzip header, so the result can be read back
        /// only by a raw deflate reader such as Decompress, given the same encoding.
        /// </summary>
        public static byte[] Compress( string str, Encoding encoding )
        {
            var bytes = encoding.GetBytes( str );

            using ( var msi = new MemoryStream( bytes ) )
            using ( var mso = new MemoryStream() )
            {
                // The deflate stream must be disposed before ToArray is called, because disposal
                // flushes the final compressed block. Disposing it also closes mso, but
                // MemoryStream.ToArray still returns the contents of a closed stream.
                using ( var deflateStream = new DeflateStream( mso, CompressionMode.Compress ) )
                {
                    msi.CopyTo( deflateStream );
                }

                return mso.ToArray();
            }
        }

        public static byte[] EncodeAcCoupledRead( AcCoupledReadTransferDto transferDto )
        {
            var bytes = new byte[ 9 ];
            // Nine bytes in all. Byte 0 is the tri-state flag: 127 for true, -128 stored as 0x80
            // for false, 0 for unknown. Bytes 1 to 8 hold the twin version as an Int64.
            bytes[ 0 ] = (byte) ( transferDto.AcCoupled.HasValue ? transferDto.AcCoupled.Value ? 127 : -128 : 0 );
            // A null twin version is written as -1, which the decoder maps back to null.
            BinaryPrimitives.WriteInt64LittleEndian( bytes.AsSpan().Slice( 1 ), transferDto.DeviceTwinVersion ?? -1 );
            return bytes;
        }

        public static AcCoupledReadTransferDto DecodeAcCoupledRead( byte[] bytes )
        {
            // Only the exact byte 127 reads as true. Zero is null, and any other byte, not just
            // 0x80, reads as false.
            var acCoupled = (sbyte) bytes[ 0 ] == 0 ? null : (sbyte) bytes[ 0 ] == 127 ? true : (bool?) false;
            var deviceTwinVersion = BinaryPrimitives.ReadInt64LittleEndian( bytes.AsSpan().Slice( 1 ) );
            // A stored version of -1 always decodes as null, so a real version of -1 comes back as
            // null.
            return new AcCoupledReadTransferDto( acCoupled, deviceTwinVersion == -1 ? null : (long?) deviceTwinVersion );
        }

        public static byte[] EncodeAcCoupled( AcCoupledWriteTransferDto acCoupledTransferDto )
        {
            // One byte, 0xFF for true and 0x00 for false, with no null state.
            return new[] { (byte) ( acCoupledTransferDto.IsAcCoupled ? 0xff : 0x00 ) };
        }

        public static AcCoupledWriteTransferDto DecodeAcCoupled( byte[] payload )
        {
            // Only 0xFF counts as true; every other byte decodes as false. The payload must hold
            // at least one byte.
            return new AcCoupledWriteTransferDto( payload[ 0 ] == 0xFF );
        }

        /// <summary>
        /// Reverses Compress: the payload must be raw deflate data, and the same encoding must be
        /// used to rebuild the string.
        /// </summary>
        public static string Decompress( byte[] payload, Encoding encoding )
        {
            using ( var msi = new MemoryStream( payload ) )
            using ( var mso = new MemoryStream() )
            {
                // Only the input stream is handed to the deflate stream, so mso stays open after
                // this block and its bytes are read below.
                using ( var deflateStream = new DeflateStream( msi, CompressionMode.Decompress ) )
                {
                    deflateStream.CopyTo( mso );
                }

                var  readString = encoding.GetString( mso.ToArray() );
                return readString;
            }
        }

        public static BatteryDetectionResult DecodeBatteryDetectionResult( ReadOnlyMemory<byte> bytes )
        {
            // Reads the eleven-byte layout that EncodeBatteryDetectionResult writes. Bytes 0 to 6
            // are the state, desired count, desired manufacturer, reported count, reported
            // manufacturer, currently-reporting count and current manufacturer; bytes 7 to 10 are
            // the total capacity.
            var state = (SettingConfigurationState) bytes.Span[ 0 ];
            var desiredNumberOfBatteries = (int) bytes.Span[ 1 ];
            // Manufacturer bytes are reinterpreted as signed, so 0xFF comes back as -1 rather than
            // 255. This matches an encoder that wrote a negative enum value.
            var desiredManufacturerHintEnum = (Manufacturer) unchecked( (sbyte) bytes.Span[ 2 ] );
            var reportedNumberOfBatteries = (int) bytes.Span[ 3 ];
            var reportedManufacturerHintEnum = (Manufacturer) unchecked( (sbyte) bytes.Span[ 4 ] );
            var numberCurrentlyReporting = (int) bytes.Span[ 5 ];
            var currentReportedManufacturer = (Manufacturer) unchecked( (sbyte) bytes.Span[ 6 ] );
            // Capacity is a whole Int32 that is multiplied back by Capacity.Unit. Any fraction
            // dropped when AsInt was called on encode is not recovered.
            var totalCapacity = BinaryPrimitives.ReadInt32LittleEndian( bytes.Span.Slice( 7, 4 ) );

            return new BatteryDetectionResult( state,
                                               desiredNumberOfBatteries,
                                               desiredManufacturerHintEnum,
                                               reportedNumberOfBatteries,
                                               reportedManufacturerHintEnum,
                                               numberCurrentlyReporting,
                                               currentReportedManufacturer,
                                               totalCapacity * Capacity.Unit );
        }

        // This is how many bytes the encoded battery describes
        private const int EncodedBatteryLength = 7;

        /// <summary>
        /// The layout is a header byte that is not checked, a signed battery count, a two-byte age
        /// in seconds, then seven bytes per battery starting at offset 4. A count of -1 or 0 yields
        /// an empty battery array.
        /// </summary>
        public static (Duration? AgeOfLatestRunningInfo, (Capacity Capacity, decimal Soc, Volt Volt, Ampere Ampere)[] Batteries) DecodeBatteryStatus( ReadOnlyMemory<byte> bytes )
        {
            var span = bytes.Span;
            var firstByte = span[ 0 ];
            // Read as signed so that the -1 the encoder writes for a null battery list makes the
            // loop below run zero times.
            var batteryCount = (sbyte) span[ 1 ];
            var ageOfMostRecentRunningUdpSeconds = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 2 ) );

            // A local iterator cannot capture a span, so this reads from bytes instead. ToArray
            // runs it to completion before the method returns.
            IEnumerable<(Capacity, decimal, Volt, Ampere)> ReadBattery()
            {
                for ( var i = 0; i < batteryCount; i++ )
                {
                    // Battery i starts at 4 + 7i: battery 0 at offset 4, battery 1 at 11, battery
                    // 2 at 18.
                    var byteOffset = i * EncodedBatteryLength + 4;
                    // Within a battery: capacity ushort at +0, SoC percent byte at +2, voltage
                    // ushort at +3, signed current Int16 at +5. The capacity is scaled by
                    // Capacity.Centi, and voltage and current by Volt.Deci and Ampere.Deci.
                    var capacityCentiAmpereHours = BinaryPrimitives.ReadUInt16LittleEndian( bytes.Span.Slice( byteOffset ) );
                    var soc = bytes.Span[ byteOffset + 2 ];
                    var volt = BinaryPrimitives.ReadUInt16LittleEndian( bytes.Span.Slice( byteOffset + 3 ) );
                    var current = BinaryPrimitives.ReadInt16LittleEndian( bytes.Span.Slice( byteOffset + 5 ) );

                    // The SoC byte is a percent turned back into a fraction, so a stored 87
                    // becomes 0.87.
                    yield return ( capacityCentiAmpereHours * Capacity.Centi, (decimal) soc / 100, volt * Volt.Deci, current * Ampere.Deci);
                }
            }

            // ushort.MaxValue is the marker for no running info. Any other value, including zero,
            // is an age in seconds.
            var ageOfMostRecentRunningUdp = ageOfMostRecentRunningUdpSeconds != ushort.MaxValue
                                                ? (Duration?) Duration.FromSeconds( ageOfMostRecentRunningUdpSeconds )
                                                : null;

            return ( ageOfMostRecentRunningUdp, ReadBattery().ToArray() );
        }

        public static ReadOnlyMemory<byte> EncodeBatteryStatus( Duration? ageOfLatestRunningInfo, (Capacity Capacity, decimal Soc, Volt Volt, Ampere Ampere)[] batteryUnits )
        {
            // Four header bytes plus seven per battery, so a null or empty list gives a four-byte
            // payload.
            var bytes = new byte[ 4 + ( batteryUnits?.Length ?? 0 ) * EncodedBatteryLength ];
            var span = bytes.AsSpan();

            // The header byte is fixed at 1 and is not read back by DecodeBatteryStatus.
            bytes[ 0 ] = 1;
            // A null list is written as -1 (0xFF) and an empty list as 0. Both decode to an empty
            // array, so the two cases cannot be told apart after decoding.
            bytes[ 1 ] = (byte) (sbyte) ( batteryUnits?.Length ?? -1 );
            // A null age becomes 65535, which the decoder turns back into null. Other ages are
            // cast from double, dropping any fraction of a second.
            var lastUpdateAge = ageOfLatestRunningInfo.HasValue ? (ushort) ageOfLatestRunningInfo.Value.TotalSeconds : ushort.MaxValue;
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 2 ), lastUpdateAge );

            if ( batteryUnits == null || batteryUnits.Length == 0 ) { return bytes; }

            for ( var i = 0; i < batteryUnits.Length; i++ )
            {
                var (capacity, soc, voltage, currentFlow) = batteryUnits[ i ];
                var capacityCenti = capacity.AsUShort( Capacity.Centi );
                // The offsets here are the decoder's offsets plus 4, because the encoder adds the
                // header size on each write instead of computing a base offset.
                BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( i * EncodedBatteryLength + 4 ), capacityCenti );
                // Convert.ToByte rounds to the nearest integer, taking halves to the even
                // neighbour, and throws OverflowException outside 0..255. So 0.874 gives 87, and
                // 0.865 gives 86.5, which rounds to 86.
                span[ i * EncodedBatteryLength + 6 ] = Convert.ToByte( soc * 100 );
                var voltageDeci = voltage.AsUShort( Volt.Deci );
                BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( i * EncodedBatteryLength + 7 ), voltageDeci );
                var currentDeci = currentFlow.AsShort( Ampere.Deci );
                BinaryPrimitives.WriteInt16LittleEndian( span.Slice( i * EncodedBatteryLength + 9 ), currentDeci );
            }

            return bytes;
        }

        public static ReadOnlyMemory<byte> EncodeSolarStatus( InverterSolarStatusDto status )
        {
            // Byte 0 is the reading type and bytes 1 to 2 the age. Power, voltage and current for
            // two phases follow as ushorts at offsets 3 to 14.
            var bytes = new byte[ 21 ]; // 2 phases composed of Watt, Volt, Amp as ushorts + UDP Age ushort + 1 byte of reading descriptor.

            // A null status returns the buffer with every byte zero.
            if ( status is null )
            {
                return bytes;
            }

            var span = bytes.AsSpan();

            bytes[ 0 ] = 0x00; // This is the reading type -> full set of readings, no different to what we know about it, decided not to bother with the thought of partial readings.
            // When there is no age, the phase readings are left zero and the age is set to 65535.
            // DecodeSolarStatus turns that into a null age and an empty phase array.
            if ( status.Age is null )
            {
                BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 1 ), ushort.MaxValue );
                return bytes;
            }

            // ushort.MaxValue converts implicitly to decimal, so this selects the decimal
            // overload. Seconds are rounded to a whole number, then held within 0..65535: 12.6
            // becomes 13, and 70000 becomes 65535, which then decodes as no age.
            var clampAge = Clamp( decimal.Zero, ushort.MaxValue );
            var encodedUdpAge = clampAge( (decimal) status.Age.Value.TotalSeconds );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 1 ), (ushort) encodedUdpAge );
            // Phases must hold at least two entries. Entry 0 fills offsets 3 to 8 and entry 1
            // fills offsets 9 to 14, with power in Watt.Unit and voltage and current in their Deci
            // units.
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 3 ), status.Phases[ 0 ].Power.AsUShort( Watt.Unit ) );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 5 ), status.Phases[ 0 ].Voltage.AsUShort( Volt.Deci ) );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 7 ), status.Phases[ 0 ].Current.AsUShort( Ampere.Deci ) );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 9 ), status.Phases[ 1 ].Power.AsUShort( Watt.Unit ) );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 11 ), status.Phases[ 1 ].Voltage.AsUShort( Volt.Deci ) );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 13 ), status.Phases[ 1 ].Current.AsUShort( Ampere.Deci ) );

            return bytes;
        }

        public static (Duration? AgeOfLatestRunningInfo, (Watt Power, Volt Volt, Ampere Amps)[] Solar) DecodeSolarStatus( ReadOnlyMemory<byte> bytes )
        {
            var span = bytes.Span;
            var readingType = span[ 0 ];
            var ageOfLatestRunningInfo = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 1 ) );

            // The marker age returns before any phase data is read, so a no-age payload needs only
            // its first three bytes.
            if ( ageOfLatestRunningInfo == ushort.MaxValue )
            {
                return ( null, Array.Empty<(Watt Power, Volt Volt, Ampere Amps)>() );
            }

            var power = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 3 ) );
            var voltage = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 5 ) );
            var current = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 7 ) );
            var power2 = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 9 ) );
            var voltage2 = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 11 ) );
            var current2 = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 13 ) );

            var phases = new[]
                         {
                             ( power * ( Watt.Unit ), voltage * ( Volt.Deci ), current * ( Ampere.Deci ) ),
                             ( power2 * ( Watt.Unit ), voltage2 * ( Volt.Deci ), current2 * ( Ampere.Deci ) ),
                         }.ToArray();

            // The marker case has already returned above, so the age here is always non-null.
            return ( ageOfLatestRunningInfo != ushort.MaxValue ? (Duration?) Duration.FromSeconds( ageOfLatestRunningInfo ) : null, phases );
        }

        /// <summary>
        /// Reads the layout written by EncodeGridStatus. Byte 0, the reading type, is skipped.
        /// Bytes 1 to 2 hold the age in seconds, then voltage, current, frequency and total active
        /// power follow as signed Int32 milli-unit values at offsets 3, 7, 11 and 15. The span must
        /// hold at least 19 bytes.
        /// </summary>
        public static (Volt? Voltage,
            Ampere? GridCurrent,
            Watt? TotalActivePower,
            Frequency? Frequency,
            Duration? AgeOfLatestGridStatus) DecodeGridStatus( ReadOnlySpan<byte> bytes )
        {
            var ageOfGridStatusSeconds = BinaryPrimitives.ReadUInt16LittleEndian( bytes.Slice( 1 ) );
            var gridVoltageMilliVolts = BinaryPrimitives.ReadInt32LittleEndian( bytes.Slice( 3 ) );
            var gridCurrentMilliAmps = BinaryPrimitives.ReadInt32LittleEndian( bytes.Slice( 7 ) );
            var frequencyMilliHertz = BinaryPrimitives.ReadInt32LittleEndian( bytes.Slice( 11 ) );
            var totalActivePowerMilliWatts = BinaryPrimitives.ReadInt32LittleEndian( bytes.Slice( 15 ) );

            // Int32.MinValue marks a missing reading. Every other value, including negatives, is
            // scaled by the milli unit.
            var gridVoltage = gridVoltageMilliVolts != Int32.MinValue
                                  ? (Volt) ( gridVoltageMilliVolts * ( Volt.Milli ) )
                                  : (Volt?) null;
            var gridAmps = gridCurrentMilliAmps != Int32.MinValue ? (Ampere) ( gridCurrentMilliAmps * ( Ampere.Milli ) ) : (Ampere?) null;
            var totalActivePower = totalActivePowerMilliWatts != Int32.MinValue ? (Watt) ( totalActivePowerMilliWatts * ( Watt.Milli ) ) : (Watt?) null;
            var hertz = frequencyMilliHertz != Int32.MinValue ? (Frequency) ( frequencyMilliHertz * ( Frequency.Milli ) ) : (Frequency?) null;
            // A 65535 age decodes as null. The encoder writes that value for a missing age and for
            // any age of 65535 seconds or more.
            var ageOfGridStatus = ageOfGridStatusSeconds != ushort.MaxValue
                                      ? (Duration?) Duration.FromSeconds( ageOfGridStatusSeconds )
                                      : null;

            return ( gridVoltage, gridAmps, totalActivePower, hertz, ageOfGridStatus );
        }

        public static ReadOnlyMemory<byte> EncodeGridStatus( InstallerAppGridStatusDto status )
        {
            // Uses the offsets DecodeGridStatus reads, inside a 21-byte buffer. A null status
            // returns all zeros.
            var bytes = new byte[ 21 ];
            if ( status is null )
            {
                return bytes;
            }

            var span = bytes.AsSpan();

            bytes[ 0 ] = 0x00; // This is the reading type -> full set of readings, no different to what we know about it, decided not to bother with the thought of partial readings.
            // A null duration, or one of 65535 seconds or more, becomes the 65535 marker and
            // decodes as null. Shorter ages are cut to whole seconds.
            var uDPAge = status.Duration.HasValue && status.Duration.Value.TotalSeconds < ushort.MaxValue ? (ushort) status.Duration.Value.TotalSeconds : ushort.MaxValue;
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 1 ), uDPAge );
            // Each reading is stored as whole milli units in an Int32, with Int32.MinValue
            // standing for null, mirroring DecodeGridStatus.
            var volt = status.GridVoltage.HasValue ? status.GridVoltage.Value.AsInt( Volt.Milli ) : Int32.MinValue;
            BinaryPrimitives.WriteInt32LittleEndian( span.Slice( 3 ), volt );
            var ampere = status.GridCurrent.HasValue ? status.GridCurrent.Value.AsInt( Ampere.Milli ) : Int32.MinValue;
            BinaryPrimitives.WriteInt32LittleEndian( span.Slice( 7 ), ampere );
            var frequency = status.Frequency.HasValue ? status.Frequency.Value.AsInt( Frequency.Milli ) : Int32.MinValue;
            BinaryPrimitives.WriteInt32LittleEndian( span.Slice( 11 ), frequency );
            var totalActiveGridPower = status.TotalActiveGridPower.HasValue
                                           ? status.TotalActiveGridPower.Value.AsInt( Watt.Milli )
                                           : Int32.MinValue;
            BinaryPrimitives.WriteInt32LittleEndian( span.Slice( 15 ), totalActiveGridPower );

            return bytes;
        }

        public static ReadOnlyMemory<byte> EncodeBatteryDetectionResult( SettingConfigurationState state,
                                                                         int desiredNumberOfBatteries,
                                                                         Manufacturer desiredManufacturerHintEnum,
                                                                         int reportedNumberOfBatteries,
                                                                         Manufacturer reportedManufacturerHintEnum,
                                                                         int numberCurrentlyReporting,
                                                                         Manufacturer currentReportedManufacturer,
                                                                         Capacity totalCapacity )
        {
            // Seven single bytes plus one Int32. The decoder reads counts back unsigned, so only
            // 0..255 survives. Manufacturers are read back signed, so -128..127 survives.
            var bytes = new byte[ 1 + 1 + 1 + 1 + 1 + 1 + 1 + 4];
            bytes[ 0 ] = (byte) state;
            bytes[ 1 ] =(byte)desiredNumberOfBatteries;
            bytes[ 2 ] = (byte) desiredManufacturerHintEnum;
            bytes[ 3 ] = (byte) reportedNumberOfBatteries;
            bytes[ 4 ] = (byte) reportedManufacturerHintEnum;
            bytes[ 5 ] = (byte) numberCurrentlyReporting;
            bytes[ 6 ] = (byte) currentReportedManufacturer;
            // The capacity goes in as the Int32 from AsInt(), which the decoder multiplies by
            // Capacity.Unit.
            BinaryPrimitives.WriteInt32LittleEndian( bytes.AsSpan().Slice( 7, 4 ), totalCapacity.AsInt() );

            return bytes;
        }

        public static ReadOnlyMemory<byte> EncodeSafetyCountry( SettingConfigurationState state, int? desiredSafetyCountryHexCode, int? reportedSafetyCountryHexCode, string id )
        {
            var idBytes = Encoding.UTF8.GetBytes( id ?? string.Empty );
            // Layout: the state byte, the desired code at bytes 1 to 4, the reported code at bytes
            // 5 to 8, then the UTF-8 id from offset 9 to the end. A null id adds no bytes.
            var bytes = new byte[ 1 + 4 + 4 + idBytes.Length ];
            bytes[ 0 ] = (byte) state;
            // A null code is written as Int32.MinValue, which DecodeSafetyCountry maps back to
            // null.
            BinaryPrimitives.WriteInt32LittleEndian( bytes.AsSpan().Slice( 1, 4 ), desiredSafetyCountryHexCode ?? Int32.MinValue );
            BinaryPrimitives.WriteInt32LittleEndian( bytes.AsSpan().Slice( 5, 4 ), reportedSafetyCountryHexCode ?? Int32.MinValue );
            if ( idBytes.Length > 0 ) { idBytes.CopyTo( bytes, 9 ); }

            return bytes;
        }


        /// <summary>
        /// The request id is everything after byte 8, so its length comes from the payload length
        /// alone. A payload built with a null id decodes with an empty string, not null.
        /// </summary>
        public static (SettingConfigurationState State,
            int? DesiredSafetyCountryHexCode,
            int? ReportedSafetyCountryHexCode,
            string RequestId) DecodeSafetyCountry( ReadOnlyMemory<byte> incomingPayload )
        {
            var configurationState = (SettingConfigurationState) incomingPayload.Span[ 0 ];
            var desiredSafetyCountryHexCode = BinaryPrimitives.ReadInt32LittleEndian( incomingPayload.Span.Slice( 1, 4 ) );
            var reportedSafetyCountryHexCode = BinaryPrimitives.ReadInt32LittleEndian( incomingPayload.Span.Slice( 5, 4 ) );
            return ( configurationState,
                     desiredSafetyCountryHexCode != Int32.MinValue ? desiredSafetyCountryHexCode : (int?) null,
                     reportedSafetyCountryHexCode != Int32.MinValue ? reportedSafetyCountryHexCode : (int?) null,
                     Encoding.UTF8.GetString( incomingPayload.Span.Slice( 9 ).ToArray() ) );
        }

        /// <summary>
        /// Each power factor travels as one signed byte of hundredths, with zero standing for null.
        /// The id follows from offset 3.
        /// </summary>
        public static ReadOnlyMemory<byte> EncodePowerFactor( SettingConfigurationState state,
                                                              decimal? desiredPowerFactorMinus1to1,
                                                              decimal? reportedPowerFactorMinus1To1,
                                                              string requestId )
        {
            var idBytes = Encoding.UTF8.GetBytes( requestId ?? string.Empty );
            var bytes = new byte[ 1 + 1 + 1 + idBytes.Length ];
            bytes[ 0 ] = (byte) state;
            // The decimal-to-sbyte cast drops any fraction toward zero and throws
            // OverflowException outside -128..127 hundredths. For example, -0.95 becomes -95,
            // stored as 0xA1, and 0.955 becomes 95.
            bytes[ 1 ] = desiredPowerFactorMinus1to1.HasValue ? (byte) (sbyte) ( desiredPowerFactorMinus1to1.Value * 100 ) : (byte) 0;
            bytes[ 2 ] = reportedPowerFactorMinus1To1.HasValue ? (byte) (sbyte) ( reportedPowerFactorMinus1To1.Value * 100 ) : (byte) 0;
            if ( idBytes.Length > 0 ) { idBytes.CopyTo( bytes, 3 ); }

            return bytes;
        }

        public static (SettingConfigurationState State,
            decimal? DesiredPowerFactorMinus1to1,
            decimal? ReportedPowerFactorMinus1To1,
            string RequestId) DecodePowerFactor( ReadOnlyMemory<byte> incomingPayload )
        {
            var configurationState = (SettingConfigurationState) incomingPayload.Span[ 0 ];
            // Zero means null, so a real power factor of 0, or one under 0.01 in size that was cut
            // to 0, decodes as null. Byte 0xA1 reads as -95 and gives -0.95.
            var desiredPowerFactor = incomingPayload.Span[ 1 ] != 0 ? (decimal) (sbyte) incomingPayload.Span[ 1 ] / 100 : (decimal?) null;
            var reportedPowerFactor = incomingPayload.Span[ 2 ] != 0 ? (decimal) (sbyte) incomingPayload.Span[ 2 ] / 100 : (decimal?) null;
            return ( configurationState,
                     desiredPowerFactor,
                     reportedPowerFactor,
                     Encoding.UTF8.GetString( incomingPayload.Span.Slice( 3 ).ToArray() ) );
        }

        public static ReadOnlyMemory<byte> EncodeShading( SettingConfigurationState state, bool? desiredEnableShadowScan, bool? reportedEnableShadowScan, string id )
        {
            var idBytes = Encoding.UTF8.GetBytes( id ?? string.Empty );
            var bytes = new byte[ 1 + 1 + 1 + idBytes.Length ];
            bytes[ 0 ] = (byte) state;
            // Uses the same tri-state scheme as the AC-coupled read: 127 for true, -128 stored as
            // 0x80 for false, 0 for null. The id follows from offset 3.
            bytes[ 1 ] = (byte) ( desiredEnableShadowScan.HasValue ? ( desiredEnableShadowScan.Value ? 127 : -128 ) : 0 );
            bytes[ 2 ] = (byte) ( reportedEnableShadowScan.HasValue ? ( reportedEnableShadowScan.Value ? 127 : -128 ) : 0 );
            if ( idBytes.Length > 0 ) { idBytes.CopyTo( bytes, 3 ); }

            return bytes.AsMemory();
        }

        public static (
            SettingConfigurationState State,
            bool? DesiredEnableShadowScan,
            bool? ReportedEnableShadowScan,
            string RequestId)
            DecodeShading( ReadOnlyMemory<byte> incomingPayload )
        {
            var configurationState = (SettingConfigurationState) incomingPayload.Span[ 0 ];
            // Zero is null, and any nonzero byte other than 127 reads as false.
            var desiredEnableShadowScan = (sbyte) incomingPayload.Span[ 1 ] != 0 ? (bool?) ( incomingPayload.Span[ 1 ] == 127 ) : null;
            var reportedEnableShadowScan = (sbyte) incomingPayload.Span[ 2 ] != 0 ? (bool?) ( incomingPayload.Span[ 2 ] == 127 ) : null;
            return ( configurationState,
                     desiredEnableShadowScan,
                     reportedEnableShadowScan,
                     Encoding.UTF8.GetString( incomingPayload.Span.Slice( 3 ).ToArray() ) );
        }

        /// <summary>
        /// Returns a function that holds a value between min and max. Math.Min is applied before
        /// Math.Max, so if min exceeds max the result is always min.
        /// </summary>
        public static Func<ushort, ushort> Clamp( ushort min, ushort max )
        {
            return value => Math.Max( Math.Min( value, max ), min );
        }

        /// <summary>
        /// Unlike the ushort overload, this one rounds first with Math.Round, which takes halves to
        /// the even neighbour. So 2.5 gives 2 and 3.5 gives 4; with short bounds, -40000.4 rounds
        /// to -40000 and is held at -32768.
        /// </summary>
        public static Func<decimal, decimal> Clamp( decimal min, decimal max )
        {
            return value => Math.Max( Math.Min( Math.Round( value, 0 ), max ), min );
        }

        public static byte[] EncodeInstallerAppSystemStatus( InstallerAppSystemStatusDto status )
        {
            // Offsets: byte 0 reading type; band ages at 1, 3, 5 and 7; SoC percent at 9; battery,
            // grid, solar, AC load and backup load as Int16 at 10, 12, 14, 16 and 18. A null
            // status returns all zeros.
            var bytes = new byte[ 2 * 4 + 2 * 6 ]; // Reading type byte + 4 ushort ages + SoC byte + 5 shorts.

            if ( status == null )
            {
                return bytes;
            }

            var span = bytes.AsSpan();

            bytes[ 0 ] = 0x00; // This is the reading type -> full set of readings, no different to what we know about it, decided not to bother with the thought of partial readings.

            // We encode ushorts preferentially here because we want to encode the infinity case cleanly.
            var bandBUdpAge = status.BandBAge == Duration.MaxValue ? ushort.MaxValue : (ushort) status.BandBAge.TotalSeconds;
            // Only an age exactly equal to Duration.MaxValue maps to the 65535 marker. Other ages
            // are cast from their total seconds, dropping any fraction.
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 1 ), bandBUdpAge );

            var bandCAge = status.BandCAge == Duration.MaxValue ? ushort.MaxValue : (ushort) status.BandCAge.TotalSeconds;
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 3 ), bandCAge );

            var bandDAge = status.BandDAge == Duration.MaxValue ? ushort.MaxValue : (ushort) status.BandDAge.TotalSeconds;
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 5 ), bandDAge );

            var bandEAge = status.BandEAge == Duration.MaxValue ? ushort.MaxValue : (ushort) status.BandEAge.TotalSeconds;
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( 7 ), bandEAge );

            // This is the decimal overload. SoC from 0..1 is scaled to a percent, rounded and held
            // within 0..100, so 0.456 gives 46 and 1.2 gives 100.
            var clampUShort = Clamp( decimal.Zero, 100 );
            var soc = clampUShort( status.BatterySoC0to1 * 100 );
            var socUshort = Convert.ToByte( soc );
            span[ 9 ] = socUshort;

            // short.MinValue and short.MaxValue convert implicitly to decimal but not to ushort,
            // so this also selects the decimal overload. Each power is rounded and held within
            // -32768..32767 before Convert.ToInt16 runs, so that conversion cannot overflow.
            var clamp = Clamp( short.MinValue, short.MaxValue );
            var batteryShort = clamp( status.Battery.AsDecimal() );
            var batteryUShort = Convert.ToInt16(batteryShort);
            BinaryPrimitives.WriteInt16LittleEndian( span.Slice( 10, 2 ), batteryUShort );

            var gridShort = clamp( status.Grid.AsDecimal() );
            var gridUShort = Convert.ToInt16( gridShort );
            BinaryPrimitives.WriteInt16LittleEndian( span.Slice( 12, 2 ), gridUShort );

            var solarShort = clamp( status.Solar.AsDecimal() );
            var solarUShort = Convert.ToInt16( solarShort );
            BinaryPrimitives.WriteInt16LittleEndian( span.Slice( 14, 2 ), solarUShort );

            var acLoadShort = clamp( status.AcLoad.AsDecimal() );
            var acLoadUShort = Convert.ToInt16( acLoadShort );
            BinaryPrimitives.WriteInt16LittleEndian( span.Slice( 16, 2 ), acLoadUShort );

            var backupLoadShort = clamp( status.BackupLoad.AsDecimal() );
            var backupLoadUShort = Convert.ToInt16( backupLoadShort );
            BinaryPrimitives.WriteInt16LittleEndian( span.Slice( 18, 2 ), backupLoadUShort );

            return bytes;
        }

        /// <summary>
        /// Layout: the state byte, the desired tri-state flag at 1, the desired limit Int32 at 2 to
        /// 5, the reported flag at 6, the reported limit at 7 to 10, then the UTF-8 id from 11. An
        /// Int32.MinValue limit decodes as null.
        /// </summary>
        public static (SettingConfigurationState State,
                       bool? DesiredSiteRequiresExportLimit,
                       Watt? DesiredSiteExportLimit,
                       bool? ReportedSiteRequiresExportLimit,
                       Watt? ReportedSiteExportLimit,
                       string RequestId) DecodeSiteExportLimit( ReadOnlyMemory<byte> incomingPayload )
        {
            var configurationState = (SettingConfigurationState) incomingPayload.Span[ 0 ];
            // Zero is null, 127 is true, and any other nonzero byte is false; the same rule
            // applies to byte 6.
            var desiredSiteRequiresExportLimit = ( sbyte ) incomingPayload.Span[ 1 ] != 0 ? (bool?) ( incomingPayload.Span[ 1 ] == 127 ) : null;
            var desiredSiteExportLimit = BinaryPrimitives.ReadInt32LittleEndian( incomingPayload.Span.Slice( 2, 4 ) );
            var reportedSiteRequiresExportLimit = ( sbyte ) incomingPayload.Span[ 6 ] != 0 ? (bool?) ( incomingPayload.Span[ 6 ] == 127 ) : null;
            var reportedSiteExportLimit = BinaryPrimitives.ReadInt32LittleEndian( incomingPayload.Span.Slice( 7, 4 ) );
            return ( configurationState,
                     desiredSiteRequiresExportLimit,
                     desiredSiteExportLimit != int.MinValue ? (Watt?) ( desiredSiteExportLimit * Watt.Unit ) : null,
                     reportedSiteRequiresExportLimit,
                     reportedSiteExportLimit != int.MinValue ? (Watt?) ( reportedSiteExportLimit * Watt.Unit ) : null,
                     Encoding.UTF8.GetString( incomingPayload.Span.Slice( 11 ).ToArray() ) );
        }

        /// <summary>
        /// Mirrors DecodeSiteExportLimit. Limits are stored in whole Watt.Unit values via AsInt,
        /// and a null id leaves the payload at exactly 11 bytes.
        /// </summary>
        public static byte[] EncodeSiteExportLimit( SettingConfigurationState configurationState,
                                                    bool? siteRequiresExportLimit,
                                                    Watt? siteExportLimit,
                                                    bool? reportedSiteRequiresExportLimit,
                                                    Watt? reportedSiteExportLimit,
                                                    string id )
        {
            var idBytes = Encoding.UTF8.GetBytes( id ?? string.Empty );
            var response = new byte[ 1 + 1 + 4 + 1 + 4 + idBytes.Length ];
            var responseSpan = response.AsSpan();
            var configurationStateByteValue = (byte) configurationState;
            responseSpan[ 0 ] = configurationStateByteValue;
            responseSpan[ 1 ] = (byte) ( siteRequiresExportLimit.HasValue ? siteRequiresExportLimit.Value ? 127 : -128 : 0 );
            BinaryPrimitives.WriteInt32LittleEndian( responseSpan.Slice( 2, 4 ), siteExportLimit != null ? siteExportLimit.Value.AsInt( Watt.Unit ) : int.MinValue );
            responseSpan[ 6 ] = (byte) ( reportedSiteRequiresExportLimit.HasValue ? reportedSiteRequiresExportLimit.Value ? 127 : -128 : 0 );
            BinaryPrimitives.WriteInt32LittleEndian( responseSpan.Slice( 7, 4 ), reportedSiteExportLimit != null ? reportedSiteExportLimit.Value.AsInt( Watt.Unit ) : int.MinValue );
            // An empty id array copies nothing, so no length guard is needed here.
            idBytes.CopyTo( response, 11 );
            return response;
        }

        /// <summary>
        /// Uses the same offsets as DecodeSiteExportLimit, but the flag bytes carry a limit type.
        /// The type is read as signed, and 0xFF means null.
        /// </summary>
        public static (SettingConfigurationState State,
                       GoodWeSiteExportLimitType? DesiredExportLimitType,
                       Watt? DesiredSiteExportLimit,
                       GoodWeSiteExportLimitType? ReportedExportLimitType,
                       Watt? ReportedSiteExportLimit,
                       string RequestId) DecodeAS4777GoodWeSiteExportLimit( ReadOnlyMemory<byte> incomingPayload )
        {
            var configurationState = (SettingConfigurationState) incomingPayload.Span[ 0 ];
            var desiredExportLimitType = incomingPayload.Span[ 1 ] != 255
                                             ? (GoodWeSiteExportLimitType?) (GoodWeSiteExportLimitType) (sbyte) incomingPayload.Span[ 1 ]
                                             : null;
            var desiredSiteExportLimit = BinaryPrimitives.ReadInt32LittleEndian( incomingPayload.Span.Slice( 2, 4 ) );
            var reportedExportLimitType = incomingPayload.Span[ 6 ] != 255
                                              ? (GoodWeSiteExportLimitType?) (GoodWeSiteExportLimitType) (sbyte) incomingPayload.Span[ 6 ]
                                              : null;
            var reportedSiteExportLimit = BinaryPrimitives.ReadInt32LittleEndian( incomingPayload.Span.Slice( 7, 4 ) );
            return ( configurationState,
                     desiredExportLimitType,
                     desiredSiteExportLimit != int.MinValue ? (Watt?) ( desiredSiteExportLimit * Watt.Unit ) : null,
                     reportedExportLimitType,
                     reportedSiteExportLimit != int.MinValue ? (Watt?) ( reportedSiteExportLimit * Watt.Unit ) : null,
                     Encoding.UTF8.GetString( incomingPayload.Span.Slice( 11 ).ToArray() ) );
        }

        public static byte[] EncodeAS4777GoodWeSiteExportLimit( SettingConfigurationState configurationState,
                                                                GoodWeSiteExportLimitType? desiredExportLimitType,
                                                                Watt? desiredSiteExportLimit,
                                                                GoodWeSiteExportLimitType? reportedExportLimitType,
                                                                Watt? reportedSiteExportLimit,
                                                                string id )
        {
            var idBytes = Encoding.UTF8.GetBytes( id ?? string.Empty );
            var response = new byte[ 1 + 1 + 4 + 1 + 4 + idBytes.Length ];
            var responseSpan = response.AsSpan();
            var configurationStateByteValue = (byte) configurationState;
            responseSpan[ 0 ] = configurationStateByteValue;
            // The type is narrowed to sbyte and then stored as a byte. A null type writes 0xFF.
            responseSpan[ 1 ] = desiredExportLimitType.HasValue ? (byte) (sbyte) desiredExportLimitType.Value : (byte) 0xff;
            BinaryPrimitives.WriteInt32LittleEndian( responseSpan.Slice( 2, 4 ), desiredSiteExportLimit != null ? desiredSiteExportLimit.Value.AsInt( Watt.Unit ) : int.MinValue );
            responseSpan[ 6 ] = reportedExportLimitType.HasValue ? (byte) (sbyte) reportedExportLimitType.Value : (byte) 0xff;
            BinaryPrimitives.WriteInt32LittleEndian( responseSpan.Slice( 7, 4 ), reportedSiteExportLimit != null ? reportedSiteExportLimit.Value.AsInt( Watt.Unit ) : int.MinValue );
            idBytes.CopyTo( response, 11 );
            return response;
        }

        public static ReadOnlyMemory<byte> EncodeInverterStatus( InverterStatusDto status )
        {
            // Fourteen bytes: the reading type, desired mode, desired power ushort, reported mode,
            // reported power ushort, inverter work mode, battery work mode, grid mode, and a
            // UInt32 error code at offset 10. A null status returns zeros.
            var bytes = new byte[ 1 + 3 * 2 + 4 + 3 ];
            if ( status == null )
            {
                return bytes;
            }

            var span = bytes.AsSpan();

            int offset = 0;
            bytes[ offset++ ] = 0x00; // This is the reading type -> full set of readings, no different to what we know about it, decided not to bother with the thought of partial readings.

            // A null mode is written as 0, which decodes as the enum's zero value rather than
            // null. Only the power fields and the fields after them have null markers.
            bytes[ offset++ ] = (byte) ( status.DesiredInverterMode ?? 0 );
            // A null power writes 65535, which DecodeInverterStatus turns back into null.
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( offset, 2 ),
                                                      status.DesiredInverterPower?.AsUShort( Watt.Unit ) ?? ushort.MaxValue );
            offset += 2;
            bytes[ offset++ ] = (byte) ( status.ReportedInverterMode ?? 0 );
            BinaryPrimitives.WriteUInt16LittleEndian( span.Slice( offset, 2 ),
                                                      status.ReportedInverterPower?.AsUShort( Watt.Unit ) ?? ushort.MaxValue );
            offset += 2;
            // 0xFF marks a missing inverter work mode, battery work mode or grid mode.
            bytes[ offset++ ] = (byte) ( status.InverterWorkMode == null ? 0xff : (byte) status.InverterWorkMode );
            bytes[ offset++ ] = (byte) ( status.BatteryWorkMode == null ? 0xff : (byte) status.BatteryWorkMode );
            bytes[ offset++ ] = (byte) ( status.GridMode == null ? 0xff : (byte) status.GridMode );
            // A null error code is written as uint.MaxValue, which the decoder maps back to null.
            BinaryPrimitives.WriteUInt32LittleEndian( span.Slice( offset, 4 ),
                                                      status.ErrorMessage == null ? uint.MaxValue : (uint) status.ErrorMessage );
            offset += 4;
            return bytes;
        }

        /// <summary>
        /// Walks the encoder's offsets with a running index. The constructor takes the error mode
        /// before the grid mode and the battery mode last, an order that differs from the byte
        /// order.
        /// </summary>
        public static InverterStatusDto DecodeInverterStatus( ReadOnlyMemory<byte> bytes )
        {
            var span = bytes.Span;

            var index = 0;

            index++; // This is the reading type -> full set of readings, no different to what we know about it, decided not to bother with the thought of partial readings.

            // Mode bytes are cast directly, so a 0 written for a null mode comes back as the
            // enum's zero value.
            var desiredMode = (InverterModeValue) span[ index++ ];

            var desiredPower = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( index ) );
            var desiredPowerValue = desiredPower != ushort.MaxValue ? (Watt?) (desiredPower * ( Watt.Unit )) : null;
            index += 2;

            var reportedMode = (InverterModeValue) span[ index++ ];

            var reportedPower = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( index ) );
            var reportedPowerValue = reportedPower != ushort.MaxValue ? (Watt?) (reportedPower * ( Watt.Unit )) : null;
            index += 2;

            // 0xFF becomes null; any other byte is cast to the enum unchecked.
            var workMode = span[ index ] != 0xff ? (InverterWorkMode?) span[ index ] : null;
            index++;

            var battMode = span[ index ] != 0xff ? (BattMode?) span[ index ] : null;
            index++;

            var gridMode = span[ index ] != 0xff ? (GridMode?) span[ index ] : null;
            index++;

            // Reads the four-byte error code at offset 10. uint.MaxValue decodes as null.
            var errorMessageIndex = BinaryPrimitives.ReadUInt32LittleEndian( span.Slice( index ) );
            var errorMode = errorMessageIndex != uint.MaxValue ? (InverterErrorMode?) errorMessageIndex : null;
            index += 2;

            return new InverterStatusDto( desiredMode,
                                          desiredPowerValue,
                                          reportedMode,
                                          reportedPowerValue,
                                          workMode,
                                          errorMode,
                                          gridMode,
                                          battMode );
        }

        public static InstallerAppSystemStatusDto DecodeInstallerAppSystemStatus( ReadOnlyMemory<byte> bytes )
        {
            var span = bytes.Span;

            // Reads the 20-byte layout written by EncodeInstallerAppSystemStatus. The reading-type
            // byte is read here but not interpreted.
            var readingType = span[ 0 ];

            var bandBAge = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 1 ) );
            var bandCAge = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 3 ) );
            var bandDAge = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 5 ) );
            var bandEAge = BinaryPrimitives.ReadUInt16LittleEndian( span.Slice( 7 ) );
            // A stored 46 gives 0.46, undoing the percent scaling done on encode.
            var soc = span[ 9 ] / 100.0M; // Divide by 100 to get SoC

            var batteryShort = BinaryPrimitives.ReadInt16LittleEndian( bytes.Slice( 10, 2 ).Span );
            var gridShort = BinaryPrimitives.ReadInt16LittleEndian( bytes.Slice( 12, 2 ).Span );
            var solarShort = BinaryPrimitives.ReadInt16LittleEndian( bytes.Slice( 14, 2 ).Span );
            var acLoadShort = BinaryPrimitives.ReadInt16LittleEndian( bytes.Slice( 16, 2 ).Span );
            var backupLoadShort = BinaryPrimitives.ReadInt16LittleEndian( bytes.Slice( 18, 2 ).Span );

            // Powers come back as whole values already clamped to the int16 range. An age of
            // ushort.MaxValue decodes as Duration.MaxValue; other ages are plain seconds.
            return new InstallerAppSystemStatusDto( soc,
                                                    (Watt) batteryShort,
                                                    (Watt) gridShort,
                                                    (Watt) solarShort,
                                                    (Watt) acLoadShort,
                                                    (Watt) backupLoadShort,
                                                    bandBAge == ushort.MaxValue ? Duration.MaxValue : Duration.FromSeconds( bandBAge ),
                                                    bandCAge == ushort.MaxValue ? Duration.MaxValue : Duration.FromSeconds( bandCAge ),
                                                    bandDAge == ushort.MaxValue ? Duration.MaxValue : Duration.FromSeconds( bandDAge ),
                                                    bandEAge == ushort.MaxValue ? Duration.MaxValue : Duration.FromSeconds( bandEAge ) );
        }

        public static byte[] EncodeDeviceId( string id )
        {
            // The "D" format requires 32 hex digits in hyphen-separated groups and throws
            // FormatException otherwise. ToByteArray uses the 16-byte Guid layout, in which the
            // first three groups are little-endian, so the bytes do not follow the textual hex
            // order.
            return Guid.ParseExact( id, "D" ).ToByteArray();
        }

        public static Guid DecodeDeviceId( byte[] deviceIdBytes )
        {
            // Requires exactly 16 bytes, laid out as EncodeDeviceId writes them.
            return new Guid( deviceIdBytes );
        }

        public static byte[] Encode( NetworkAdaptorStatusDto result )
        {
            // Six bytes: WLAN status and signal, WWAN status and signal, LAN status, then 0xFF or
            // 0 for HasLanIana.
            var array = new byte[ 6 ]; // Maximum of 6 bytes

            var mem = array.AsMemory();

            mem.Span[ 0 ] = (byte) result.WlanStatus;
            // A null signal is written as 0, which the decoder treats as null.
            mem.Span[ 1 ] = result.WlanSignal ?? 0;
            mem.Span[ 2 ] = (byte) result.WwanStatus;
            mem.Span[ 3 ] = result.WwanSignal ?? 0;
            mem.Span[ 4 ] = (byte) result.LanStatus;

            mem.Span[ 5 ] = result.HasLanIana ? (byte) 0xff : (byte) 0;
            return array;
        }

        public static NetworkAdaptorStatusDto DecodeNetworkStatusDto( ReadOnlyMemory<byte> bytes )
        {
            var span = bytes.Span;
            var wlanOnOff = (NetworkStatusEnum) span[ 0 ];
            // Zero is the null marker, so a real signal of 0 decodes as null.
            byte? wlanSignal = span[ 1 ] != 0 ? span[ 1 ] : (byte?) null;
            var wwanOnOff = (NetworkStatusEnum) span[ 2 ];
            byte? wwanSignal = span[ 3 ] != 0 ? span[ 3 ] : (byte?) null;
            var lanOnOff = (NetworkStatusEnum) span[ 4 ];
            // Only 0xFF gives true; any other byte is false.
            var hasLanIana = span[ 5 ] == 0xff;

            return new NetworkAdaptorStatusDto( wlanOnOff, wlanSignal, wwanOnOff, wwanSignal, lanOnOff, hasLanIana );
        }

        public static byte[] EncodeSerialNumber( string serialNumber )
        {
            // Null is written as the marker's UTF-8 bytes. That keeps it apart from an empty
            // serial, which encodes as zero bytes.
            if ( serialNumber is null )
            {
                var stringBytes = Encoding.UTF8.GetBytes( SerialNumberNullDiscriminant );
                return stringBytes;
            }

            var bytes = Encoding.UTF8.GetBytes( serialNumber );
            return bytes;
        }

        public static string DecodeSerialNumber( byte[] serialNumberBytes )
        {
            var stringValue = Encoding.UTF8.GetString( serialNumberBytes );
            // Only an exact match with the marker becomes null; every other string, including an
            // empty one, is returned as decoded.
            return stringValue == SerialNumberNullDiscriminant ? null : stringValue;
        }

        /// <summary>
        /// Reads eight bytes: the manufacturer hint as an Int32 at 0 to 3 and the battery count as
        /// an Int32 at 4 to 7. The hint is cast to the enum without any range check.
        /// </summary>
        public static (BatteryDetectionManufacturerHintEnum ManufacturerHintEnum, int NumberOfBatteries) DecodeInstigateBatteryDetectionRequest( ReadOnlyMemory<byte> bytes )
        {
            var manufacturerHintBytes = bytes.Slice( 0, 4 );
            var manufacturerHint = BinaryPrimitives.ReadInt32LittleEndian( manufacturerHintBytes.Span );
            var batteryDetectionManufacturerHintEnum = (BatteryDetectionManufacturerHintEnum) manufacturerHint;

            var numberOfBatteriesBytes = bytes.Slice( 4, 4 );
            var numberOfBatteries = BinaryPrimitives.ReadInt32LittleEndian( numberOfBatteriesBytes.Span );

            return ( batteryDetectionManufacturerHintEnum, numberOfBatteries );
        }
        
        public static ReadOnlyMemory<byte> EncodeInstigateBatteryDetectionRequest( BatteryDetectionManufacturerHintEnum manufacturerHintEnum, int numberOfBatteries )
        {
            var bytes = new byte[ 4 + 4]; // Int32, battery hint + number of batteries.
            var mem = bytes.AsMemory();

            // The hint goes into the first four bytes and the count into the next four, matching
            // DecodeInstigateBatteryDetectionRequest.
            BinaryPrimitives.WriteInt32LittleEndian( mem.Span, (int) manufacturerHintEnum );
            BinaryPrimitives.WriteInt32LittleEndian( mem.Slice( 4, 4 ).Span, numberOfBatteries );

            return bytes;
        }


        public static ReadOnlyMemory<byte> EncodeWifiNetworkDto( AvailableWifiNetworkDto network )
        {
            // A null SSID shortens the payload to the single NetworksRemaining byte.
            // DecodeWifiNetwork detects this form by its length of 1.
            if ( network.Ssid == null ) { return new[] { network.NetworksRemaining }; }

            var ssidBytes = Encoding.UTF8.GetBytes( network.Ssid );
            // Four header bytes (networks remaining, signal bars, authentication type, encryption
            // type) come before the UTF-8 SSID. An empty non-null SSID gives exactly four bytes.
            var bytes = new byte[ 2 + 2 + ssidBytes.Length ];
            bytes[ 0 ] = network.NetworksRemaining;
            bytes[ 1 ] = network.SignalBars0to5;
            bytes[ 2 ] = (byte) network.AuthenticationType;
            bytes[ 3 ] = (byte) network.EncryptionType;
            ssidBytes.CopyTo( bytes, 4 );
            return bytes;
        }

        public static AvailableWifiNetworkDto DecodeWifiNetwork( ReadOnlyMemory<byte> bytes )
        {
            // A one-byte payload is the "no SSID" form. It decodes with the remaining count, a null
            // SSID and all other fields zero.
            if ( bytes.Span.Length == 1 )
            {
                return new AvailableWifiNetworkDto( bytes.Span[ 0 ], 0, 0, 0, null );
            }

            var networksRemaining = bytes.Span[ 0 ];
            var signalBars = bytes.Span[ 1 ];
            var authenticationType = bytes.Span[ 2 ];
            var encryptionType = bytes.Span[ 3 ];
            var ssid = Encoding.UTF8.GetString( bytes.Span.Slice( 4 ).ToArray() );
            // The constructor order is remaining, authentication, encryption, signal bars, SSID,
            // which is not the byte order. An empty SSID comes back as an empty string, not null.
            return new AvailableWifiNetworkDto( networksRemaining, authenticationType, encryptionType, signalBars, ssid );
        }

        public static CapabilityFlags DecodeCapability( ReadOnlyMemory<byte> bytes )
        {
            // Requires at least eight bytes; any extra bytes are ignored. Bits with no named flag
            // survive the cast unchanged.
            var read = BinaryPrimitives.ReadUInt64LittleEndian( bytes.Span );
            return (CapabilityFlags) read;
        }

        public static ReadOnlyMemory<byte> EncodeCapability( CapabilityFlags capabilities )
        {
            var bytes = new byte[ 8 ];
            // All 64 flag bits are written little-endian into eight bytes, matching
            // DecodeCapability.
            BinaryPrimitives.WriteUInt64LittleEndian( bytes.AsSpan(), (ulong) capabilities );
            return bytes;
        }
    }
}
