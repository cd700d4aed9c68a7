/*
 * Updates Android resource ID values once, before Resource is first used.
 */
namespace Quanotia.Mobile.Installer.App.Droid {
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
