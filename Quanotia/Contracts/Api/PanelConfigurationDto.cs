/*
 * Describes one group of identical panels as a count and a rating per panel;
 * SaveSolarInformationDto carries a sequence of these.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Api
{
    public class PanelConfigurationDto
    {
        public PanelConfigurationDto(int numberOfPanels, Watt wattsPerPanel)
        {
            NumberOfPanels = numberOfPanels;
            WattsPerPanel = wattsPerPanel;
        }

        public int NumberOfPanels { get; }
        public Watt WattsPerPanel { get; }
    }
}
