// Stands in for the rest of Mono.Android that the installer app calls: Android.Manifest and
// Android.Resource (the platform's permission names and ids), Android.Runtime, Android.Util,
// Android.Text.Method, Android.Net.Uri, Android.Provider.Settings, Android.Locations and
// Android.Bluetooth. Location services are switched from outside.
using System;
using System.Collections.Generic;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
        }
    }

    public static class Resource
    {
        public static class Id
        {
            // aapt resource value: 0x0102002C
            public const int Home = 16908332;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Android rewrites library resource ids at start-up; the stand-in's ids are final.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Sp = 2
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>
        /// The decoded text between '?' and '#', or null when there is no '?'.
        /// </summary>
        public string Query
        {
            get
            {
                var start = uriString.IndexOf('?');
                if (start < 0)
                {
                    return null;
                }

                var end = uriString.IndexOf('#', start);
                return System.Uri.UnescapeDataString(end < 0 ? uriString.Substring(start + 1) : uriString.Substring(start + 1, end - start - 1));
            }
        }

        public override string ToString() => uriString;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        public ISet<string> EnabledProviders { get; } = new HashSet<string> { GpsProvider, NetworkProvider };

        /// <summary>
        /// Only this set is checked, and both providers start enabled, where Android reads the
        /// device's location settings.
        /// </summary>
        public bool IsProviderEnabled(string provider) => EnabledProviders.Contains(provider);
    }
}

namespace Android.Bluetooth
{
    public class BluetoothAdapter : Java.Lang.Object
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool IsEnabled { get; private set; } = true;

        /// <summary>
        /// The adapter is on at once and true is returned, whereas Android only begins switching it
        /// on and IsEnabled turns true later.
        /// </summary>
        public bool Enable()
        {
            IsEnabled = true;
            return true;
        }
    }
}
