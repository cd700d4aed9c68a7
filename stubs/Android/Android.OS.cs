// Stands in for Mono.Android's Android.OS: saved-state bundles (the stand-in saves no state) and
// the running Android version, 12 (API 31).
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public class PersistableBundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        S = 31
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; } = BuildVersionCodes.S;
        }
    }
}
