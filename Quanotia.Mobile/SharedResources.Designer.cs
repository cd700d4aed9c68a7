namespace Quanotia.Mobile
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of SharedResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class SharedResources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("Quanotia.Mobile.SharedResources", typeof(SharedResources).Assembly);

        public static string BluetoothConnectionFailedExceptionMessage => resourceManager.GetString(nameof(BluetoothConnectionFailedExceptionMessage));
        public static string BluetoothConnectionLostExceptionMessage => resourceManager.GetString(nameof(BluetoothConnectionLostExceptionMessage));
        public static string NoActiveBleConnectionExceptionMessage => resourceManager.GetString(nameof(NoActiveBleConnectionExceptionMessage));
    }
}
