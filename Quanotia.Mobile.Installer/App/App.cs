/*
 * Builds the app's service container and its first page, and starts connecting to an inverter when
 * the launch request names one. The constructor adds logging, BLE, reader, telemetry, dialog,
 * permission and HTTP services to the collection it is given, then builds a provider. It resolves
 * NfcStartUpRequest from that provider and places the request on the first page's model. If the
 * request carries an id, FindInverter scans for devices that advertise the configuration services,
 * picks the one whose name equals the id and connects to it. The running task is exposed as
 * InverterFind.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FreshMvvm;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Plugin.BLE;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Mobile.Abstractions.Persistence;
using Quanotia.Mobile.Installer.App.Contracts;
using Quanotia.Mobile.Installer.App.Droid.Services;
using Quanotia.Mobile.Installer.App.Infrastructure;
using Quanotia.Mobile.Installer.App.Infrastructure.Api;
using Quanotia.Mobile.Installer.App.Infrastructure.Ble;
using Quanotia.Mobile.Installer.App.Infrastructure.Persistence;
using Quanotia.Mobile.Installer.App.Navigation;
using Quanotia.Mobile.Installer.Contracts.Ble;
using Xamarin.Forms;

namespace Quanotia.Mobile.Installer.App
{
    public class App : Application
    {
        public App(IServiceCollection services)
        {
            services.AddLogging();
            // The plugin's single adapter instance is registered, so every service that resolves
            // it shares the same adapter.
            services.AddSingleton(CrossBluetoothLE.Current.Adapter);
            services.AddSingleton<BleService>();
            // Resolving IBleService for the wrapped service would be circular: the BleService is handed in.
            services.AddSingleton<IBleService>(x => ActivatorUtilities.CreateInstance<ResilientBleService>(x, x.GetRequiredService<BleService>()));
            services.AddSingleton<IBandReaderService, BandReaderService>();
            services.AddSingleton<IArbitraryReaderService, ArbitraryReaderService>();
            services.AddSingleton<IAppCenterWrapper, AppCenterWrapper>();
            services.AddSingleton<IAppCenterTelemetryLogger, AppCenterTelemetryLogger>();
            services.AddSingleton<IDialogService, DialogServiceDroid>();
            services.AddSingleton<IBlePermissionService, BlePermissionServiceDroid>();
            services.AddSingleton<IBleContext, BleContext>();
            // Each request goes through the timing handler first, then to the HttpMessageHandler
            // resolved from the container. That handler and NfcStartUpRequest are not registered
            // here, so the caller's collection must hold both or GetRequiredService throws.
            services.AddSingleton(x => new HttpClient(new HttpRequestTimingMiddleware(x.GetRequiredService<IAppCenterTelemetryLogger>(),
                x.GetRequiredService<ILogger<HttpRequestTimingMiddleware>>()) { InnerHandler = x.GetRequiredService<HttpMessageHandler>() }));
            var provider = services.BuildServiceProvider();

            var startUpRequest = provider.GetRequiredService<NfcStartUpRequest>();
            MainPage = new FreshNavigationContainer(new ContentPage { BindingContext = new InstallerBaseViewModel { StartUpRequest = startUpRequest } });
            if (startUpRequest.Id != null)
            {
                // The task starts here and is not awaited, so a scan or connect failure only
                // surfaces to whoever awaits InverterFind.
                InverterFind = FindInverter(provider.GetRequiredService<IBleService>(), startUpRequest.Id);
            }
        }

        /// <summary>
        /// The find of the inverter a tag names, null without a tag. It yields the inverter it
        /// connected to, or null when none in range carries the id.
        /// </summary>
        public Task<BleDeviceDto> InverterFind { get; }

        private static async Task<BleDeviceDto> FindInverter(IBleService bleService, string id)
        {
            var devices = await bleService.Scan(CancellationToken.None, BleCatalogue.ConfigurationService.Id,
                BleCatalogue.ConfigurationService.SmartInverterAdvertServiceId).ConfigureAwait(false);
            // Names are compared ignoring case, so id "rb123" finds a device named "RB123"; when
            // several devices share the name, the first in the scan result wins.
            var inverter = devices.FirstOrDefault(x => string.Equals(x.Name, id, StringComparison.OrdinalIgnoreCase));
            if (inverter != null)
            {
                await bleService.Connect(inverter).ConfigureAwait(false);
            }

            return inverter;
        }
    }
}
