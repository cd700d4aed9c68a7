namespace Quanotia.Mobile.Installer.App.Droid {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        /// <summary>
        /// Static constructor runs before first member access, so identifiers refresh before any
        /// lookup.
        /// </summary>
        static Resource() {
            // Refreshes identifier values so shared code and libraries resolve the same resources.
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
