/*
 * Picks the settings reader that matches a device's reported settings, using the same routing as
 * the builder provider: non-V2 protocols get the Ross reader, V2 devices are routed by major ROSS
 * version, and major 4 is routed by the SettingsType on the hardware model's ModelAttribute.
 * TryGet does the routing and reports unsupported devices with false, while Get wraps it and turns
 * a false result into an exception.
 */
using System;

using Quanotia.Contracts.Api.Metadata;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.ViewModels;
using Quanotia.Extensions;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    public static class SettingsReaderProvider
    {
        /// <summary>
        /// Checks the reported settings itself so that missing data raises ApplicationException
        /// with its own message; any other false from TryGet becomes the generic exception.
        /// </summary>
        public static ICommonSettingsReader Get(DeviceInfoAndSettings deviceSettingsDto)
        {
            if (deviceSettingsDto?.Reported == null)
            {
                throw new ApplicationException("Unable to establish type of device");
            }

            if (TryGet(deviceSettingsDto, out var settingsReader))
            {
                return settingsReader;
            }

            throw new Exception("Unable to determine which settings reader to use. Please make sure your device has a valid ROSS version number.");
        }

        /// <summary>
        /// Returns false for missing reported settings, an unknown model, SettingsType None or an
        /// unhandled major version, but still throws when the hardware model lacks a ModelAttribute
        /// or has an unlisted SettingsType.
        /// </summary>
        public static bool TryGet(DeviceInfoAndSettings? deviceSettingsDto, out ICommonSettingsReader? settingsReader)
        {
            // Cleared first so that every false return leaves the out value null.
            settingsReader = null;

            if (deviceSettingsDto?.Reported == null)
            {
                return false;
            }

            // We don't have a protocol available for V1 devices so if this is not set to V2 then it's V1...
            if (deviceSettingsDto?.Reported?.Protocol == SettingsProtocol.V2)
            {
                // A null at any step of the version chain skips the switch and returns false.
                var majorVersionNumber = deviceSettingsDto.IdentityCard?.SoftwareVersion?.RossVersionNumber?.Major;

                if (majorVersionNumber is not null)
                {
                    switch (majorVersionNumber)
                    {
                        case 2:
                            settingsReader = new RossSettingsReader(deviceSettingsDto);
                            return true;

                        case 3:
                            settingsReader = new SGSettingsReader(deviceSettingsDto);
                            return true;

                        case 4:
                        {
                            var model = deviceSettingsDto.IdentityCard?.GetModelInfo();
                            if (model == null)
                            {
                                return false;
                            }

                            var settingsType = (model.HardwareModel.GetAttributeOrNull<ModelAttribute>() ?? throw new Exception($"SettingsType missing for {model.HardwareModel}")).SettingsType;

                            // A model with no settings type is reported as unsupported by
                            // returning false instead of throwing.
                            if (settingsType == SettingsType.None)
                            {
                                return false;
                            }

                            // ESETSG maps to the Ross reader, the same reader used for non-V2
                            // protocols.
                            settingsReader = settingsType switch
                            {
                                SettingsType.None =>
                                    throw new Exception($"No builder for model '{model}'"), //a builder should always be provided, ideally there should be no need for a none type but may difficult to refactor
                                SettingsType.ESETSG => new RossSettingsReader(deviceSettingsDto),
                                SettingsType.SG => new SGSettingsReader(deviceSettingsDto),
                                SettingsType.ESG => new ESGSettingsReader(deviceSettingsDto),
                                SettingsType.EH1P => new EH1PSettingsReader(deviceSettingsDto),
                                SettingsType.HVH3P => new HVH3PSettingsReader(deviceSettingsDto),
                                SettingsType.ESGen2 => new ESGen2SettingsReader(deviceSettingsDto)
                            };
                            return true;
                        }

                        case 6:
                            settingsReader = new ESGen2SettingsReader(deviceSettingsDto);
                            return true;
                    }
                }

                return false;
            }

            // Any protocol other than V2 is read as V1 with the Ross reader.
            settingsReader = new RossSettingsReader(deviceSettingsDto);
            return true;
        }

        /// <summary>
        /// Same test as the builder provider's IsESGen2: true only when the string is non-empty and
        /// starts with '6'.
        /// </summary>
        public static bool IsESGen2(string? emsFirmwareVersion) =>
            emsFirmwareVersion?.Length > 0 && emsFirmwareVersion[0] == '6';
    }
}
