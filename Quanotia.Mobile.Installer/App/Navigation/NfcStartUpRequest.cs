namespace Quanotia.Mobile.Installer.App.Navigation
{
    /// <summary>
    /// What the app was started for: the inverter id an NFC tag's link carries, or nothing for a
    /// plain launch.
    /// </summary>
    public class NfcStartUpRequest
    {
        public NfcStartUpRequest()
        {
        }

        public NfcStartUpRequest(string id)
        {
            Id = id;
        }

        /// <summary>
        /// The inverter's id, starting "RB" or "EM"; null when the app was not started from a tag.
        /// </summary>
        public string Id { get; }
    }
}
