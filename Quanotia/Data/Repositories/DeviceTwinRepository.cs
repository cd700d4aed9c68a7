/*
 * Carries the diagnostic view of a device twin: the device id, a UTC timestamp, the desired and
 * reported JSON sections, and an error message. The error-only constructor lets a caller report a
 * failed lookup without any twin data.
 */
using System;
using Microsoft.Extensions.Logging;
using NodaTime;
using NodaTime.TimeZones;
using TimeZoneConverter;
using Newtonsoft.Json.Linq;

namespace Quanotia.Data.Repositories
{
  using Dapper;
  using Models;

  public class DeviceTwinDiagDto
  {
    public DeviceTwinDiagDto(string deviceId, DateTime timestampUtc, DesiredAndReportedDiag deviceTwin, string error)
    {
      this.DeviceId = deviceId;
      this.TimestampUtc = timestampUtc;
      this.DeviceTwin = deviceTwin;
      this.Error = error;
    }

    /// <summary>
    /// Only Error is set here. DeviceId and DeviceTwin stay null and TimestampUtc keeps the default
    /// DateTime value.
    /// </summary>
    public DeviceTwinDiagDto(string error)
    {
      this.Error = error;
    }

    public string DeviceId { get; }
    public DateTime TimestampUtc { get; }
    public DesiredAndReportedDiag DeviceTwin { get; }
    public string Error { get; }
  }

  public class DesiredAndReportedDiag
  {
    public DesiredAndReportedDiag(JObject desired, JObject reported)
    {
      this.Desired = desired;
      this.Reported = reported;
    }

    public JObject Desired { get; }
    public JObject Reported { get; }
  }
}
