// Stands in for Mono.Android's Xamarin.Android.Net.AndroidClientHandler: HTTP through the
// platform's own handler.
namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : System.Net.Http.HttpClientHandler
    {
    }
}
