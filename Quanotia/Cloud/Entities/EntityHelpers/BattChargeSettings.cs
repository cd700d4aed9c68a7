/*
 * Holds an optional voltage and current pair. It offers readers that turn null into zero, a copy
 * made with MemberwiseClone, and equality over the two nullable values.
 */
using System;

namespace Cloud.Entities.EntityHelpers
{
    public class BattChargeSettings : ICloneable
    {
        public  double VoltageValue => Voltage ?? 0;
        public  double CurrentValue => Current ?? 0;
        public double? Voltage { get; set; }

        public double? Current { get; set; }

        public object Clone()
        {
            return (BattChargeSettings)MemberwiseClone();
        }

        public override int GetHashCode()
        {
            // Nulls read as 0 and values are truncated to int before weighting, so 48.9 V and 48.1
            // V with the same current give the same hash.
            return (5 * (int)VoltageValue) + (7 * (int)CurrentValue) +11;
        }

        public override bool Equals(object obj)
        {
            if(!(obj is BattChargeSettings))
            {
                return base.Equals(obj);
            }

            var compareObj = (obj as BattChargeSettings);

            return compareObj.Voltage == Voltage &&
                compareObj.Current == Current;
        }
    }
}
