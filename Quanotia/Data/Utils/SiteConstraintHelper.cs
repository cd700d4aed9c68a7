namespace Quanotia.Data.Utils
{
    /// <summary>
    /// Operating envelopes reach a device as schedules keyed by the envelope's event id. Schedule
    /// keys are written through dotted setting paths (SettingsBuilderHelper.AddValue splits on
    /// '.'), so the key a device reports back is the event id without its dots.
    /// </summary>
    public static class SiteConstraintHelper
    {
        public static string CleanScheduleId(string eventId)
        {
            return eventId.Replace(".", string.Empty);
        }
    }
}
