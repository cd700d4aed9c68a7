namespace Quanotia.Public.Api.OperatingEnvelope
{
    /// <summary>
    /// Stored and exchanged as int values. Keep every existing number fixed when adding a status,
    /// because persisted envelopes refer to these numbers.
    /// </summary>
    public enum OperatingEnvelopeStatus : int
    {
        /// <summary>
        /// This is the state the Op Env is in before it is first sent to Retailer 2 / DRP
        /// </summary>
        OldUnreported = 0,
        /// <summary>
        /// This state was introduced in order to add more flexibility to the operating envelope process.
        /// This state means an envelope has been inserted into Quanotia D/B but as yet no Job has been created.
        /// (Initially New was named Sheduled. this has caused confusion)
        /// </summary>
        New = 1,
        /// <summary>
        /// This envelope state indicates that a job has been created and/or is running so that the ORG Service goes and gets the service
        /// </summary>
        Scheduled = 2,
        /// <summary>
        /// This state means an operating envelope was cancelled due to an inbound cancel message from an iGen (cancel initiated via the retailer)
        /// </summary>
        Cancelled = 3,
        /// <summary>
        /// This state means an operating envelope was reported to DRP / Retailer 2 and succeeded
        /// </summary>
        ReportStarted = 4,
        /// <summary>
        /// This state means a cancel envelope has been reported to DRP without error
        /// </summary>
        ReportFinished = 5,
        /// <summary>
        /// This state means the envelope has been superseded by a new envelope in the same time period and This envelope was SUPERSEDED
        /// but this envelope wasn't able to be acked because it had already been reported by the ORG job
        /// see also "when to supersede envelopes. Sep 9 2024
        /// </summary>
        SupersededPriorToStart = 6,
        /// <summary>
        /// This state means the envelope has been superseded by a new envelope in the same time period and the ORG job has not started
        /// so the status of this envelope can be changed in the DataStore AND retailer 2
        /// </summary>
        FutureSupersede = 7,
        /// <summary>
        /// This envelope state means an envelope has been superseded by a new envelope in the same time period and the ORG job has started
        /// (In theory anyway because the supersed call is called by the ORG library You can't be 100% sure the job has started.)
        /// However as the envelope has already been reported to retail 2/4 and the message is in flight we can not make another message
        /// to indicate this envelope is cancelled or superseded. As a result a new envelope shall be calculated to cover the time
        /// period so you won't see envelopes just stop, whatever the message was, they always get a new Cancel or operating envelope
        /// And as a result the iGens whatever demand responses they wish to receive.
        /// Should Severe issues arise with retailer 2 when envelopes are superseded. This separate state can be queried to determine
        /// whih Envelopes are superseded after retailer 2 is notified.
        /// </summary>
        SupersededAfterStart = 8,
        /// <summary>
        /// This envelope state indicates an envelope has been cancelled before the job for this envelope has started sending messages to the API
        /// to controll retailer 2
        /// </summary>
        FutureCancel = 9,
        /// <summary>
        /// This envelope state indicates an envelope has been cancelled by a retailer while the job for this envelope has  already started sending
        /// messages to the API to controll retailer 2
        /// </summary>
        CancelledAfterStart = 10,
        /// <summary>
        /// This envelope state indicatee a new envelope was received from retaier 2 that was in the past. We cannot run operating envelopes in the past
        /// </summary>
        RejectedPastEvent = 11,
        /// <summary>
        /// This member sets its number explicitly, like the others. A new status should take the
        /// next free value rather than reuse one.
        /// </summary>
        RejectSuperseded = 12
    }

    /// <summary>
    /// Queued is 0, so a job whose status was never set reads as Queued. Failed, Completed,
    /// CompleteWithError and Deleted are the end states of a run.
    /// </summary>
    public enum JobRunStatus : int
    {
        Queued = 0,
        Pending = 1,
        InProgress = 2,
        Failed = 3,
        Completed = 4,
        CompleteWithError = 5,
        Deleted = 6
    }
}
