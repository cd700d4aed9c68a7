/*
 * Two-way conversion between a raw byte array and a typed payload of type TOUT.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public interface IDecoder<TOUT>
    {
        TOUT Decode(byte[] bytes);
        byte[] Encode(TOUT payload);
    }
}
