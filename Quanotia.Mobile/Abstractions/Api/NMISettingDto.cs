/*
 * Settings holding per-state NMI validation rules and a flag that switches validation off.
 */
using System.Collections.Generic;

namespace Quanotia.Mobile.Abstractions.Api
{
    public class NMISettingDto
    {
        public List<NMIValidationState> NMIValidationStates { get; set; }
        public bool NMIValidationTurnedOff { get; set; }
    }
}
