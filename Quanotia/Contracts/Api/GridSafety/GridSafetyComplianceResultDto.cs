/*
 * Records the result of checking one inverter setting: a result type plus the setting name, value
 * type, expected value, actual value and a message. Every property is get-only, so values arrive
 * only through the constructors. The JsonConstructor attribute lets Newtonsoft rebuild instances
 * from the six flat fields. The four static factories each fix the result type and copy everything
 * else from a ManagedInverterSetting.
 */
using System;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyComplianceResultDto
    {
        /// <summary>
        /// Backwards compatibility with the constructor
        /// </summary>
        /// <param name="result"></param>
        /// <param name="property"></param>
        /// <param name="valueType"></param>
        /// <param name="expectedValue"></param>
        /// <param name="actualValue"></param>
        /// <param name="message"></param>
        [JsonConstructor]
        public GridSafetyComplianceResultDto(GridSafetyComplianceResultType result, string property, string valueType, string expectedValue, string actualValue, string message)
        {
            Result = result;
            Property = property;
            ValueType = valueType;
            ExpectedValue = expectedValue;
            ActualValue = actualValue;
            Message = message;
        }

        /// <summary>
        /// Maps Name to Property, ValueType as text, Value to ExpectedValue and CurrentValue to
        /// ActualValue. The desired argument is dereferenced directly, so it must not be null.
        /// </summary>
        public GridSafetyComplianceResultDto(GridSafetyComplianceResultType result, ManagedInverterSetting desired, string message) : 
            this(result, desired.Name, desired.ValueType.ToString(), desired.Value, desired.CurrentValue, message)
        { }

        public GridSafetyComplianceResultType Result { get; }
        public string Property { get; }
        public string ValueType { get; }
        public string ExpectedValue { get; }
        public string ActualValue { get; }
        public string Message { get; }

        /// <summary>
        /// NoData, Error, Mismatch and Ok differ only in the result type they set: NoBandData,
        /// Error, Mismatch and Ok respectively.
        /// </summary>
        public static GridSafetyComplianceResultDto NoData(ManagedInverterSetting setting, string message)
        {
            return new GridSafetyComplianceResultDto(GridSafetyComplianceResultType.NoBandData, setting, message);
        }

        public static GridSafetyComplianceResultDto Error(ManagedInverterSetting setting, string message)
        {
            return new GridSafetyComplianceResultDto(GridSafetyComplianceResultType.Error, setting, message);
        }

        public static GridSafetyComplianceResultDto Mismatch(ManagedInverterSetting setting, string message)
        {
            return new GridSafetyComplianceResultDto(GridSafetyComplianceResultType.Mismatch, setting, message);
        }

        public static GridSafetyComplianceResultDto Ok(ManagedInverterSetting setting, string message)
        {
            return new GridSafetyComplianceResultDto(GridSafetyComplianceResultType.Ok, setting, message);
        }
    }
}
