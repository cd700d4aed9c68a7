/*
 * Setting change that flips CT1 and/or CT2, where null leaves that CT out.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class CtFlipChangeRequestDto : SettingChangeRequestDto
    {
        public bool? FlipCt1 { get; set; }
        public bool? FlipCt2 { get; set; }
    }
}
