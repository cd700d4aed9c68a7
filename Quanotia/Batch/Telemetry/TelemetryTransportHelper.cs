/*
 * Shared compile-time constants for telemetry messages: property keys, command names, protocol
 * version, template names and sim version numbers. Producers and readers of telemetry use them to
 * agree on the same keys and values.
 */
namespace Quanotia.Batch.Telemetry
{
    public static class TelemetryTransportHelper
    {
        /// <summary>
        /// Message property keys. The two content-type values below pair with
        /// ContentTypePropertyName.
        /// </summary>
        public const string DeviceIdPropertyName = "iothub-connection-device-id";
        public const string SerialNumberPropertyName = "serial-number";
        public const string ContentSchemaPropertyName = "iothub-message-schema";
        public const string ContentTypePropertyName = "content-type";
        public const string ContentTypeJsonValue = "application/json";
        public const string ContentTypeProtobufValue = "application/x-protobuf";
        public const string CommandPropertyName = "CMD";

        /// <summary>
        /// Values carried under the CMD property that identify which kind of telemetry a message
        /// holds.
        /// </summary>
        public const string MessageCommandNameRossOne = "RegularStatusUpdate";
        public const string MessageCommandName = "SystemStatusTelemetry";
        public const string MessageCommandNameTransport = "RossTransportTelemetry";
        public const string MessageGridTieCommandNameTransport = "GridTieTransportTelemetry";
        public const string MessageRTDv2 = "RDTv2";
        public const string MessageRoss2Point19Command = "219";

        /// <summary>
        /// Key and value for the message protocol version property.
        /// </summary>
        public const string MsgProtocolVersionPropertyName = "v";
        public const string MessageEmsProProtocolVersion = "4.0";

        public const string Ross1Template = "Template-R1";
        public const string Ross2Template = "Template";
        public const string Ross25Template = "Template-R25";
        public const string RossGridTieTemplate = "Template-GridTie";
        public const string Ross2Point13Plus = "Template-R2-13";
        public const string EmsProTemplate = "Template-EmsPro";
        public const string EmsTemplate = "Template-Ems";
        public const string Ross2Point19Plus = "Template-R2-19";


        /// <summary>
        /// Sim versions run from 1 to 8 without gaps. Because they are const, callers compile the
        /// values in, so changing one means rebuilding every assembly that uses it.
        /// </summary>
        public const int Ross1SimVersion = 1;
        public const int Ross2SimVersion = 2;
        public const int Ross25SimVersion = 3;
        public const int RossGridTieSimVersion = 4;
        public const int Ross2Point13SimVersion = 5; // SimVersion 4 converted to a protobuf binary format.
        public const int EmsProSimVersion = 6;
        public const int Ross2Point19PlusVersion = 7; // SimVersion 5 converted to a protobuf binary format.
        public const int EmsSimVersion = 8;
    }
}
