/*
 * Launcher activity that forwards to MainActivity on resume and passes along any data URI from the
 * launching intent. A URI seen in OnCreate is kept in static fields, used once by the next
 * OnResume, and then cleared. When a URI is present, MainActivity starts in a new task with the
 * old one cleared.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Quanotia.Mobile.Installer.App.Droid
{
    [Activity(Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true, Exported = true, Name = "com.cylanor.installer.SplashActivity")]
    public class SplashActivity : FormsAppCompatActivity
    {
        static bool isNewCreation;
        static Android.Net.Uri creationData;

        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            base.OnCreate(savedInstanceState, persistentState);
            if (this.Intent?.Data != null)
            {
                isNewCreation = true;
                creationData = this.Intent?.Data;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            var data = this.Intent?.Data;

            if (isNewCreation)
            {
                data = creationData ?? this.Intent?.Data;
                isNewCreation = false;
                creationData = null;
            }

            var startupIntent = new Intent(Intent.ActionView, data, this, typeof(MainActivity));

            if (data != null)
            {
                // Using ClearTask together with NewTask removes the activities already in the task
                // before MainActivity starts.
                startupIntent.AddFlags(ActivityFlags.ClearTask);
                startupIntent.AddFlags(ActivityFlags.NewTask);
            }

            StartActivity(startupIntent);
        }

        /// <summary>
        /// Back presses are ignored while this screen is showing.
        /// </summary>
        public override void OnBackPressed() { }
    }
}
