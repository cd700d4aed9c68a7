/*
 * These tests start the app through AndroidHost.Launch with a link and a list of inverter names,
 * then take the MainActivity it returns and the App from Application.Current. The link decides the
 * first page model's StartUpRequest and whether App starts an InverterFind task that connects over
 * Bluetooth. VetoingModel counts OnBackPressed calls and can refuse to leave its page. That lets
 * the back test check that both the back key and the up item ask the current page model before
 * navigating.
 */
using FreshMvvm;
using Launcher;
using Plugin.BLE;
using Quanotia.Mobile.Installer.App;
using Quanotia.Mobile.Installer.App.Droid;
using Xamarin.Forms;
using Xunit;

namespace Quanotia.Tests
{
    // The installer app's start: Android launches SplashActivity with a link, MainActivity loads App.
    // The app lives in statics (Application.Current, the Android services, the Bluetooth adapter), so
    // these tests run alone.
    [CollectionDefinition(nameof(QuanotiaMobileStartTests), DisableParallelization = true)]
    [Collection(nameof(QuanotiaMobileStartTests))]
    public class QuanotiaMobileStartTests
    {
        /// <summary>
        /// Inverter names handed to the host at launch; the tag links pick RB0123456 and EM1000042
        /// from them.
        /// </summary>
        private static readonly string[] Inverters = { "RB0123456", "EM1000042", "RB0999999" };

        private class VetoingModel : InstallerBaseViewModel
        {
            public bool Veto { get; set; }

            public int Asked { get; private set; }

            /// <summary>
            /// A veto makes this return false, which keeps the page on the stack.
            /// </summary>
            public override bool OnBackPressed()
            {
                Asked++;
                return !Veto;
            }
        }

        /// <summary>
        /// Stands for the toolbar's up arrow: ItemId is the only member set, to Android's Home id.
        /// </summary>
        private class UpButton : Android.Views.IMenuItem
        {
            public int ItemId => Android.Resource.Id.Home;
        }

        private static (MainActivity Main, App App) Launch(string link)
        {
            var main = (MainActivity)new AndroidHost().Launch(link, Inverters);
            return (main, (App)Application.Current);
        }

        /// <summary>
        /// The first page model is taken from the root page of the navigation container.
        /// </summary>
        private static InstallerBaseViewModel FirstModel(App app) =>
            (InstallerBaseViewModel)((FreshNavigationContainer)app.MainPage).RootPage.GetModel();

        [Theory]
        [InlineData("https://installer.quanotia.example/nfc?i=RB0123456", "RB0123456")]
        [InlineData("https://installer.quanotia.example/nfc?e=EM1000042", "EM1000042")]
        public async Task TagLinkReachesTheAppAndItsInverterIsFoundAndConnected(string link, string id)
        {
            var (_, app) = Launch(link);

            // The i and e query parameters both deliver the inverter id.
            Assert.Equal(id, FirstModel(app).StartUpRequest.Id);
            // InverterFind completes with the inverter whose name matches the id, and that device
            // is then the adapter's single connected device.
            var inverter = await app.InverterFind;
            Assert.Equal(id, inverter.Name);
            Assert.Equal(inverter.Id, Assert.Single(CrossBluetoothLE.Current.Adapter.ConnectedDevices).Id);
        }

        [Theory]
        [InlineData("https://installer.quanotia.example/nfc?i=XX0123456")]
        [InlineData(null)]
        public void LinkWithoutAnInverterIdOrNoLinkGivesTheEmptyRequest(string link)
        {
            var (_, app) = Launch(link);

            Assert.Null(FirstModel(app).StartUpRequest.Id);
            Assert.Null(app.InverterFind);
        }

        [Fact]
        public async Task BackAsksTheCurrentPageModelAndRespectsItsVeto()
        {
            var (main, app) = Launch(null);
            var model = new VetoingModel { Veto = true };
            await app.MainPage.Navigation.PushAsync(new ContentPage { BindingContext = model });

            // Back and up both reach the vetoing model, so it is asked twice, the stack stays at
            // two pages and the activity keeps running.
            main.OnBackPressed();
            Assert.True(main.OnOptionsItemSelected(new UpButton()));
            Assert.Equal(2, model.Asked);
            Assert.Equal(2, app.MainPage.Navigation.NavigationStack.Count);
            Assert.False(main.IsFinishing);

            // Without the veto, up pops back to the root page, and a back press at the root
            // finishes the activity.
            model.Veto = false;
            main.OnOptionsItemSelected(new UpButton());
            Assert.Single(app.MainPage.Navigation.NavigationStack);
            Assert.False(main.IsFinishing);
            main.OnBackPressed();
            Assert.True(main.IsFinishing);
        }
    }
}
