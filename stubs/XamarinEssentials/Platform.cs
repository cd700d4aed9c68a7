// Stands in for Xamarin.Essentials' Android Platform class, which the served (netstandard)
// Xamarin.Essentials lacks: it takes the activity the Essentials APIs act on and the permission
// results meant for them. Nothing in the installer app calls an Essentials API that needs the
// activity or asks Essentials for a permission, so both have nothing to do.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions,
            global::Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
