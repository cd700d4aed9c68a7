/*
 * Panel compass directions whose Display attributes give user-facing names and a sort order. None
 * has value 8 but Order 0, so it sorts first as the selection prompt, while N (value 0) is the
 * default of an unassigned field.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Dashboard
{
    public enum PanelDirection
    {
        [Display(Name = "North", Order = 1)]
        N,
        [Display(Name = "East", Order = 2)]
        E,
        [Display(Name = "West", Order = 3)]
        W,
        [Display(Name = "South", Order = 4)]
        S,
        [Display(Name = "North-East", Order = 5)]
        NE,
        [Display(Name = "North-West", Order = 6)]
        NW,
        [Display(Name = "South-East", Order = 7)]
        SE,
        [Display(Name = "South-West", Order = 8)]
        SW,
        [Display(Name = "Please select direction", Order = 0)]
        None
    }
}
