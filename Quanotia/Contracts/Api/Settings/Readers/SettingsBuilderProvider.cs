/*
 * Picks the settings builder that matches a device. Get works from the reported settings: a non-V2
 * protocol gets the Ross builder, V2 devices are routed by the major ROSS version, and major 4 is
 * routed further by the SettingsType from the ModelAttribute on the device's hardware model. Each
 * builder from Get is built from the device data and the clock's current instant, read at that
 * moment. GetV2 picks a parameterless builder from a hardware model alone, and IsESGen2 tests an
 * EMS firmware version string.
 */
using System;

using NodaTime;

using Quanotia.Contracts.Api.Metadata;
using Quanotia.Contracts.Api.Settings.Builders;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.ViewModels;
using Quanotia.Extensions;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    public static class SettingsBuilderProvider
    {
        /// <summary>
        /// Throws ApplicationException when the device data or its reported settings are missing,
        /// and a plain Exception when a V2 device cannot be matched to a builder.
        /// </summary>
        public static ICommonSettingsBuilder? Get(DeviceInfoAndSettings deviceSettingsDto, IClock clock)
        {
            if (deviceSettingsDto?.Reported == null)
            {
                throw new ApplicationException("Unable to establish type of device");
            }

            // We don't have a protocol available for V1 devices so if this is not set to V2 then it's V1...
            if (deviceSettingsDto?.Reported?.Protocol == SettingsProtocol.V2)
            {
                // Null when any link in the identity card, software version or ROSS version chain
                // is absent, which falls through to the exception after the switch.
                var majorVersionNumber = deviceSettingsDto.IdentityCard?.SoftwareVersion?.RossVersionNumber?.Major;

                if (majorVersionNumber is not null)
                {
                    // Only majors 2, 3, 4 and 6 are handled, so a major of 5 leaves the switch and
                    // reaches the throw below.
                    switch (majorVersionNumber)
                    {
                        case 2:
                            return new RossSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant());

                        case 3:
                            return new SGSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant());

                        case 4:
                        {
                            // For major 4 the version alone does not pick a builder; the model
                            // read from the identity card does.
                            var model = deviceSettingsDto.IdentityCard?.GetModelInfo();
                            if (model == null)
                            {
                                throw new Exception("Unable to determine which settings builder to use. Please make sure your device has a valid software version number.");
                            }

                            // A hardware model value without a ModelAttribute throws here and
                            // names the model; otherwise its SettingsType drives the switch below.
                            var settingsType = (model.HardwareModel.GetAttributeOrNull<ModelAttribute>() ?? throw new Exception($"SettingsType missing for {model.HardwareModel}")).SettingsType;
                            var emsFirmwareVersion = deviceSettingsDto?.Reported?.SettingsV2?.EmsSettings?.EMSFirmwareVersion;

                            // The switch has no default arm, so a SettingsType value not listed
                            // here makes the expression throw a SwitchExpressionException.
                            ICommonSettingsBuilder builder = settingsType switch
                            {
                                SettingsType.None => throw new Exception($"No builder for model '{model}'"), //a builder should always be provided, ideally there should be no need for a none type but may difficult to refactor
                                SettingsType.ESETSG => new RossSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant()), //should be using the v1 settings reader, this should never get called
                                SettingsType.SG => new SGSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant()),
                                SettingsType.ESG => new ESGSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant()),
                                SettingsType.EH1P => new EH1PSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant()),
                                SettingsType.HVH3P => new HVH3PSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant()),
                                SettingsType.ESGen2 => new ESGen2SettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant())
                            };

                            return builder;
                        }

                        case 6:
                            return new ESGen2SettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant());
                    }
                }

                throw new Exception("Unable to determine which settings builder to use. Please make sure your device has a valid ROSS version number.");
            }

            return new RossSettingsBuilder(deviceSettingsDto, clock.GetCurrentInstant());
        }

        /// <summary>
        /// Unlike Get, this needs no device data or clock: the builder comes from the hardware
        /// model's SettingsType alone, and None and ESETSG throw because they have no V2 builder.
        /// </summary>
        public static ICommonSettingsBuilder2 GetV2(HardwareModel model)
        {
            var settingsType = (model.GetAttributeOrNull<ModelAttribute>() ?? throw new Exception($"SettingsType missing for {model}")).SettingsType;

            ICommonSettingsBuilder2 builder = settingsType switch
            {
                SettingsType.None => throw new Exception($"No V2 builder for model '{model}'"), // builders for V1 settings should never enter here.
                SettingsType.ESETSG => throw new Exception($"No V2 builder for model '{model}'"), // builders for V1 settings should never enter here.
                SettingsType.SG => new SGSettingsBuilder2(),
                SettingsType.ESG => new ESGSettingsBuilder2(),
                SettingsType.EH1P => new EH1PSettingsBuilder2(),
                SettingsType.HVH3P => new HVH3PSettingsBuilder2(),
                SettingsType.ESGen2 => new ESGen2SettingsBuilder2()
            };

            return builder;
        }

        /// <summary>
        /// True only for a non-empty string starting with '6', such as "6.2"; null and empty both
        /// give false, because the lifted comparison on a null Length is false.
        /// </summary>
        public static bool IsESGen2(string? emsFirmwareVersion) =>
            emsFirmwareVersion?.Length > 0 && emsFirmwareVersion[0] == '6';
    }
}
