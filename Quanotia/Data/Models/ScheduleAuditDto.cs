/*
 * Settable audit record for one schedule: who created it and when, plus a nullable deletion time
 * and the deleting user's email.
 */
using System;

namespace Quanotia.Data.Models
{
    public class ScheduleAuditDto
    {
        public Guid ScheduleId { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public string CreatedByEmail { get; set; }
        public DateTime? DeletedOnUtc { get; set; }
        public string DeletedByEmail { get; set; }
    }
}
