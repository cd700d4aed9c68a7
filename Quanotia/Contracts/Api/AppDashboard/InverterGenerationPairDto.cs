namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// An inverter with its hardware generation and display model name.
    /// </summary>
    public class InverterGenerationPairDto
    {
        public InverterGenerationPairDto(string serialNumber, string generation, string model)
        {
            SerialNumber = serialNumber;
            Generation = generation;
            Model = model;
        }

        public string SerialNumber { get; }
        public string Generation { get; }
        public string Model { get; }
    }
}
