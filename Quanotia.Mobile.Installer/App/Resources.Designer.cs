namespace Quanotia.Mobile.Installer.App
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class Resources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("Quanotia.Mobile.Installer.App.Resources", typeof(Resources).Assembly);

        public static string Cancel => resourceManager.GetString(nameof(Cancel));
        public static string ConfigNo => resourceManager.GetString(nameof(ConfigNo));
        public static string ConfigYes => resourceManager.GetString(nameof(ConfigYes));
        public static string LocationServicesDisabledDialogAction => resourceManager.GetString(nameof(LocationServicesDisabledDialogAction));
        public static string LocationServicesDisabledDialogContent => resourceManager.GetString(nameof(LocationServicesDisabledDialogContent));
        public static string LocationServicesDisabledDialogTitle => resourceManager.GetString(nameof(LocationServicesDisabledDialogTitle));
        public static string Ok => resourceManager.GetString(nameof(Ok));
        public static string PermissionRequestExceptionMessage => resourceManager.GetString(nameof(PermissionRequestExceptionMessage));
        public static string PermissionRequestRationaleDialogContent => resourceManager.GetString(nameof(PermissionRequestRationaleDialogContent));
        public static string PermissionRequestRationaleDialogTitle => resourceManager.GetString(nameof(PermissionRequestRationaleDialogTitle));
    }
}
