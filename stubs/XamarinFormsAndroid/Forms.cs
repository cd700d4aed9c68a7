// Stands in for Xamarin.Forms.Platform.Android's Forms.Init: it gives the served Xamarin.Forms the
// platform services and system resources it needs before an Application can be created, with the
// activity as the main thread.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices((global::Android.App.Activity)activity);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
        }

        private class ResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class AndroidPlatformServices : IPlatformServices
        {
            private readonly global::Android.App.Activity activity;

            public AndroidPlatformServices(global::Android.App.Activity activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// Fixed at false here, while Xamarin.Forms on Android reports true on any thread other
            /// than the UI thread.
            /// </summary>
            public bool IsInvokeRequired => false;

            /// <summary>
            /// Always Light here, while Xamarin.Forms on Android takes the theme from the night
            /// mode of the app's configuration.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action)
            {
                activity.RunOnUiThread(action);
            }

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public Ticker CreateTicker() => throw NotOnStandIn();

            public string GetHash(string input) => throw NotOnStandIn();

            public string GetMD5Hash(string input) => throw NotOnStandIn();

            public Color GetNamedColor(string name) => throw NotOnStandIn();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw NotOnStandIn();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                throw NotOnStandIn();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw NotOnStandIn();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw NotOnStandIn();

            public void OpenUriAction(Uri uri) => throw NotOnStandIn();

            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw NotOnStandIn();

            public void QuitApplication()
            {
                activity.Finish();
            }

            private static NotSupportedException NotOnStandIn() =>
                new NotSupportedException("Nothing in the installer app uses this platform service.");
        }
    }
}
