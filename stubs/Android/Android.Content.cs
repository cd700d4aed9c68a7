// Stands in for Mono.Android's Android.Content and Android.Content.PM: contexts, intents, dialog
// click arguments, permission results and activity flags. The context plays the system: the
// system services it hands out and the activities it was asked to start are kept on it.
using System;
using System.Collections.Generic;
using Android.Locations;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location";

        public IDictionary<string, Java.Lang.Object> SystemServices { get; } =
            new Dictionary<string, Java.Lang.Object> { { LocationService, new LocationManager() } };

        /// <summary>
        /// The intents handed to StartActivity, oldest first.
        /// </summary>
        public IList<Intent> StartedActivities { get; } = new List<Intent>();

        public Java.Lang.Object GetSystemService(string name) =>
            SystemServices.TryGetValue(name, out var service) ? service : null;

        public virtual void StartActivity(Intent intent)
        {
            StartedActivities.Add(intent);
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type)
            : this(action)
        {
            Data = uri;
            Component = type;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; set; }

        /// <summary>
        /// The activity class the intent starts, if it names one.
        /// </summary>
        public Type Component { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        NewTask = 0x10000000
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }
}
