// Stands in for Xamarin.Essentials' Android Platform class, which the served (netstandard)
// Xamarin.Essentials lacks: it takes the activity the Essentials APIs act on and the permission
// results meant for them. Nothing in the installer app asks Essentials for a permission, so no
// result finds a request waiting.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static global::Android.App.Activity CurrentActivity { get; private set; }

        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            CurrentActivity = activity;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions,
            global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
