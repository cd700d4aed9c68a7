/*
 * Validation rule for one AustralianState, with an optional mandatory date, a days count and an
 * on/off flag.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Mobile.Abstractions.Api
{
    public class NMIValidationState
    {
        public AustralianState State { get; set; }
        /// <summary>
        /// Read and written as dd/MM/yyyy.
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? MandatoryDate { get; set; }
        public int DaysRequiredToInputNMIMandatory { get; set; }
        public bool Validation { get; set; }
    }
}
