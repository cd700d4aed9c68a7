/*
 * Works out a device's hardware model and battery capacity from settings, status telemetry and
 * configuration. The model name is taken from desired settings, then reported settings, then the
 * status report, and one overload falls back to the serial number. ExtractModelInfo pairs that
 * model with the firmware version, and GetBatteryCapacity takes the resulting ModelInfo and tries
 * several capacity sources in turn.
 */
using System.Linq;
using Cloud.Entities.EntityHelpers;
using Quanotia.Batteries;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.ViewModels;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;

namespace Quanotia.Data.Repositories
{
    internal class CommonFunctions
    {
        public static ModelInfo ExtractModelInfo(SystemStatus systemStatus, DesiredAndReported desiredAndReported)
        {
            // This is null when the status or its inverter section is missing, and it is used only
            // if neither settings name is set.
            var modelName = systemStatus?.Inverter?.ModelName;

            // Parse the Model Here
            var hardwareModel = GetHardwareModel(desiredAndReported, modelName);

            var modelInfo = new ModelInfo(hardwareModel, systemStatus?.Inverter?.FirmwareVersion);
            return modelInfo;
        }

        public static HardwareModel GetHardwareModel(
            string serialNumber,
            DesiredAndReported desiredAndReported,
            string modelNameFromSS)
        {
            var hardwareModel = GetHardwareModel(desiredAndReported, modelNameFromSS);

            // The serial number is consulted only when the names give Unknown, so a recognised
            // name always wins over it.
            if (hardwareModel == HardwareModel.Unknown)
                // Parse from the Serial number now:
                hardwareModel = HardwareModelHelpers.DetermineFromSerialNumber(serialNumber);

            return hardwareModel;
        }

        public static (WattHour capacity, string capacitySource) GetBatteryCapacity(
            ModelInfo modelInfo,
            SystemStatus systemStatus,
            UnifiedElectricalSettings configuration)
        {
            // First throws if no configuration matches the model and ARM version, so the model
            // must be one the provider knows.
            var hwSettings = new HardwareConfigurationProvider()
                .TryIdentifyDevice(HardwareType.Inverter, modelInfo.HardwareModel, modelInfo.ArmVersion).First();
            string capacitySource = "";
            WattHour plateRatedCapacityWh = 0;

            // A rated capacity from the status report beats every other source.
            if (systemStatus?.Battery?.RatedCapacity != null)
                return (new WattHour((decimal) systemStatus.Battery.RatedCapacity.Value), "SystemStatus");

            if (hwSettings.GetCapabilities(modelInfo.HardwareModel).PlateRatedBatteryCapacityWattHours
                is { } watts)
            {
                plateRatedCapacityWh = watts;
                capacitySource = "HardwareModel";
            }
            else if (configuration is not null)
            {
                // A configured capacity is used only when it is below 100 times WattHour.Kilo; a
                // larger value falls through to the telemetry estimate.
                if (configuration.BatteryCapacityWh is { } wh && wh < (100 * WattHour.Kilo))
                    return (wh, "Configuration");

                BatteryEnergyUtility energyUtility = new(systemStatus, configuration.Conf);
                var specification = SpecificationFactory.Get(modelInfo);

                // Three-phase and smart-battery inverters use the full energy estimate, and other
                // models use the nominal-voltage estimate.
                if (specification.IsThreePhaseInverter || specification.IsSmartBatteryInverter)
                    return (energyUtility.EstimateTotalBatteryEnergyWh(), "Telemetry");
                return (energyUtility.EstimateTotalBatteryEnergyUsingNominalVoltageWh(), "Telemetry");
            }

            // With no plate rating and no configuration, this returns 0 Wh.
            return (plateRatedCapacityWh, capacitySource);
        }

        private static HardwareModel GetHardwareModel(
            DesiredAndReported deviceSettingsDto,
            string modelNameFromSS)
        {
            // Whitespace-only names count as missing, so a blank desired name with a reported name
            // set parses the reported name. The settings object itself must not be null.
            var model =
                HardwareModelHelpers.ParseModelName(
                    !string.IsNullOrWhiteSpace(deviceSettingsDto.Desired?.InverterSettings?.ModelName)
                        ? deviceSettingsDto.Desired.InverterSettings.ModelName
                        : !string.IsNullOrWhiteSpace(deviceSettingsDto.Reported?.InverterSettings?.ModelName)
                            ? deviceSettingsDto.Reported?.InverterSettings?.ModelName
                            : modelNameFromSS);

            return model;
        }
    }
}
