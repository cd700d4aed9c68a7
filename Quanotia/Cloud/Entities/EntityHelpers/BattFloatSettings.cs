/*
 * Holds optional float-stage voltage, current and time plus a battery index. It offers readers
 * that turn null into zero, a copy made with MemberwiseClone, and equality over all four fields.
 */
using System;

namespace Cloud.Entities.EntityHelpers
{
    public class BattFloatSettings : ICloneable
    {
        public double VoltageValue => Voltage ?? 0;

        public double CurrentValue => Current ?? 0;

        public int TimeValue => Time ?? 0;

        public double? Voltage { get; set; }

        public double? Current { get; set; }

        public int? Time { get; set; }

        public BatteryIndex index { get; set; }

        public object Clone()
        {
            return (BattFloatSettings)MemberwiseClone();
        }

        public override int GetHashCode()
        {
            // Nulls read as 0 and doubles truncate. For example, Voltage 54.7, Current 10, Time 2
            // and an index whose byte value is 1 hash to 17*54 + 31*10 + 41*2 + 83*1 = 1393.
            return (17 * (int)VoltageValue) + (31 * (int)CurrentValue) + (41 * TimeValue) + (83 * (byte)index);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BattFloatSettings))
            {
                return base.Equals(obj);
            }

            var compareObj = (obj as BattFloatSettings);

            return
                compareObj.Voltage == Voltage &&
                compareObj.Current == Current &&
                compareObj.Time == Time &&
                compareObj.index == index;
        }
    }
}
