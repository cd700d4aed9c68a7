/*
 * Declares attributes that tag code elements with a hardware family, a board and settings type, a
 * settings version flag, or a model number, each at most once per element. The model, settings
 * type and model number attributes have internal constructors, so only this assembly can apply
 * them.
 */
using System;

namespace Quanotia.Contracts.Api.Metadata
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    // ReSharper disable once InconsistentNaming
    public class HardwareFamilyAttribute : Attribute
    {
        public HardwareFamilyAttribute(string systemType)
        {
            SystemType = systemType;
        }

        public string SystemType { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ModelAttribute : Attribute
    {
        private readonly BoardType boardType;

        internal ModelAttribute(BoardType boardType, SettingsType settingsType)
        {
            this.boardType = boardType;
            SettingsType = settingsType;
        }

        [Obsolete(
            "While very tempting to use this, it is almost always better to have a capability based 'bool Has/Is' property instead.")]
        public BoardType BoardType => boardType;
        /// <summary>
        /// A capability-style check on the stored board type, offered in place of reading
        /// BoardType, which is marked obsolete.
        /// </summary>
        public bool IsEMSPro => boardType == BoardType.EMSPro;
        public SettingsType SettingsType { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class SettingsTypeAttribute : Attribute
    {
        internal SettingsTypeAttribute(bool isSettingsV2)
        {
            IsSettingsV2 = isSettingsV2;
        }

        public bool IsSettingsV2 { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ModelNumberAttribute : Attribute
    {
        internal ModelNumberAttribute(string modelNumber)
        {
            ModelNumber = modelNumber;
        }

        public string ModelNumber { get; }
    }
}
