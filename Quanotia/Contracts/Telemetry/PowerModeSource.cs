namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// What triggered the setting of the power mode
    /// </summary>
    public enum PowerModeSource
    {
        /// <summary>
        /// The source is unknown
        /// </summary>
        Unspecified = 0,
        /// <summary>
        /// Chosen by the system because no higher priority source was active
        /// </summary>
        Defaults = 1,
        /// <summary>
        /// The desired settings have caused the selection of the desired PowerMode
        /// </summary>
        DesiredSettings = 2,
        /// <summary>
        /// The PowerMode is currently being controlled by one of the defined schedules
        /// </summary>
        Schedules = 3,
        /// <summary>
        /// The PowerMode is being controlled by the Demand Response Enabling Device
        /// </summary>
        Dred = 4,
        /// <summary>
        /// The PowerMode is being controlled by the Smart relays auto-charge mode.
        /// </summary>
        AutoCharge = 5,
        /// <summary>
        /// The PowerMode is being controlled by the Site Coordinator
        /// </summary>
        SiteCoordinator = 6,
        /// <summary>
        /// The PowerMode is being controlled by a Full Charge Request from the cloud
        /// </summary>
        FullChargeRequest = 7,
        /// <summary>
        /// The PowerMode is being controlled by a Force Charge Request from the BMS
        /// </summary>
        BMSForceChargeRequest = 8,
        /// <summary>
        /// The PowerMode is being controlled by a Balance Charge Request from the cloud
        /// </summary>
        BalanceChargeRequest = 9
    }
}
