using System;
using NodaTime;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Records an action taken in response to an alert, with its result.
    /// </summary>
    public class ActionTakenModel
    {
        /// <summary>
        /// Immutable once built; use Success or Fail so Result carries only the two values they
        /// write.
        /// </summary>
        public ActionTakenModel(Guid alertId, string action, string result, string details, Instant createdOnUtc)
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
        public Instant CreatedOnUtc { get; }

        /// <summary>
        /// Creates an Action Taken for a successful action.
        /// </summary>
        /// <param name="alertId"></param>
        /// <param name="action"></param>
        /// <param name="whenUtc"></param>
        /// <returns></returns>
        public static ActionTakenModel Success(Guid alertId, string action, Instant whenUtc)
        {
            // A successful action carries no details, so Details is always null here.
            return new ActionTakenModel(alertId, action, "success", null, whenUtc);
        }

        /// <summary>
        /// Creates an Action Taken for a failed action.
        /// </summary>
        /// <param name="alertId"></param>
        /// <param name="action"></param>
        /// <param name="details"></param>
        /// <param name="whenUtc"></param>
        /// <returns></returns>
        public static ActionTakenModel Fail(Guid alertId, string action, string details, Instant whenUtc)
        {
            // Result is the literal "fail"; readers comparing Result must match these exact
            // lowercase strings.
            return new ActionTakenModel(alertId, action, "fail", details, whenUtc);
        }
    }
}
