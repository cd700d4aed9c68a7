/*
 * Read view of AS4777 generation limits: hard and soft nullable enable flags, each paired with a
 * MinMaxValueDto in VA.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public interface IGetAS4777_2_2020_GenerationLimitsSettingsDto
    {
        bool? GenerationHardLimitEnable { get; }
        MinMaxValueDto GenerationHardLimitVA { get; }
        bool? GenerationSoftLimitEnable { get; }
        MinMaxValueDto GenerationSoftLimitVA { get; }
    }
}
