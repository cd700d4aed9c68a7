using System;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Telemetry;

// ReSharper disable CompareOfFloatsByEqualityOperator

namespace Quanotia.Units
{
    /// <summary>
    /// Immutable once built, so the shared instances are never altered.
    /// </summary>
    public class GoodWePowerFactor : IEquatable<GoodWePowerFactor>
    {
        public GoodWePowerFactor(decimal valueMinus1To1)
        {
            ValueMinus1To1 = valueMinus1To1;
        }
        public decimal ValueMinus1To1 { get; }

        public static GoodWePowerFactor Unity => new GoodWePowerFactor(1.00m);

        public static GoodWePowerFactor FromGoodWeRPControlParaRegisterValue(short rpControlPara)
        {
            // If RPControlPara = 80~100, cosφ_curve = 0.01*RPControlPara (e.g., RPControlPara = 80 indicates cosφ_curve =0.8), forced over-excited state.
            if (rpControlPara >= 80 && rpControlPara <= 100) return new GoodWePowerFactor(0.01m * rpControlPara);
            //If RPControlPara = 1~20, cosφ_curve = 0.01*RPcontrolPara -1 (e.g., RPControlPara = 2 indicates cosφ_curve =-0.98), forced under-excited state.
            if (rpControlPara >= 1 && rpControlPara <= 20) return new GoodWePowerFactor(-1m + 0.01m * rpControlPara);
            //When RPControlPara is a negative value, the absolute value represents cosφ_curve directly (e.g., RPControlPara = -90 indicates cosφ_curve = -0.9).
            if (rpControlPara < 0) return new GoodWePowerFactor(0.01m * rpControlPara);
            // 0, 21 to 79 and anything above 100 have no mapping.
            return null;
        }

        /// <summary>
        /// Converts a meter power factor register value, using a 0.001 scale for high precision meters
        /// and a 0.01 scale otherwise. Returns null when the scaled value falls outside -1 to 1.
        /// </summary>
        public static GoodWePowerFactor FromGoodWe0x60XXRegisterValue(bool highPrecisionMeter, short valueInUnknownMeterScale)
        {
            decimal scaling = highPrecisionMeter ? 0.001m : 0.01m;
            decimal asDecimal = scaling * valueInUnknownMeterScale;
            // For example, a high precision 950 or a low precision 95 both give 0.95, while 1000
            // read at the 0.01 scale gives 10 and is rejected.
            if (asDecimal > 1 || asDecimal < -1) return null;
            return new GoodWePowerFactor(asDecimal);
        }

        public static bool LooksLikeHighPrecisionMeter(BandESE bandE) => LooksLikeHighPrecisionMeter(bandE.PhaseBPowerFactor, bandE.PhaseCPowerFactor, bandE.TotalPowerFactor);
        public static bool LooksLikeHighPrecisionMeter(InverterBandETelemetry bandE) => LooksLikeHighPrecisionMeter((short) bandE.PhaseBPowerFactor, (short)bandE.PhaseCPowerFactor, (short)bandE.TotalPowerFactor);

        public short ToGoodWeRPControlParaRegisterValue()
        {
            // 0.8 to 1 maps straight to 80 to 100. Math.Round rounds halves to even, so 0.805
            // gives 80.
            if (ValueMinus1To1 >= 0.8m && ValueMinus1To1 <= 1m) return (short)Math.Round(ValueMinus1To1 * 100m);
            // Only -1 < value <= -0.8 maps here, so -0.98 gives (1 - 0.98) * 100 = 2. Exactly -1
            // is excluded because it would give 0, which the reverse conversion turns into null.
            // Anything between -0.8 and 0.8 throws.
            if (ValueMinus1To1 > -1m && ValueMinus1To1 <= -0.8m) return (short)Math.Round((1m + ValueMinus1To1) * 100m);
            throw new System.ArgumentException($"Unable to translate {ValueMinus1To1} to RPControlPara value");
        }

        public override string ToString()
        {
            // Only exactly 1 is printed without a suffix. -0.95 prints as "0.95 lagging".
            if (ValueMinus1To1 == 1) return "1";
            if (ValueMinus1To1 < 0) return $"{-ValueMinus1To1:0.00} lagging";
            return $"{ValueMinus1To1:0.00} leading";
        }
        public double AsDoubleMinus1To1()
        {
            return (double)ValueMinus1To1;
        }

        public decimal AsDecimalMinus1To1()
        {
            return ValueMinus1To1;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GoodWePowerFactor);
        }

        public bool Equals(GoodWePowerFactor other)
        {
            return other != null &&
                   ValueMinus1To1 == other.ValueMinus1To1;
        }

        public override int GetHashCode()
        {
            // Equals uses decimal ==, which ignores trailing zeros, so 1.0m and 1.00m are equal
            // and share a hash.
            return -174284777 + ValueMinus1To1.GetHashCode();
        }

        private static bool LooksLikeHighPrecisionMeter(short phaseBPowerFactor, short phaseCPowerFactor, short totalPowerFactor)
        {
            // a 2kW, 230V (phase voltages not included) setup that should be generating at 1:1 power factor gets quite different numbers on the 0.01 and 0.001 scales, e.g.
            // (160,70,230,100) vs (180,90,150,1000), or even (180,180,180,-1000) vs (160,90,60,-1000)
            // so the 0.01 scale is only assumed when phases B and C are both zero and the total is at most 100 (and not below -99)
            return !(phaseBPowerFactor == 0 && phaseCPowerFactor == 0 && totalPowerFactor <= 100) || totalPowerFactor < -99;
        }
    }
}
