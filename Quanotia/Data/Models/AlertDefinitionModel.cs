namespace Quanotia.Data.Models
{
    /// <summary>
    /// Encapsulate app decisions about alerts
    /// </summary>
    public class AlertDefinitionModel
    {

        public AlertDefinitionModel(string monitorConditionType, bool reboot, bool email)
        {
            MonitorConditionType = monitorConditionType;
            Reboot = reboot;
            Email = email;
            // Every definition starts as "Error"; only code in this assembly can change it through
            // the internal setter.
            AlertType = "Error";
        }

        /// <summary>
        /// Name of an AlertType: e.g. "Error" (more in future)
        /// </summary>
        public string AlertType { get; internal set; }
        public bool Reboot { get; }
        public bool Email { get; }
        /// <summary>
        /// e.g. "ENetLockoutOfError"
        /// </summary>
        public string MonitorConditionType { get; }
    }
}
