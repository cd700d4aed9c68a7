// Stands in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity: the activity that hosts a
// Xamarin.Forms application, with the tab bar and toolbar layouts it is given (it shows no bars).
namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            Application.Current = application;
        }

        // The back key goes to the Forms pages first (a navigation page pops its top page); only
        // when none takes it does the activity finish.
        public override void OnBackPressed()
        {
            if (!Application.Current.MainPage.SendBackButtonPressed())
            {
                base.OnBackPressed();
            }
        }

        // The toolbar's up button goes to the Forms pages as a back press.
        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Application.Current.MainPage.SendBackButtonPressed();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
