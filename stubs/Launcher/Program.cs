// Starts the installer app as Android would: dotnet run --project stubs/Launcher -- [link] [--inverter NAME]...
using FreshMvvm;
using Launcher;
using Plugin.BLE;
using Quanotia.Mobile.Installer.App;

var link = args.TakeWhile(x => x != "--inverter").FirstOrDefault();
var inverters = args.Where((x, i) => i > 0 && args[i - 1] == "--inverter").ToArray();
Console.WriteLine($"Inverters in range: {(inverters.Length == 0 ? "none" : string.Join(", ", inverters))}");

var host = new AndroidHost();
var main = host.Launch(link, inverters);
foreach (var activity in host.Activities)
{
    Console.WriteLine($"Started {activity.GetType().Name}: {activity.Intent.Action}, data {activity.Intent.Data?.ToString() ?? "none"}");
}

var app = (App)Xamarin.Forms.Application.Current;
var page = ((FreshNavigationContainer)app.MainPage).CurrentPage;
var request = ((InstallerBaseViewModel)page.GetModel()).StartUpRequest;
Console.WriteLine($"Main page: {app.MainPage.GetType().Name} > {page.GetType().Name}, model {page.GetModel().GetType().Name}");
Console.WriteLine($"Start request: {request.Id ?? "none"}");
if (app.InverterFind == null)
{
    Console.WriteLine("Find: none started, the app stays on its first page");
}
else
{
    var inverter = await app.InverterFind;
    Console.WriteLine(inverter == null
        ? $"Find: no inverter in range carries {request.Id}"
        : $"Find: connected to {inverter.Name} (EMS: {inverter.IsEmsInverter}, link up: {CrossBluetoothLE.Current.Adapter.ConnectedDevices.Any(x => x.Id == inverter.Id)})");
}

AndroidHost.Stop(main);
Console.WriteLine($"Stopped {main.GetType().Name}: finishing {main.IsFinishing}");
