/*
 * Immutable request to set AS4777.2:2020 export limits, using the Watt unit type where the Get
 * counterpart uses MinMaxValueDto.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// AS4777.2:2020 limit settings.
    /// For Export Settings
    /// </summary>
    public class SetAS4777_2_2020_ExportLimitSettingsDto : ISetAS4777_2_2020_ExportLimitSettingsDto
    {
        /// <summary>
        /// Every argument is nullable, so a request can leave any flag or value null independently
        /// of the others.
        /// </summary>
        public SetAS4777_2_2020_ExportLimitSettingsDto(bool? exportHardLimitEnable, Watt? exportHardLimitW, bool? exportSoftLimitEnable, Watt? exportSoftLimitW)
        {
            ExportHardLimitEnable = exportHardLimitEnable;
            ExportHardLimitW = exportHardLimitW;
            ExportSoftLimitEnable = exportSoftLimitEnable;
            ExportSoftLimitW = exportSoftLimitW;
        }

        public bool? ExportHardLimitEnable { get;  }
        public Watt? ExportHardLimitW { get;  }
        public bool? ExportSoftLimitEnable { get;  }
        public Watt? ExportSoftLimitW { get;  }

    }
}
