// Stands in for the Android host of the installer app: it puts the given inverters in Bluetooth
// range, starts the activity marked MainLauncher with an intent carrying the given link, makes the
// lifecycle calls Android makes, follows StartActivity to the activity it names, and lets the user
// allow the permission prompts.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.StandIn;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Mobile.Installer.App.Droid;

namespace Launcher
{
    public class AndroidHost
    {
        private const string ActionMain = "android.intent.action.MAIN";

        /// <summary>
        /// The activities started, oldest first.
        /// </summary>
        public List<Activity> Activities { get; } = new List<Activity>();

        public Activity Launch(string link, params string[] inverters)
        {
            var adapter = (StandInAdapter)CrossBluetoothLE.Current.Adapter;
            adapter.Devices.Clear();
            foreach (var name in inverters)
            {
                adapter.Devices.Add(Inverter(name));
            }

            var launcher = typeof(MainActivity).Assembly.GetTypes()
                .Single(x => x.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return Start(launcher, link == null ? new Intent(ActionMain) : new Intent(Intent.ActionView) { Data = Android.Net.Uri.Parse(link) });
        }

        /// <summary>
        /// The activity that started another is stopped once that one has resumed.
        /// </summary>
        private Activity Start(Type type, Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.PermissionPromptAnswer = _ => true;
            Activities.Add(activity);
            Call(activity, "OnCreate", typeof(Bundle));
            Call(activity, "OnResume");
            var next = activity.StartedActivities.FirstOrDefault(x => x.Component != null);
            if (next == null)
            {
                return activity;
            }

            var started = Start(next.Component, next);
            Stop(activity);
            return started;
        }

        public static void Stop(Activity activity) => Call(activity, "OnStop");

        /// <summary>
        /// A fresh start has no saved state, so every argument is null.
        /// </summary>
        private static void Call(Activity activity, string name, params Type[] parameters) =>
            activity.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, parameters)
                .Invoke(activity, new object[parameters.Length]);

        /// <summary>
        /// EM… inverters advertise the 16-bit smart inverter id, the others the configuration service.
        /// </summary>
        private static StandInDevice Inverter(string name)
        {
            var device = new StandInDevice(Guid.NewGuid(), name);
            device.AdvertisementRecords.Add(name.StartsWith("EM", StringComparison.OrdinalIgnoreCase)
                ? new AdvertisementRecord(AdvertisementRecordType.UuidsComplete16Bit, new byte[] { 0xF3, 0xC9 })
                : new AdvertisementRecord(AdvertisementRecordType.UuidsComplete128Bit, BleCatalogue.ConfigurationService.Id.ToByteArray(true)));
            return device;
        }
    }
}
