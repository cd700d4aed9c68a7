/*
 * Extends a meter test request with the instant it was queued and a cancellation token. The
 * constructor sets the inherited fields, since the base type is built without arguments here.
 */
using System.Threading;
using Newtonsoft.Json;
using NodaTime;

namespace Quanotia.Contracts.Bluetooth.MeterTest;

/// <summary>
/// Should be in state management DTOs, but in ContractsXc only.
/// </summary>
public class MeterTestRequestStateDto : MeterTestRequestDto
{
    public MeterTestRequestStateDto(Instant queuedUtc, bool force, bool startImmediately, string id, CancellationToken cancellationToken) 
    {
        Id = id;
        Force = force;
        StartImmediately = startImmediately;
        QueuedUtc = queuedUtc;
        CancellationToken = cancellationToken;
    }
           
    public Instant QueuedUtc { get; }
        
    /// <summary>
    /// Keeps the token out of JSON. QueuedUtc and the inherited request fields are still written.
    /// </summary>
    [JsonIgnore]
    public CancellationToken CancellationToken { get; }
    public bool IsCancellationRequested => CancellationToken.IsCancellationRequested;
        
        
}
