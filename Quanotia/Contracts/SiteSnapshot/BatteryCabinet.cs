/*
 * Immutable holder of one cabinet temperature, exposed through IBatteryCabinet; the constructor
 * sets the value once and never checks it.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    public class BatteryCabinet : IBatteryCabinet
    {
        public BatteryCabinet(Celsius temperatureCelsius)
        {
            TemperatureCelsius = temperatureCelsius;
        }
        public Celsius TemperatureCelsius { get; }
    }
}
