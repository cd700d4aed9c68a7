/*
 * Carries the outcome of an acknowledgement check: whether it is acknowledged, the
 * ManagedInverterSettingDesired values expected, and a text line per reported difference. Public
 * setters let serializers fill it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyAcknowledgementResultDto
    {
        public bool IsAcknowledged { get; set; }

        public IEnumerable<ManagedInverterSettingDesired> ExpectedSettings { get; set; }

        public IEnumerable<string> Differences { get; set; }
    }
}
