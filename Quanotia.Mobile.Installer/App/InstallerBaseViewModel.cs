using FreshMvvm;
using Quanotia.Mobile.Installer.App.Navigation;

namespace Quanotia.Mobile.Installer.App
{
    /// <summary>
    /// Base of the installer's page models. The back button and the toolbar's up button ask the
    /// current page's model before leaving its page.
    /// </summary>
    public class InstallerBaseViewModel : FreshBasePageModel
    {
        public NfcStartUpRequest StartUpRequest { get; set; }

        /// <summary>
        /// Returns false to keep the user on the page.
        /// </summary>
        public virtual bool OnBackPressed() => true;
    }
}
