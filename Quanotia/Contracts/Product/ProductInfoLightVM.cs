/*
 * Carries a product's display fields and turns its raw model and firmware strings into a ModelInfo
 * when asked.
 */
using System;

namespace Quanotia.Contracts.Product
{
    public class ProductInfoLightVM
    {
        public string Number { get; set; }
        public string Model { get; set; }
        public string FirmwareVersion { get; set; }
        public DateTime? LastSystemStatusReceived { get; set; }
        public bool IsOnline { get; set; }

        public string NumberDisplay { get; set; }

        public string ModelName { get; set; }

        /// <summary>
        /// Builds a new ModelInfo on each call. A null Model or FirmwareVersion makes that
        /// constructor throw ArgumentNullException.
        /// </summary>
        public ModelInfo GetModelInfo()
        {
            return new ModelInfo(Model, FirmwareVersion);
        }
    }
}
