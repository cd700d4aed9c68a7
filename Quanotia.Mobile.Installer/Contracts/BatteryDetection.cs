using System.Collections.Generic;
using System.Linq;

using Quanotia.Contracts.Bluetooth;
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
  public class BatteryDetectionResultDto
  {
    public BatteryDetectionResultDto(
      BatteryDetectionManufacturerHintEnum manufacturer,
      int numberOfBatteriesInstalled,
      Capacity totalCapacity,
      IEnumerable<BatteryModelDto> batteryModels)
    {
      // The model list is stored as given and enumerated lazily by the derived properties, so it
      // must be non-null.
      this.Manufacturer = manufacturer;
      this.NumberOfBatteriesInstalled = numberOfBatteriesInstalled;
      this.TotalCapacity = totalCapacity;
      this.BatteryModels = batteryModels;
    }

    /// <summary>
    /// The manufacturer of the battery device
    /// </summary>
    public BatteryDetectionManufacturerHintEnum Manufacturer { get; }

    /// <summary>
    /// The number of batteries found in the system.
    /// </summary>
    public int NumberOfBatteriesInstalled { get; }

    /// <summary>
    /// THe total nameplate capacity of all batternies found in the system.
    /// </summary>
    public Capacity TotalCapacity { get; }

    /// <summary>
    /// The total number of battery responding to detection.
    /// </summary>
    public int NumberOfBatteriesDetected => this.BatteryModels.Sum(x => x.NumberResponding);

    /// <summary>
    /// Strings with friendly descriptions for each battery model found.
    /// </summary>
    public IEnumerable<string> NumManufacturerModels => BatteryModels.Select(batteryModelDto =>
    {
      // Produces text like "2x <manufacturer> <model name>" per model, for example 2 batteries of
      // one model give "2x ...".
      return $"{batteryModelDto.NumberResponding}x {this.Manufacturer} {batteryModelDto.Name}";
    });

    /// <summary>
    /// The table of current discoved battery models. The key is the model number of the battery
    /// and the value is the number of batteries with that model number which were found
    /// by the detection command.
    /// </summary>
    public IEnumerable<BatteryModelDto> BatteryModels { get; }
  }

  /// <summary>
  /// One detected model name and how many batteries of it answered detection.
  /// </summary>
  public class BatteryModelDto
  {
    public BatteryModelDto(string name, int numberResponding)
    {
      this.Name = name;
      this.NumberResponding = numberResponding;
    }

    /// <summary>
    /// user friendly model name for the given model number, or the model number
    /// if no friendly name was found (e.g. a new generation has been detected
    /// that the local catalogue does not know about)
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// the number of batteries of this model number that were detected.
    /// </summary>
    public int NumberResponding { get; }
  }

}
