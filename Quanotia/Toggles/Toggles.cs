using FeatureToggle;
using System;

namespace Quanotia.Toggles
{
    /// <summary>
    /// Used for deserializing a JSON response that contains just an "Enabled" boolean property.
    /// </summary>
    public class JsonEnabledResponse
    {
        public bool Enabled
        {
            get; set;
        }
    }


    /// <summary>
    /// Base class for feature toggles whose value is read through the configured toggle value provider.
    /// </summary>
    public abstract class HttpJsonFeatureToggle : IFeatureToggle
    {
        protected HttpJsonFeatureToggle()
        {
            // Each instance builds its own provider. Because the property is settable,
            // FeatureEnabled uses whichever provider is set when it is read.
            ToggleValueProvider = new AppSettingsProviderCopy();
        }

        public virtual IBooleanToggleValueProvider ToggleValueProvider { get; set; }

        /// <summary>
        /// This has no catch, so a ToggleConfigurationError reaches the caller, whereas the toggles
        /// below turn it into false.
        /// </summary>
        public bool FeatureEnabled => ToggleValueProvider.EvaluateBooleanToggleValue(this);
    }


    /// <summary>
    /// Enables the ability to delete inverters.  It returns true only when the toggle value is true
    /// and the user is a support user.
    /// </summary>
    public class DeleteInverterFeature : IFeatureToggle
    {
        /// <summary>
        /// With the default isSupportUser of false, FeatureEnabled is always false whatever the
        /// configuration says.
        /// </summary>
        public DeleteInverterFeature(bool isSupportUser = false)
        {
            this.isSupportUser = isSupportUser;
            ToggleValueProvider = new AppSettingsProviderCopy();
        }

        public virtual IBooleanToggleValueProvider ToggleValueProvider { get; set; }

        /// <summary>
        /// Enforce optional inverter delete feature access to support staff for now.
        /// </summary>
        private bool isSupportUser = false;

        public bool FeatureEnabled
        {
            get
            {
                try
                {
                    // The toggle is evaluated before the support check, so a missing key yields
                    // false through the catch even for support users.
                    return ToggleValueProvider.EvaluateBooleanToggleValue(this) && isSupportUser;
                }
                catch (ToggleConfigurationError e)
                {
                    // If the toggle key is not configured, treat the feature as disabled.
                    return false;
                }
            }
        }
    }



    /// <summary>
    /// Enabled when the toggle value is true and the supplied paging check also returns true.
    /// </summary>
    public class InverterListFeature : IFeatureToggle
    {
        /// <summary>
        /// The delegate is kept, not run, and is invoked again on every read of FeatureEnabled.
        /// </summary>
        public InverterListFeature(Func<bool> isLargeInstallerPaginated)
        {
            ToggleValueProvider = new AppSettingsProviderCopy();
            IsLargeInstallerPaginatedAction = isLargeInstallerPaginated;
        }

        public virtual IBooleanToggleValueProvider ToggleValueProvider { get; set; }

        /// <summary>
        /// Evaluated only when the toggle value is true, to decide whether the feature is enabled.
        /// </summary>
        public Func<bool> IsLargeInstallerPaginatedAction { get; private set; }


        public bool FeatureEnabled
        {
            get
            {
                try
                {
                    if (ToggleValueProvider.EvaluateBooleanToggleValue(this) == true)
                    {
                        // Only a ToggleConfigurationError from the provider is caught; an
                        // exception from this delegate, including a NullReferenceException when
                        // null was passed, reaches the caller.
                        return IsLargeInstallerPaginatedAction.Invoke();
                    }
                    return false;
                }
                catch (ToggleConfigurationError e)
                {
                    // If the toggle key is not configured, treat the feature as disabled.
                    return false;
                }
            } // get
        }
    }



    /// <summary>
    /// Toggle controlling use of the Site Chart functionality.
    /// </summary>
    public class SiteChartFeature : IFeatureToggle
    {
        public SiteChartFeature()
        {
            ToggleValueProvider = new AppSettingsProviderCopy();
        }

        public virtual IBooleanToggleValueProvider ToggleValueProvider { get; set; }


        public bool FeatureEnabled
        {
            get
            {
                try
                {
                    return ToggleValueProvider.EvaluateBooleanToggleValue(this);
                }
                catch (ToggleConfigurationError e)
                {
                    // If the toggle key is not configured, treat the feature as disabled.
                    return false;
                }
            }
        }
    }



    /// <summary>
    /// Toggle controlling use of the user navigation menu.
    /// </summary>
    public class UserNavigationMenuFeature : IFeatureToggle
    {
        public UserNavigationMenuFeature()
        {
            ToggleValueProvider = new AppSettingsProviderCopy();
        }

        public virtual IBooleanToggleValueProvider ToggleValueProvider { get; set; }


        public bool FeatureEnabled
        {
            get
            {
                try
                {
                    return ToggleValueProvider.EvaluateBooleanToggleValue(this);
                }
                catch (ToggleConfigurationError e)
                {
                    // If the toggle key is not configured, treat the feature as disabled.
                    return false;
                }
            }
        }
    }

}
