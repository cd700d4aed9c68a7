/*
 * Pairs an installer's proponent id with its display name.
 */
namespace Quanotia.Data.Models
{
    public class SubscriptionInstaller
    {
        public string ProponentId { get; set; }

        public string DisplayName { get; set; }
    }
}
