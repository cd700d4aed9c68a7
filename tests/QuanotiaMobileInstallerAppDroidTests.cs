/*
 * These tests drive the Android permission and dialog services against an Activity whose dialogs,
 * permission answers and started activities can be inspected. PermissionActivity passes permission
 * results to the static handler on BlePermissionServiceDroid, which is how a pending permission
 * request learns its outcome. Each test first initialises the services with its activity through
 * their static Init methods, and only then creates instances. ShownDialog and Click wait for the
 * open dialog and press one of its buttons, which is how the tests step through the rationale,
 * location, alert and prompt flows.
 */
using System.Reflection;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Provider;
using Quanotia.Mobile.Installer.App;
using Quanotia.Mobile.Installer.App.Contracts;
using Quanotia.Mobile.Installer.App.Droid.Services;
using Xunit;

namespace Quanotia.Tests
{
    // Part 006: the Android activities and services of the installer app, over the Android stand-in.
    public class QuanotiaMobileInstallerAppDroidTests
    {
        // Hands permission results on as MainActivity does.
        private class PermissionActivity : Activity
        {
            /// <summary>
            /// Routes the activity's callback into the service's static handler, and the request
            /// the permission test awaits relies on this to finish.
            /// </summary>
            public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
                => BlePermissionServiceDroid.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Polls for up to five seconds because the services open dialogs asynchronously, so a
        /// dialog may appear only after the call has returned. Single fails if more than one dialog
        /// is open, so each step expects the previous dialog to have been dismissed.
        /// </summary>
        private static AlertDialog ShownDialog(Activity activity)
        {
            Assert.True(SpinWait.SpinUntil(() => activity.Dialogs.Count > 0, TimeSpan.FromSeconds(5)));
            return activity.Dialogs.Single();
        }

        /// <summary>
        /// The enum is cast to int to match GetButton's integer parameter. GetButton returns null
        /// when the dialog has no such button, as the alert test shows, so Click on a missing
        /// button throws a NullReferenceException.
        /// </summary>
        private static void Click(AlertDialog dialog, DialogButtonType button)
            => dialog.GetButton((int)button).PerformClick();

        [Fact]
        public async Task BlePermissionsRefusedThenGrantedAfterRationaleAndLocationPrompt()
        {
            // The service keeps a grant in a static, and any start of the app gets one: begin with none.
            typeof(BlePermissionServiceDroid).GetField("PermissionResultsCompletionSource", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new TaskCompletionSource<bool>());
            // In the first round every permission prompt is refused, so the request fails with a
            // PermissionRequestException whose Results maps all six permissions, each marked
            // Denied.
            var activity = new PermissionActivity { PermissionPromptAnswer = _ => false };
            DialogServiceDroid.Init(activity);
            BlePermissionServiceDroid.Init(activity, new DialogServiceDroid());
            var service = new BlePermissionServiceDroid();

            var refused = await Assert.ThrowsAsync<PermissionRequestException>(() => service.CheckAndRequestPermission());
            Assert.Equal(6, refused.Results.Count);
            Assert.Equal(Permission.Denied, refused.Results[Manifest.Permission.BluetoothScan]);

            // In the second round everything is granted. Clearing the location manager's enabled
            // providers makes location services look switched off, which adds the location prompt
            // after the rationale.
            activity.PermissionPromptAnswer = _ => true;
            ((LocationManager)activity.GetSystemService(Context.LocationService)).EnabledProviders.Clear();
            var request = service.CheckAndRequestPermission();

            // The rationale appears before anything is asked: GrantedPermissions stays empty until
            // its Positive button is pressed.
            var rationale = ShownDialog(activity);
            Assert.Equal(Resources.PermissionRequestRationaleDialogTitle, rationale.Title);
            Assert.Empty(activity.GrantedPermissions);
            Click(rationale, DialogButtonType.Positive);

            var locationPrompt = ShownDialog(activity);
            Assert.Equal(Resources.LocationServicesDisabledDialogTitle, locationPrompt.Title);
            // The request is still pending while the location prompt is open. Pressing Positive
            // starts the location source settings screen, which is checked through
            // StartedActivities.
            Assert.False(request.IsCompleted);
            Click(locationPrompt, DialogButtonType.Positive);

            await request;
            Assert.Equal(6, activity.GrantedPermissions.Count);
            Assert.Equal(Settings.ActionLocationSourceSettings, activity.StartedActivities.Single().Action);
            // Once the grant is held, later calls return the very same task rather than prompting
            // again.
            Assert.Same(request, service.CheckAndRequestPermission());
        }

        [Fact]
        public async Task AlertResolvesTrueOnOkAndFalseWhenCancelled()
        {
            var activity = new Activity();
            DialogServiceDroid.Init(activity);
            var dialogs = new DialogServiceDroid();

            // With an OK label, the Positive click resolves the task to true and removes the
            // dialog.
            var answered = dialogs.DisplayAlert("Saved", "Settings sent", "OK");
            Click(ShownDialog(activity), DialogButtonType.Positive);
            Assert.True(await answered);
            Assert.Empty(activity.Dialogs);

            using var cancellation = new CancellationTokenSource();
            // Without an OK label no Positive button is created. Cancelling the token resolves the
            // alert to false instead of throwing, and closes the dialog.
            var cancelled = dialogs.DisplayAlert("Waiting", "Connecting", cancellationToken: cancellation.Token);
            Assert.Null(ShownDialog(activity).GetButton((int)DialogButtonType.Positive));
            cancellation.Cancel();
            Assert.False(await cancelled);
            Assert.Empty(activity.Dialogs);
        }

        [Fact]
        public async Task PromptResolvesOnEitherButtonAndIsCancelledByTheToken()
        {
            var activity = new Activity();
            DialogServiceDroid.Init(activity);
            var dialogs = new DialogServiceDroid();

            // With only a title and a message, the prompt labels its Negative button with
            // Resources.ConfigNo. Pressing it resolves the prompt to false.
            var declined = dialogs.DisplayPrompt("Overwrite?", "Replace the inverter's settings");
            var prompt = ShownDialog(activity);
            Assert.Equal(Resources.ConfigNo, prompt.GetButton((int)DialogButtonType.Negative).Text);
            Click(prompt, DialogButtonType.Negative);
            Assert.False(await declined);

            using var cancellation = new CancellationTokenSource();
            // Unlike DisplayAlert, a cancelled prompt ends in TaskCanceledException, but its
            // dialog is still removed.
            var cancelled = dialogs.DisplayPrompt("Overwrite?", "Replace", "Replace", "Keep", cancellation.Token);
            ShownDialog(activity);
            cancellation.Cancel();
            await Assert.ThrowsAsync<TaskCanceledException>(() => cancelled);
            Assert.Empty(activity.Dialogs);
        }
    }
}
