using System;

namespace Quanotia.Contracts.NMI
{
    /// <summary>
    /// Represents a temporary validation object that is only to be used between the backend
    /// and frontend and UI components alone.
    /// </summary>
    public class NMIValidationDto
    {
        /// <summary>
        /// Represents whether NMI is valid or not.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Represents whether or not NMI is mandatory or not.
        /// </summary>
        public bool IsMandatory { get; set; }

        /// <summary>
        /// Represents when was the last date when the NMI was mandatory.
        /// </summary>
        public DateTime LastDateNMIMandatoryRequired { get; set; }
    }
}
