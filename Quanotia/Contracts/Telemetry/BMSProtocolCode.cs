/*
 * BMS protocol identifiers, not flags, so values must not be combined. The values skip 5, 10 and
 * 14–29, and two are hexadecimal (0x0101=257, 0x11F=287).
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum BMSProtocolCode : ushort
    {
        ATSDevice = 0,
        AlphaBMS = 1,
        ATLBMS = 2,
        PYLONBMS_I = 3,
        PYLONMS_II = 4,
        LishenBMS = 6,
        BYDBMS = 7,
        LGBMS = 8,
        BYDBMU = 9,
        GCLBMS = 11,
        PYLONBMS_Plus = 12,
        LishenJP = 13,
        GoodWeProtocol = 30,
        ProtoWareHouse = 31,
        LeadAcidBattery = 32,
        /// <summary>
        /// Declared before BMSBattery (33) even though its value is larger; declaration order does
        /// not affect values.
        /// </summary>
        PylonTech = 0x0101,
        BMSBattery = 33,
        EMSBattery = 0x11F
    }
}
