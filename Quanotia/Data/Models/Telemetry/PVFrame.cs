/*
 * One time-stamped PV reading; P is nullable, so a frame can carry a Date with no value.
 */
using System;

namespace Quanotia.Data.Models.Telemetry
{
    public class PVFrame
    {
        public DateTime Date { get; set; }

        public double? P { get; set; }
    }
}
