/*
 * Wraps a hardware family and model, and derives inverter-type flags and display names from them.
 * Most flags depend on the family alone. The single-phase family is split by
 * HardwareModelHelpers.IsGen3 on the model, so IsSinglePhaseInverter and IsGen3SinglePhaseInverter
 * never both hold, and together they equal IsSinglePhaseOfAnyModel.
 */
using Quanotia.Extensions;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Contracts.Product
{
    public class HardwareSpecification
    {
        public HardwareSpecification(HardwareFamily family, HardwareModel hardwareModel)
        {
            HardwareFamily = family;
            HardwareModel = hardwareModel;
        }

        public HardwareFamily HardwareFamily { get; }
        public HardwareModel HardwareModel { get; }
        public bool IsThreePhaseInverter => HardwareFamily == HardwareFamily.Inverter_Goodwe_ET;
        public bool IsSmartBatteryInverter => HardwareFamily == HardwareFamily.Inverter_Goodwe_BH;
        public bool IsSinglePhaseInverter => IsSinglePhaseOfAnyModel && !HardwareModelHelpers.IsGen3(HardwareModel);
        public bool IsGridTieInverter => HardwareFamily == HardwareFamily.Inverter_Senergy_SG;

        public bool IsGen3SinglePhaseInverter => IsSinglePhaseOfAnyModel && HardwareModelHelpers.IsGen3(HardwareModel);
        public bool IsSinglePhaseOfAnyModel => HardwareFamily == HardwareFamily.Inverter_Goodwe_ES;

        /// <summary>
        /// Falls back to the enum member name when the family has no display attribute or the
        /// attribute gives no name. The short name below works the same way.
        /// </summary>
        public string GetDisplayName() => HardwareFamily.GetDisplayAttributeOrNull()?.GetName() ?? HardwareFamily.ToString();

        public string GetDisplayShortName() => HardwareFamily.GetDisplayAttributeOrNull()?.GetShortName() ?? HardwareFamily.ToString();
    }
}
