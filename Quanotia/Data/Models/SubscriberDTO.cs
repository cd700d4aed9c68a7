/*
 * Describes a subscriber offer for a site: its display texts, whether an Nmi or installer id is
 * needed, whether it is subscribed, and the current Nmi and installer values.
 */
namespace Quanotia.Data.Models
{
    public class SubscriberDTO
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string DialogMessage { get; set; }

        public bool RequiresNmi { get; set; }

        public bool RequiresInstallerId { get; set; }

        public bool Subscribed { get; set; }

        public string CurrentNmi { get; set; }

        public string CurrentInstallerId { get; set; }

        public string CurrentInstallerDisplayName { get; set; }

        public int Id { get; set; }

        // The mode that this subscription supports e.g. Mode1 or Mode2
        public string DisplayMode { get; set; }
    }
}
