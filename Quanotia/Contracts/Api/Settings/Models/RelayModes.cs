/*
 * Relay modes; value 3 is named Auto here but displays as Smart Load Control.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public enum RelayModes
    {
        Schedule = 0,
        On = 1,
        Off = 2,

        [Display(Name = "Smart Load Control")]
        Auto = 3
    }
}
