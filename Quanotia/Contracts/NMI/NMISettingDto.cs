using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quanotia.Utils;

namespace Quanotia.Contracts.NMI
{
    /// <summary>
    /// Stored per-user NMI settings: a validation state per Australian state plus the opt-out flag.
    /// </summary>
    public class NMISettingDto
    {
        /// <summary>
        /// Represents collection of <see cref="NMIValidationState"/> 
        /// </summary>
        public List<NMIValidationState> NMIValidationStates { get; set; }

        /// <summary>
        /// Represents whether or not user setting to disable NMI Verification or not.
        /// true  - User wants to disable NMI Verification.
        /// false - User does not have selected a checkbox to disable NMI Verification, this setting is turned on by default.
        /// </summary>
        public bool NMIValidationTurnedOff { get; set; }
    }

    /// <summary>
    /// Represents a object that contains different state scenarios mentioning
    /// whether NMI Validation is valid or not.
    /// </summary>
    public class NMIValidationState
    {
        /// <summary>
        /// Represents user's set state
        /// </summary>
        public AustralianState State { get; set; }

        /// <summary>
        /// Represents mandatory date in timespan after which NMI is asked to intput 
        /// to make the system in valid state.
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? MandatoryDate { get; set; }

        /// <summary>
        /// Represents days required to input NMI mandatory from now.
        /// </summary>
        public int DaysRequiredToInputNMIMandatory { get; set; }

        /// <summary>
        /// Represents whehter NMI is valid or not.
        /// </summary>
        public bool Validation { get; set; }
    }
}
