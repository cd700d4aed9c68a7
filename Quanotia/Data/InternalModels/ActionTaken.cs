using System;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Row of an action taken on an alert, as inserted; CreatedOnUtc is a UTC DateTime.
    /// </summary>
    internal class ActionTaken
    {
        public ActionTaken(Guid alertId, string action, string result, string details, DateTime createdOnUtc)
        {
            AlertId = alertId;
            Action = action;
            Result = result;
            Details = details;
            CreatedOnUtc = createdOnUtc;
        }

        public Guid AlertId { get; }
        public string Action { get; }
        public string Result { get; }
        public string Details { get; }
        public DateTime CreatedOnUtc { get; }
    }
}
