/*
 * Write view of AS4777 generation limits: hard and soft limits, each a nullable enable flag plus
 * nullable VoltAmps.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    public interface ISetAS4777_2_2020_GenerationLimitSettingsDto
    {
        bool? GenerationHardLimitEnable { get; }
        VoltAmps? GenerationHardLimitVA { get; }
        bool? GenerationSoftLimitEnable { get; }
        VoltAmps? GenerationSoftLimitVA { get; }
    }
}
