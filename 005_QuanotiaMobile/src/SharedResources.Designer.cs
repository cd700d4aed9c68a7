namespace Quanotia.Mobile
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of SharedResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class SharedResources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("Quanotia.Mobile.SharedResources", typeof(SharedResources).Assembly);

        internal static string BluetoothConnectionFailedExceptionMessage => resourceManager.GetString(nameof(BluetoothConnectionFailedExceptionMessage));
        internal static string BluetoothConnectionLostExceptionMessage => resourceManager.GetString(nameof(BluetoothConnectionLostExceptionMessage));
        internal static string NoActiveBleConnectionExceptionMessage => resourceManager.GetString(nameof(NoActiveBleConnectionExceptionMessage));
    }
}
