/*
 * Describes one group of panels by count, facing direction and PV size, with no logic.
 */
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    public class SolarPanel
    {
        public int NumberOfPanels { get; set; }

        public PanelDirection PanelDirection { get; set; }

        public double PVSize { get; set; }
    }
}
