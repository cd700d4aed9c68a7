/*
 * Step issue codes; None, being first, is the enum's default value.
 */
namespace Quanotia.MeterCheck
{
	public enum MeterCheckIssue
	{
		None,
		Unknown,
		WrongCtDirection,
		BatteryBelowMinSoc,
		NoDataFromStep,
		PowerDetectedFromHousehold,
	}
}
