using System;
using FeatureToggle;

namespace Quanotia.Toggles
{
    /// <summary>
    /// Reads a toggle from the app settings, which the host hands to the process as environment
    /// variables: one key per toggle, "FeatureToggle." followed by the toggle's class name, holding
    /// true or false. A missing or unreadable value is a ToggleConfigurationError.
    /// </summary>
    public class AppSettingsProviderCopy : IBooleanToggleValueProvider
    {
        public bool EvaluateBooleanToggleValue(IFeatureToggle toggle)
        {
            var key = "FeatureToggle." + toggle.GetType().Name;
            var value = Environment.GetEnvironmentVariable(key);
            if (!bool.TryParse(value, out var enabled))
            {
                throw new ToggleConfigurationError($"The app setting '{key}' is missing or is not true or false.");
            }
            return enabled;
        }
    }
}
