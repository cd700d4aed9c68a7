/*
 * Names one solar source and its watts; the name must not be null, while watts may take any int.
 */
using System;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class SolarSourceDto
    {
        public SolarSourceDto(string name, int watts)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Watts = watts;
        }

        public string Name { get; }
        public int Watts { get; }
    }
}
