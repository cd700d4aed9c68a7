/*
 * Immutable result of a comms-status read: inverter comms status, BandAAge (null when unknown) and
 * whether settings can be applied.
 */
namespace Quanotia.Contracts.Bluetooth
{
	public class BleCommsStatusDto
	{
		public BleCommsStatusDto(InverterCommunicationStatusEnum status, NodaTime.Duration? bandAAge, bool isReadyForSettings)
		{
			Status = status;
			BandAAge = bandAAge;
			IsReadyForSettings = isReadyForSettings;
		}

		public InverterCommunicationStatusEnum Status { get; }
		public NodaTime.Duration? BandAAge { get; }
		public bool IsReadyForSettings { get; }
	}
}
