/*
 * Immutable carriers for an AC-coupled setting: the read form pairs a nullable flag with a
 * nullable device twin version, and the write form holds a required flag.
 */
namespace Quanotia.Contracts.Bluetooth;

public class AcCoupledReadTransferDto
{
    public AcCoupledReadTransferDto(bool? acCoupled, long? deviceTwinVersion)
    {
        AcCoupled = acCoupled;
        DeviceTwinVersion = deviceTwinVersion;
    }

    public bool? AcCoupled { get; }
    public long? DeviceTwinVersion { get; }
}

public class AcCoupledWriteTransferDto
{
    public AcCoupledWriteTransferDto(bool isAcCoupled)
    {
        IsAcCoupled = isAcCoupled;
    }

    public bool IsAcCoupled { get; }
}
