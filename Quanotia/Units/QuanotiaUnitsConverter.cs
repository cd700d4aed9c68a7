/*
 * A Newtonsoft.Json converter that writes unit values as bare JSON numbers and reads numbers back
 * into unit instances. CanConvert accepts any IUnit type, GoodWePowerFactor and their nullable
 * forms. Writing takes the decimal from IUnit.Value, or from AsDecimalMinus1To1 for
 * GoodWePowerFactor, and rounds it. Reading converts the token to decimal and calls the target
 * type's decimal constructor through reflection.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Quanotia.Units
{
    public class QuanotiaUnitsConverter : JsonConverter
    {
        /// <summary>
        /// This is the number of decimal places used in output; the parameterless constructor sets
        /// it to 3.
        /// </summary>
        private readonly int numberOfDecimalPlaces;

        public QuanotiaUnitsConverter(int numberOfDecimalPlaces)
        {
            this.numberOfDecimalPlaces = numberOfDecimalPlaces;
        }

        public QuanotiaUnitsConverter() : this(3)
        {
        }

        #region Overrides of JsonConverter

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is GoodWePowerFactor)
            {
                Write(writer, ((GoodWePowerFactor)value).AsDecimalMinus1To1());
            }
            else
            {
                var unit = value as IUnit;
                Write(writer, unit.Value);
            }
        }

        private void Write(JsonWriter writer, decimal val)
        {
            try
            {
                // Math.Round without a mode rounds halves to even, so with 3 places 2.0005 becomes
                // 2.000 and 2.0015 becomes 2.002.
                var numWithCorrectRounding = Math.Round(val, numberOfDecimalPlaces);

                // Write without decimal places if number of decimal places is 0
                writer.WriteValue(numberOfDecimalPlaces == 0 ? (object)(long)numWithCorrectRounding : numWithCorrectRounding);
            }
            catch (Exception)
            {
                // A negative place count, or a rounded value outside long's range when no decimal
                // places are used, throws; the unrounded value is written instead.
                writer.WriteValue(val);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                // Nullable targets are unwrapped so that Activator builds the underlying struct,
                // and a null token returns null before any construction.
                var actualType = objectType.IsGenericType &&
                           objectType.GetGenericTypeDefinition() == typeof(Nullable<>)
                           ? Nullable.GetUnderlyingType(objectType)
                           : objectType;

                var val = reader.Value;
                if (val != null)
                {
                    var valAsDecimal = Convert.ToDecimal(val, CultureInfo.InvariantCulture);
                    // The target needs a public constructor that takes one decimal; otherwise
                    // Activator throws, and that exception is wrapped below.
                    var obj = Activator.CreateInstance(actualType, valAsDecimal);
                    return obj;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown with the requested type and the raw token value, keeping
                // the original exception as the inner exception.
                throw new Exception($"Failed to deserialise Quanotia.Units {objectType} with value '{reader.Value}'", e);
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return IsCorrectUnitType(objectType) ||
                   objectType.IsGenericType && 
                   objectType.GetGenericTypeDefinition() == typeof(Nullable<>) && 
                   IsCorrectUnitType(Nullable.GetUnderlyingType(objectType));
        }

        internal static bool IsCorrectUnitType(Type type)
        {
            return typeof(IUnit).IsAssignableFrom(type) || type == typeof(GoodWePowerFactor);
        }

        #endregion
    }
}
