/*
 * One group of panels: its direction, how many panels, and watts per panel.
 */
namespace Quanotia.Public.Api.RegisterInverter
{
    public class RegisterInverterPanelConfigurationDto
    {
        public PanelDirection PanelDirection { get; set; }

        public int NumberOfPanels { get; set; }

        public int WattsPerPanel { get; set; }
    }
}
