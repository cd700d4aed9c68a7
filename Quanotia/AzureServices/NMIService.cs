/*
 * Decides whether an NMI string is acceptable, using settings parsed once from JSON at
 * construction. IsValid checks for 11 characters and a check digit built by GetChecksum and
 * SumDigits from the first ten. ValidationForState applies per-state rules: whether an NMI is
 * mandatory, by when, and whether IsValid is consulted at all. A missing or unparseable setting
 * string turns validation off, so NMIs pass.
 */
using Quanotia.Contracts.NMI;
using Newtonsoft.Json;
using Quanotia.Extensions.Logging;
using Quanotia.Utils;
using System;
using System.Globalization;
using System.Linq;

namespace Quanotia.AzureServices
{
    public class NMIService : INMIService
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards.
        /// </summary>
        private readonly NMISettingDto nmiSetting;

        public NMIService(ILoggerService logger, string nmiSettings)
        {
            nmiSetting = GetNMISettingDto(logger, nmiSettings);
        }

        public bool IsValid(string nmi)
        {
            // With validation off, any value passes, including null or empty.
            if (nmiSetting.NMIValidationTurnedOff)
                return true;

            return !string.IsNullOrEmpty(nmi) &&
                   nmi.Length == 11 &&
                   GetChecksum(nmi).ToString(CultureInfo.InvariantCulture)[0] == nmi[10];
        }

        public NMIValidationDto ValidationForState(string nmi, AustralianState? state, DateTime? installedDate = null)
        {
            var result = new NMIValidationDto { IsValid = false, IsMandatory = false };

            if (nmiSetting == null)
                return result;

            if (nmiSetting.NMIValidationTurnedOff)
            {
                result.IsValid = true;
                return result;
            }

            // Unknown states, and states with no configured entry, are accepted without checking
            // the NMI.
            if (state == AustralianState.Unknown)
            {
                result.IsValid = true;
                return result;
            }

            var nmiValidationState = nmiSetting.NMIValidationStates?.FirstOrDefault(e => e.State == state);
            if (nmiValidationState == null)
            {
                result.IsValid = true;
                return result;
            }

            // Without an installation date, the rule is judged as of the current UTC time.
            if (!installedDate.HasValue)
            {
                installedDate = DateTime.UtcNow;
            }

            // An installation on the mandatory date itself counts, and the deadline is that time
            // plus DaysRequiredToInputNMIMandatory days.
            if (nmiValidationState.MandatoryDate != null &&
                installedDate >= nmiValidationState.MandatoryDate)
            {
                result.IsMandatory = true;
                result.LastDateNMIMandatoryRequired = installedDate.Value.AddDays(nmiValidationState.DaysRequiredToInputNMIMandatory);
            }

            // If the state's Validation flag is false, any NMI is valid, though IsMandatory may
            // still be true.
            result.IsValid = (!nmiValidationState.Validation || IsValid(nmi));

            return result;
        }

        private static int GetChecksum(string nmi)
        {
            // Uses character codes, not digit values. Characters at odd indexes are doubled, then
            // each number's decimal digits are added. For '5' (code 53) at an odd index, 106 gives
            // 1+0+6=7. At an even index, 53 gives 5+3=8.
            var sum = nmi.Take(10).Select((n, i) => (i % 2 == 1) ? 2 * n : n).Sum(SumDigits);
            // Distance up to the next multiple of ten: a sum of 47 gives 3, and 50 gives 0.
            return (10 - (sum % 10)) % 10;
        }

        private static int SumDigits(int n)
        {
            int ans = 0;
            while (n != 0)
            {
                ans += n % 10;
                n /= 10;
            }
            return ans;
        }

        private static NMISettingDto GetNMISettingDto(ILoggerService logger, string nmiSetting)
        {
            // Stays the result when the string is empty or deserialization throws.
            var default_result = new NMISettingDto { NMIValidationTurnedOff = true };

            if (!string.IsNullOrEmpty(nmiSetting))
            {
                try
                {
                    default_result = JsonConvert.DeserializeObject<NMISettingDto>(nmiSetting);
                    logger.Debug($"NMI settings: {nmiSetting}", new CommonLoggingProperties { ProductSerialNo = "Com" });
                }
                catch (Exception ex)
                {
                    var errMsg = $"NMI setting is incorrect format: {nmiSetting}. \r\nThe correct format is like this: {{'ValidationStates': [{{'State':'SA','MandatoryDate':'26/09/2020',DaysRequiredToInputNMIMandatory:30,'Validation':'true'}},{{'State':'WA','MandatoryDate':'14/02/2022',DaysRequiredToInputNMIMandatory:30,'Validation':'true'}},{{'State':'QLD','MandatoryDate':'','Validation':'true'}},{{'State':'ACT','MandatoryDate':'','Validation':'true'}}], 'NMIValidationTurnedOff': false}}.";
                    // Parse failures are logged as warnings, not rethrown, so construction still
                    // succeeds.
                    logger.Log(($"{errMsg}{ex.Message}"), LogSeverityLevel.Warning, new CommonLoggingProperties());
                }
            }
            else
            {
                logger.Log("NMI setting is missing.", LogSeverityLevel.Warning, new CommonLoggingProperties());
            }

            return default_result;
        }
    }
}
