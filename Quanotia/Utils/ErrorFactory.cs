/*
 * Turns a SystemStatus telemetry snapshot into a filtered list of ErrorModel entries. The firmware
 * version picks one of two extraction paths. On the Ross2 path, SystemStatusErrors are read with
 * their own codes. On the older path, four error lists are merged and every entry gets one shared
 * code. Each ErrorData is then matched to an ErrorMappingModel by numeric code and given a level
 * by the caller's getLevel delegate. It is dropped when that level is null, zero, or below
 * minLevel.
 */
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Utils
{
    public static class ErrorFactory
    {
        public static List<ErrorModel> GetErrors(
            ErrorModel.Serverity minLevel, 
            NodaTime.Instant? notOlderThan, 
            SystemStatus systemStatus, 
            Func<ErrorMappingModel, int?> getLevel, 
            List<ErrorMappingModel> errorMappings)
        {
            if (systemStatus == null)
            {
                return new List<ErrorModel>();
            }

            // A missing OuijaBoard gives RossVersion a null version string.
            var isRoss2 = (new RossVersion(systemStatus.OuijaBoard?.SoftwareVersion)).IsRoss2OrAbove;
            var errors = isRoss2 ? GetRoss2Errors(systemStatus) : GetRoss1Errors(systemStatus);

            // The age cutoff applies only on the Ross2 path, so Ross1 errors pass through whatever
            // notOlderThan says. An error whose LatestUtc equals the cutoff is dropped.
            if (notOlderThan.HasValue && isRoss2)
            {
                errors = errors.Where(e => e.LatestUtc > notOlderThan.Value.ToDateTimeUtc()).ToList();
            }

            var errorModels = GetAprropriateErrors(getLevel, errors, errorMappings);
            // The comparison is inclusive, so an error whose level equals minLevel is kept.
            return errorModels.Where(e => e.Level >= (int)minLevel).ToList();
        }

        private static List<ErrorModel> GetAprropriateErrors(
            Func<ErrorMappingModel, int?> getLevel, 
            List<ErrorData> errors, 
            List<ErrorMappingModel> errorMappings)
        {
            if (errors == null)
            {
                return new List<ErrorModel>();
            }

            // The mapping lookup yields null when no mapping has the error's code, so getLevel
            // must accept null. A null or non-positive level removes the error. On the Ross1 path
            // every entry carries ErrorCode.Ross1Error, so all of them resolve to the same mapping
            // and level.
            return errors.Select(e => new ErrorModel(e, getLevel(errorMappings.FirstOrDefault(em => em.Id == (int)e.ErrorCode)) ?? 0)).Where(e => e.Level > 0).ToList();
        }

        private static List<ErrorData> GetRoss2Errors(SystemStatus ss)
        {
            if (ss == null || ss.SystemStatusErrors == null)
            {
                return new List<ErrorData>();
            }

            var errors = ss.SystemStatusErrors;

            // A missing code becomes 0 and a missing count becomes 1. Timestamps lose their
            // milliseconds here but not on the Ross1 path.
            return errors.Select(e =>
                new ErrorData(
                    (ErrorCode)(e.ErrorCode.HasValue ? (int)e.ErrorCode : 0),
                    e.Description,
                    e.FirstUtc.WithoutMillis(),
                    e.LatestUtc.WithoutMillis(),
                    e.Count ?? 1)).ToList();
        }

        private static List<ErrorData> GetRoss1Errors(SystemStatus ss)
        {
            var errors = new List<Error>();
            if (ss == null)
            {
                return null;
            }

            var list = ss.SystemStatusErrors;
            if (list != null)
            {
                errors.AddRange(list);
            }

            list = ss.Battery?.Errors;
            if (list != null)
            {
                errors.AddRange(list);
            }

            list = ss.Inverter?.Errors;
            if (list != null)
            {
                errors.AddRange(list);
            }

            list = ss.Inverter?.BatteryMeasurements?.Errors;
            if (list != null)
            {
                errors.AddRange(list);
            }

            // The device's own code survives only as a "(code) " prefix in the description, so
            // code 12 with "Low voltage" becomes "(12) Low voltage".
            return
                errors.Select(
                    e => new ErrorData(
                        ErrorCode.Ross1Error,
                        $"({e.ErrorCode}) {e.Description}",
                        e.FirstUtc,
                        e.LatestUtc,
                        e.Count ?? 1)).ToList();
        }
    }
}
