namespace Quanotia.Mobile.Installer.App
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("Quanotia.Mobile.Installer.App.Resources", typeof(Resources).Assembly);

        internal static string Cancel => resourceManager.GetString(nameof(Cancel));
        internal static string ConfigNo => resourceManager.GetString(nameof(ConfigNo));
        internal static string ConfigYes => resourceManager.GetString(nameof(ConfigYes));
        internal static string LocationServicesDisabledDialogAction => resourceManager.GetString(nameof(LocationServicesDisabledDialogAction));
        internal static string LocationServicesDisabledDialogContent => resourceManager.GetString(nameof(LocationServicesDisabledDialogContent));
        internal static string LocationServicesDisabledDialogTitle => resourceManager.GetString(nameof(LocationServicesDisabledDialogTitle));
        internal static string Ok => resourceManager.GetString(nameof(Ok));
        internal static string PermissionRequestExceptionMessage => resourceManager.GetString(nameof(PermissionRequestExceptionMessage));
        internal static string PermissionRequestRationaleDialogContent => resourceManager.GetString(nameof(PermissionRequestRationaleDialogContent));
        internal static string PermissionRequestRationaleDialogTitle => resourceManager.GetString(nameof(PermissionRequestRationaleDialogTitle));
    }
}
