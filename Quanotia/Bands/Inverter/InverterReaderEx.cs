/*
 * Reads one property of a decoded band from device telemetry by a "BandName.PropertyName" path and
 * returns it as a string, or null when anything along the way is missing or throws.
 */
using System;
using System.Linq;
using System.Reflection;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter;

public static class InverterReaderEx
{
    public static string? GetValueByBand(string path, RossDeviceTelemetry telemetry)
    {
        try
        {
            if (path == null)
                return null;
            // When only raw bands exist they are decoded first; if that still leaves no data bands
            // there is nothing to read.
            if (telemetry?.Inverter?.DataBands == null)
            {
                if (telemetry?.Inverter?.RawDataBands != null)
                {
                    telemetry.RebuildDataBackedBands();
                }

                if (telemetry?.Inverter?.DataBands == null)
                    return null;
            }

            // E.g. "BandSGEMSStatus.WifiRSSI" reads the public WifiRSSI property of the first
            // frame whose band type is named BandSGEMSStatus.
            var strpts = path.Split('.');
            if (strpts.Length != 2) return null;
            var bandName = strpts[0];
            var strProperty = strpts[1];
            var band = telemetry.Inverter.DataBands.Where(x => x.Data.GetType().Name == bandName).FirstOrDefault();
            if (band?.Data != null)
            {
                var prob = band.Data.GetType().GetProperty(strProperty, BindingFlags.Instance | BindingFlags.Public);
                if (prob != null)
                {
                    var value = prob.GetValue(band.Data);
                    if (value == null)
                        return null;
                    // Unit values return their numeric Value in the invariant culture, so the
                    // decimal separator does not follow the machine locale.
                    if (value is IUnit u)
                        return u.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return value.ToString();
                }
            }
        }
        catch (Exception e)
        {
            Console.Write(e.Message);
            return null;
        }

        return null;
    }
}
