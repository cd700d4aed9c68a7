/*
 * Text strings for subscribe, unsubscribe and request-unsubscribe dialogs.
 */
namespace Quanotia.Public.Subscriptions
{
    public class SubscribeDialogTextDto
    {
        public string Subscribe { get; set; }
        public string Unsubscribe { get; set; }
        public string Requestunsubscribe { get; set; }
    }
}
