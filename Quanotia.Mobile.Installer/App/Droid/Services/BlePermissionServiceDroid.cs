/*
 * Requests the Bluetooth and location runtime permissions that BLE use needs, then prompts the
 * user to turn on location services, and reports the outcome as one shared task. Init must supply
 * the activity and dialog service first, and the host activity must forward permission results to
 * the static OnRequestPermissionsResult. CheckAndRequestPermission starts a request and returns
 * the static task. The result callback either faults that task with a PermissionRequestException
 * or, through CompleteTaskAndCheckLocation, completes it after the location prompt. A success is
 * kept for later calls, while a fault lets the next call try again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Quanotia.Mobile.Installer.App.Contracts;
using Quanotia.Mobile.Installer.App.Infrastructure;

namespace Quanotia.Mobile.Installer.App.Droid.Services
{
    public class BlePermissionServiceDroid : IBlePermissionService
    {
        /// <summary>
        /// Sent with the request and matched in OnRequestPermissionsResult, so results for other
        /// requests are ignored.
        /// </summary>
        const int BluetoothPermissionRequestCode = 12345678;
        private static IDialogService DialogService;
        private static Activity CurrentActivity;
        /// <summary>
        /// Requested as one batch. The result arrays come back keyed by these names, and
        /// CheckPermissionsGranted finds each one by name rather than by position.
        /// </summary>
        private readonly string[] Permissions = new[] { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation, Manifest.Permission.Bluetooth, Manifest.Permission.BluetoothAdmin, Manifest.Permission.BluetoothScan, Manifest.Permission.BluetoothConnect };
        /// <summary>
        /// Shared by all instances and replaced on each new request; the static callbacks complete
        /// whichever source is current.
        /// </summary>
        private static TaskCompletionSource<bool> PermissionResultsCompletionSource = new();

        public static void Init(Activity currentActivity, IDialogService dialogService)
        {
            CurrentActivity = currentActivity;
            DialogService = dialogService;
        }

        private static async Task CheckLocation()
        {
            // Prompts only when both the network and GPS providers are off. Accepting opens the
            // system location settings; declining does nothing.
            if (!IsLocationServicesEnabled())
            {
                if (await DialogService.DisplayPrompt(Resources.LocationServicesDisabledDialogTitle, Resources.LocationServicesDisabledDialogContent, Resources.LocationServicesDisabledDialogAction, Resources.Cancel))
                {
                    Intent intent = new Intent(Settings.ActionLocationSourceSettings);
                    CurrentActivity.StartActivity(intent);
                }
            }
        }

        /// <summary>
        /// Completes the shared task only after the location prompt, if one appears, is answered.
        /// Opening the settings screen does not wait for the user to come back.
        /// </summary>
        private static async void CompleteTaskAndCheckLocation()
        {
            await CheckLocation();
            PermissionResultsCompletionSource.TrySetResult(true);
        }

        public Task CheckAndRequestPermission()
        {
            // A previous success is returned as it is, so once the permissions succeed they are
            // not requested again while the process runs.
            if (PermissionResultsCompletionSource.Task.Status == TaskStatus.RanToCompletion)
            {
                return PermissionResultsCompletionSource.Task;
            }

            var previousCompletionSource = PermissionResultsCompletionSource;
            PermissionResultsCompletionSource = new();
            // A faulted earlier request is already completed, so it is simply replaced.
            if (!previousCompletionSource.Task.IsCompleted)
            {
                // A caller still waiting on an earlier request receives the outcome of this one.
                PermissionResultsCompletionSource.Task.ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        previousCompletionSource.TrySetException(t.Exception.InnerExceptions);
                    else
                        previousCompletionSource.TrySetResult(true);
                });
            }

            var bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            // Turns the adapter on when it exists and is off. From API S this needs
            // BluetoothConnect to be granted already; until then the adapter is left as it is.
            if (bluetoothAdapter?.IsEnabled == false && (!IsOSVersionSOrGreater() || CurrentActivity.CheckSelfPermission(Manifest.Permission.BluetoothConnect) == Permission.Granted))
            {
                bluetoothAdapter.Enable();
            }

            try
            {
                // Below API 23 the request is skipped and only the location check runs. The same
                // happens when every permission is already granted.
                if (IsOSVersionMOrGreather() && !HasAllPermissionAlreadyBeenGranted())
                {
                    if (CurrentActivity.ShouldShowRequestPermissionRationale(Manifest.Permission.AccessFineLocation))
                    {
                        // The permission request waits until the rationale alert is dismissed.
                        DialogService.DisplayAlert(Resources.PermissionRequestRationaleDialogTitle, Resources.PermissionRequestRationaleDialogContent, Resources.Ok)
                            .ContinueWith((_) =>
                            {
                                CurrentActivity.RequestPermissions(Permissions, BluetoothPermissionRequestCode);
                            });
                    }
                    else
                    {
                        CurrentActivity.RequestPermissions(Permissions, BluetoothPermissionRequestCode);
                    }
                }
                else
                {
                    CompleteTaskAndCheckLocation();
                }
            }
            catch (System.Exception ex)
            {
                // A synchronous failure faults the returned task instead of throwing to the
                // caller.
                PermissionResultsCompletionSource.TrySetException(ex);
            }
            return PermissionResultsCompletionSource.Task;
        }

        static bool IsOSVersionMOrGreather()
        {
            // API 23 is the first level that has runtime permission requests.
            return (int)Build.VERSION.SdkInt >= 23;
        }

        static bool IsOSVersionSOrGreater()
        {
            return Build.VERSION.SdkInt >= BuildVersionCodes.S;
        }

        /// <summary>
        /// Uses the names in permissions to find each result in the parallel grantResults array,
        /// then requires that none of the permissions relevant to the OS version is Denied. From
        /// API S it checks Bluetooth, BluetoothAdmin, BluetoothScan and BluetoothConnect and
        /// ignores location. Below API S it checks Bluetooth, BluetoothAdmin and both location
        /// permissions. For example, on API 30 a Denied fine-location result gives false even when
        /// Bluetooth is granted.
        /// </summary>
        public static bool CheckPermissionsGranted(string[] permissions, Permission[] grantResults)
        {
            int indexOfBluetoothPermission = System.Array.IndexOf(permissions, Manifest.Permission.Bluetooth);
            int indexOfBluetoothAdminPermission = System.Array.IndexOf(permissions, Manifest.Permission.BluetoothAdmin);

            if (IsOSVersionSOrGreater())
            {
                int indexOfBluetoothScanPermission = System.Array.IndexOf(permissions, Manifest.Permission.BluetoothScan);
                int indexOfBluetoothConnectPermission = System.Array.IndexOf(permissions, Manifest.Permission.BluetoothConnect);
                return grantResults[indexOfBluetoothPermission] != Permission.Denied &&
                             grantResults[indexOfBluetoothAdminPermission] != Permission.Denied &&
                             grantResults[indexOfBluetoothScanPermission] != Permission.Denied &&
                             grantResults[indexOfBluetoothConnectPermission] != Permission.Denied;
            }
            else
            {
                int indexOfCoarseLocationPermission = System.Array.IndexOf(permissions, Manifest.Permission.AccessCoarseLocation);
                int indexOfFineLocationPermission = System.Array.IndexOf(permissions, Manifest.Permission.AccessFineLocation);
                return grantResults[indexOfBluetoothPermission] != Permission.Denied &&
                            grantResults[indexOfBluetoothAdminPermission] != Permission.Denied &&
                            grantResults[indexOfCoarseLocationPermission] != Permission.Denied &&
                            grantResults[indexOfFineLocationPermission] != Permission.Denied;
            }
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == BluetoothPermissionRequestCode)
            {
                if (CheckPermissionsGranted(permissions, grantResults))
                {
                    CompleteTaskAndCheckLocation();
                }
                else
                {
                    // Records each permission's result so callers can see which ones were refused.
                    // The Scan and Connect entries are added only from API S.
                    Dictionary<string, object> exceptionData = new()
                    {
                        { Manifest.Permission.Bluetooth, grantResults[System.Array.IndexOf(permissions, Manifest.Permission.Bluetooth)] },
                        { Manifest.Permission.BluetoothAdmin, grantResults[System.Array.IndexOf(permissions, Manifest.Permission.BluetoothAdmin)] },
                        { Manifest.Permission.AccessCoarseLocation, grantResults[System.Array.IndexOf(permissions, Manifest.Permission.AccessCoarseLocation)] },
                        { Manifest.Permission.AccessFineLocation, grantResults[System.Array.IndexOf(permissions, Manifest.Permission.AccessFineLocation)] },
                    };

                    if (IsOSVersionSOrGreater())
                    {
                        exceptionData.Add(Manifest.Permission.BluetoothScan, grantResults[System.Array.IndexOf(permissions, Manifest.Permission.BluetoothScan)]);
                        exceptionData.Add(Manifest.Permission.BluetoothConnect, grantResults[System.Array.IndexOf(permissions, Manifest.Permission.BluetoothConnect)]);
                    }

                    var exception = new Contracts.PermissionRequestException(Resources.PermissionRequestExceptionMessage, new System.Collections.ObjectModel.ReadOnlyDictionary<string, object>(exceptionData));
                    // Callers awaiting the task receive this exception. Because the task is
                    // faulted, the next CheckAndRequestPermission call starts a new request.
                    PermissionResultsCompletionSource.TrySetException(exception);
                }
            }
        }

        static bool IsLocationServicesEnabled()
        {
            LocationManager manager = (LocationManager)CurrentActivity.GetSystemService(Context.LocationService);
            return manager.IsProviderEnabled(LocationManager.NetworkProvider) || manager.IsProviderEnabled(LocationManager.GpsProvider);
        }

        /// <summary>
        /// Unlike CheckPermissionsGranted, this also requires both location permissions from API S.
        /// A device with Bluetooth granted but location refused therefore still triggers a request.
        /// </summary>
        bool HasAllPermissionAlreadyBeenGranted()
        {
            if (IsOSVersionSOrGreater())
            {
                return
                CurrentActivity.CheckSelfPermission(Manifest.Permission.Bluetooth) == Permission.Granted &&
                CurrentActivity.CheckSelfPermission(Manifest.Permission.BluetoothAdmin) == Permission.Granted &&
                CurrentActivity.CheckSelfPermission(Manifest.Permission.BluetoothScan) == Permission.Granted &&
                CurrentActivity.CheckSelfPermission(Manifest.Permission.BluetoothConnect) == Permission.Granted &&
                CurrentActivity.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted &&
                CurrentActivity.CheckSelfPermission(Manifest.Permission.AccessCoarseLocation) == Permission.Granted;
            }
            else
            {
                return
                 CurrentActivity.CheckSelfPermission(Manifest.Permission.Bluetooth) == Permission.Granted &&
                 CurrentActivity.CheckSelfPermission(Manifest.Permission.BluetoothAdmin) == Permission.Granted &&
                 CurrentActivity.CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted &&
                 CurrentActivity.CheckSelfPermission(Manifest.Permission.AccessCoarseLocation) == Permission.Granted;
            }
        }
    }
}
