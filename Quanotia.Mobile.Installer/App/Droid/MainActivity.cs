/*
 * Hosts the Xamarin Forms installer app on Android. It initializes platform services, reads an
 * optional NFC tag identifier from the launch URI into an NfcStartUpRequest registered for
 * dependency injection, then loads App with that collection. Hardware back and toolbar up presses
 * first consult the current page's InstallerBaseViewModel, found through GetCurrentPage, so a view
 * model can block leaving its page.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Views;
using FreshMvvm;
using Microsoft.Extensions.DependencyInjection;
using Quanotia.Mobile.Installer.App.Droid.Services;
using Refractored.XamForms.PullToRefresh.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Quanotia.Mobile.Installer.App.Droid
{
    /// <summary>
    /// Handling size and orientation changes itself keeps Android from recreating the activity on
    /// those changes; the screen is held in portrait.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = false, Exported = false, Name = "com.quanotiatech.installer.MainActivity")]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate so the Forms activity uses these layouts for tabs and
            // toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            // Services are initialized before LoadApplication builds the pages that may use them.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            DialogServiceDroid.Init(this);
            BlePermissionServiceDroid.Init(this, new DialogServiceDroid());
            PullToRefreshLayoutRenderer.Init();

            var collection = new Microsoft.Extensions.DependencyInjection.ServiceCollection();
            // Android's native HTTP handler becomes the single HttpMessageHandler for the app.
            collection.AddSingleton<System.Net.Http.HttpMessageHandler>(new Xamarin.Android.Net.AndroidClientHandler());

            // Finds "i=" in the launch URI query, falling back to "e=". A missing intent, data or
            // query gives null, which fails the check below. Example: query "x=1&i=RB7" gives 4,
            // so the substring from 6 is "RB7".
            var nfcNavigationParameter = this.Intent?.Data?.Query?.IndexOf("i=");
            if (nfcNavigationParameter == -1)
                nfcNavigationParameter = this.Intent?.Data?.Query?.IndexOf("e=");

            var startUpRequest = new Navigation.NfcStartUpRequest();
            if (nfcNavigationParameter >= 0)
            {
                var nfcId = this.Intent.Data.Query.Substring(nfcNavigationParameter.Value + 2);
                // Only identifiers starting with RB or EM, in any case, are kept; everything after
                // the marker is taken, including later query parameters.
                if (nfcId.StartsWith("RB", StringComparison.InvariantCultureIgnoreCase) || nfcId.StartsWith("EM", StringComparison.InvariantCultureIgnoreCase))
                {
                    startUpRequest = new Navigation.NfcStartUpRequest(nfcId);
                }
            }

            // Registered in every case, either parameterless or carrying the tag identifier.
            collection.AddSingleton(startUpRequest);

            LoadApplication(new App(collection));
        }

        protected override void OnStop()
        {
            // Quits the Forms application each time the activity stops.
            Xamarin.Forms.Application.Current.Quit();
            base.OnStop();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Results go to Xamarin Essentials and the BLE permission service before the base
            // handling.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            BlePermissionServiceDroid.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the toolbar's up button.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                var model = GetCurrentPage()?.GetModel() as InstallerBaseViewModel;
                if (model != null)
                {
                    // The view model decides; a false result consumes the up press and keeps the
                    // user on the page.
                    if (!model.OnBackPressed())
                        return true;
                }
                return base.OnOptionsItemSelected(item);
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnBackPressed()
        {
            // The hardware back key follows the same rule: base handling runs only when no view
            // model refuses.
            var model = GetCurrentPage()?.GetModel() as InstallerBaseViewModel;
            if (model != null)
            {
                if (model.OnBackPressed())
                    base.OnBackPressed();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Returns the top of the main page's navigation stack. When that stack is empty, it
        /// returns the top modal page, unwrapped to its current page if it is a
        /// FreshNavigationContainer. It returns null when both stacks are empty.
        /// </summary>
        public static Xamarin.Forms.Page GetCurrentPage()
        {
            var current = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack;
            var lastPage = current.Count == 0 ? null : current[current.Count - 1];
            if (lastPage == null)
            {
                var modalStack = Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack;
                var modalPage = modalStack.Count == 0 ? null : modalStack[modalStack.Count - 1];
                if (modalPage is FreshNavigationContainer)
                {
                    lastPage = (modalPage as FreshNavigationContainer).CurrentPage;
                }
                else if (modalPage is Xamarin.Forms.Page)
                {
                    lastPage = modalPage as Xamarin.Forms.Page;
                }
            }
            return lastPage;
        }
    }
}
