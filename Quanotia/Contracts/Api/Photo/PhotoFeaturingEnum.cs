/*
 * Names what a photo shows, each value with a Description giving its display text.
 */
using System.ComponentModel;

namespace Quanotia.Contracts.Api.Photo
{
	public enum PhotoFeaturingEnum
	{
		[Description("Other")]
		Other = 0,
		[Description("Inverter")]
		Inverter = 1,
		[Description("Switchboard")]
		Switchboard = 2,
		[Description("Solar Panels")]
		SolarPanels = 3,
	}
}
