// Stands in for Mono.Android's Android.Content and Android.Content.PM: contexts, intents, dialog
// click arguments, permission results and activity flags. The context plays the system: it hands
// out the system services and keeps the activities it was asked to start.
using System;
using System.Collections.Generic;
using Android.Locations;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location";

        private readonly IDictionary<string, Java.Lang.Object> systemServices =
            new Dictionary<string, Java.Lang.Object> { { LocationService, new LocationManager() } };

        /// <summary>
        /// The intents handed to StartActivity, oldest first.
        /// </summary>
        public IList<Intent> StartedActivities { get; } = new List<Intent>();

        public Java.Lang.Object GetSystemService(string name) => systemServices[name];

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

        /// <summary>
        /// The stand-in host runs one task, so the task flags change nothing.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;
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
        Negative = -2
    }

    public class DialogClickEventArgs : EventArgs
    {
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
