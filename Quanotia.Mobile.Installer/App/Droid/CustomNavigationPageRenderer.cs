/*
 * Handles view clicks on Android navigation pages by asking the current page's
 * InstallerBaseViewModel whether to leave. The page is popped when that view model agrees or when
 * there is no such view model.
 */
using Android.Runtime;
using FreshMvvm;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace Quanotia.Mobile.Installer.App.Droid
{
    public class CustomNavigationPageRenderer : NavigationPageRenderer, Android.Views.View.IOnClickListener
    {
        public CustomNavigationPageRenderer(Android.Content.Context context) : base(context)
        {
        }

        public void OnClick(Android.Views.View view)
        {
            var model = MainActivity.GetCurrentPage()?.GetModel() as InstallerBaseViewModel;
            if (model != null)
            {
                // A false result keeps the user on the current page.
                if (model.OnBackPressed())
                    Element?.PopAsync();
            }
            else
            {
                Element?.PopAsync();
            }
        }
    }
}
