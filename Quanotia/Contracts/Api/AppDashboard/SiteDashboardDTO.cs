namespace Quanotia.Contracts.Api.AppDashboard
{
    public enum SitePowerSourceEnum
    {
        //DONT CHANGE THE ORDERING FOR THIS ENUM
        //The order of these are also aligned with the _power_source_pretty arrays
        //within the FMS Dashboard DB Query for following up firmware compatibility (see FMS Dashboard).
        //Changing the order will mean a DB query is required to update the stored enums after any change
        Idle,
        /// <summary>
        /// Order defines the stored integers; Idle is zero.
        /// </summary>
        AllSolar,
        MostlySolar,
        AllGrid,
        MostlyGrid,
        AllBattery,
        MostlyBattery,
    }

    public enum SiteStatusEnum
    {
        /// <summary>
        /// Healthy is zero, so an unset status reads as healthy.
        /// </summary>
        Healthy,
        Offline,
        RequiresAttention
    }
}
