// Stands in for the FeatureToggle library (not served): the toggle and value-provider contracts
// and the error a provider raises when a toggle is not configured, as Quanotia.Toggles calls them.
using System;

namespace FeatureToggle
{
    public interface IFeatureToggle
    {
        bool FeatureEnabled { get; }
    }

    public interface IBooleanToggleValueProvider
    {
        bool EvaluateBooleanToggleValue(IFeatureToggle toggle);
    }

    public class ToggleConfigurationError : Exception
    {
        public ToggleConfigurationError(string message) : base(message)
        {
        }
    }
}
