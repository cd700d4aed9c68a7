/*
 * Tracks one DOE compliance report run across a set of nodes. DOEComplianceReportRun holds the
 * run-level status, timing, download link and message. ReportRunResults keeps each node in one of
 * four lists (Pending, InProgress, Completed or Failed) and moves nodes between them. Callers
 * create a run with a ReportRunResults built from the node ids, call StartOrResume, and move nodes
 * as work proceeds. Finally they call Finish, which reads the Completed and Failed lists, or Fail.
 * Execution time is added to, not replaced, so it builds up across calls.
 */
using System;
using System.Collections.Generic;
using Quanotia.Public.Api.OperatingEnvelope;

namespace Quanotia.Data.Models.DOEComplianceReport
{
    /// <summary>
    /// The group name and the node ids a report run covers.
    /// </summary>
    public class DOEComplianceReportParameters
    {
        public DOEComplianceReportParameters()
        {
        }

        public DOEComplianceReportParameters(string groupName, IEnumerable<NodeId> systems)
        {
            GroupName = groupName;
            Systems = systems;
        }

        public string GroupName { get; set; }
        public IEnumerable<NodeId> Systems { get; set; }
    }

    /// <summary>
    /// One compliance report run. Status moves from Pending to InProgress, then ends as Failed,
    /// CompleteWithError or Completed.
    /// </summary>
    public class DOEComplianceReportRun
    {
        /// <summary>
        /// Starts a new run with a fresh id, the current UTC time, Pending status and zero
        /// execution time. DownloadLink and Message stay null until Finish or Fail sets them.
        /// </summary>
        public DOEComplianceReportRun(DOEComplianceReportParameters parameters, string ownerId, string groupName, ReportRunResults result)
        {
            ExportRunId = Guid.NewGuid();
            RequestReceivedUtc = DateTime.UtcNow;
            Status = JobRunStatus.Pending;
            Parameters = parameters;
            OwnerId = ownerId;
            GroupName = groupName;
            Result = result;
        }

        /// <summary>
        /// Rebuilds a run from stored values, keeping its id, status and elapsed time as given.
        /// </summary>
        public DOEComplianceReportRun(Guid exportRunId, DateTime requestReceivedUtc, JobRunStatus status,
            double executionTimeSeconds, DOEComplianceReportParameters parameters, string ownerId,
            ReportRunResults result, string downloadLink, string message, string groupName)
        {
            ExportRunId = exportRunId;
            RequestReceivedUtc = requestReceivedUtc;
            Status = status;
            ExecutionTimeSeconds = executionTimeSeconds;
            Parameters = parameters;
            OwnerId = ownerId;
            Result = result;
            DownloadLink = downloadLink;
            Message = message;
            GroupName = groupName;
        }

        public Guid ExportRunId { get; private set; }
        public DateTime RequestReceivedUtc { get; private set; }
        public JobRunStatus Status { get; private set; }
        public double ExecutionTimeSeconds { get; private set; }
        public DOEComplianceReportParameters Parameters { get; private set; }
        public string OwnerId { get; private set; }
        public ReportRunResults Result { get; private set; }
        public string GroupName { get; private set; }
        public string DownloadLink { get; private set; }
        public string Message { get; private set; }

        /// <summary>
        /// Leaves the node lists as they are and only marks the whole run Failed.
        /// </summary>
        public void Fail(TimeSpan executionTime, string msg)
        {
            Status = JobRunStatus.Failed;
            // Adds to time already recorded, so a resumed run that then fails keeps its earlier
            // time.
            ExecutionTimeSeconds += executionTime.TotalSeconds;
            Message = msg;
        }

        /// <summary>
        /// The final status depends only on the Completed and Failed counts. With zero completed
        /// nodes the run is Failed even if no node failed. For example, 3 completed and 1 failed
        /// gives CompleteWithError.
        /// </summary>
        public void Finish(Uri uri, double executionTime)
        {
            if (Result.Completed.Count == 0)
            {
                Status = JobRunStatus.Failed;
            }
            else if (Result.Failed.Count > 0)
            {
                Status = JobRunStatus.CompleteWithError;
            }
            else
            {
                Status = JobRunStatus.Completed;
            }
            // Time is added here as well, so the total covers every pass over the run.
            ExecutionTimeSeconds += executionTime;
            DownloadLink = uri.ToString();
        }

        /// <summary>
        /// Sets InProgress whatever the current status is, so the same call serves both a first
        /// start and a resume.
        /// </summary>
        public void StartOrResume()
        {
            Status = JobRunStatus.InProgress;
        }
    }

    /// <summary>
    /// Per-node progress. Status tells which ReportRunResults list the node is in, and Message
    /// holds the failure reason.
    /// </summary>
    public class NodeReportStatus
    {
        public NodeReportStatus()
        {
        }

        public NodeReportStatus(NodeId id, JobRunNodeStatus status)
        {
            Id = id;
            Status = status;
        }

        public NodeId Id { get; set; }
        public string Message { get; set; }
        public JobRunNodeStatus Status { get; set; }
    }

    /// <summary>
    /// Each node is kept in the one list that matches its Status. The Move methods preserve this by
    /// removing the node from its old list before adding it to the new one.
    /// </summary>
    public class ReportRunResults
    {
        public List<NodeReportStatus> Pending { get; set; } = new List<NodeReportStatus>();
        public List<NodeReportStatus> Completed { get; set; } = new List<NodeReportStatus>();
        public List<NodeReportStatus> InProgress { get; set; } = new List<NodeReportStatus>();
        public List<NodeReportStatus> Failed { get; set; } = new List<NodeReportStatus>();
        
        public ReportRunResults()
        {
        }

        /// <summary>
        /// Every node starts as Pending, in the order given.
        /// </summary>
        public ReportRunResults(IEnumerable<NodeId> nodes)
        {
            foreach (var ns in nodes)
            {
                Pending.Add(new NodeReportStatus(ns, JobRunNodeStatus.Pending));
            }
        }

        /// <summary>
        /// List.Remove matches by reference here, so callers must pass the instances already held
        /// in these lists. An instance not found is still added to Failed.
        /// </summary>
        public void MoveToFailNodes(IEnumerable<NodeReportStatus> failedNodesNmis, string message)
        {
            foreach (var nodeStatus in failedNodesNmis)
            {
                switch (nodeStatus.Status)
                {
                    case JobRunNodeStatus.Pending:
                        Pending.Remove(nodeStatus);
                        break;
                    case JobRunNodeStatus.InProgress:
                        InProgress.Remove(nodeStatus);
                        break;
                    case JobRunNodeStatus.Failed:
                        // Throws partway through the loop, so nodes earlier in the sequence have
                        // already been moved.
                        throw new Exception("cannot fail a failed export run.");
                    case JobRunNodeStatus.Completed:
                        throw new Exception("cannot fail a completed export run.");
                }

                nodeStatus.Status = JobRunNodeStatus.Failed;
                nodeStatus.Message = message;
                Failed.Add(nodeStatus);
            }
        }

        /// <summary>
        /// A Failed node may go back to InProgress for a retry. Its failure message is cleared.
        /// </summary>
        public void MoveToProgressNodes(IEnumerable<NodeReportStatus> inProgressNodes)
        {
            foreach (var nodeStatus in inProgressNodes)
            {
                switch (nodeStatus.Status)
                {
                    case JobRunNodeStatus.Pending:
                        Pending.Remove(nodeStatus);
                        break;
                    case JobRunNodeStatus.InProgress:
                        throw new Exception("Cannot put an InProgress node to InProgress.");
                    case JobRunNodeStatus.Failed:
                        Failed.Remove(nodeStatus);
                        break;
                    case JobRunNodeStatus.Completed:
                        throw new Exception("Cannot put a Completed node to InProgress.");
                }

                nodeStatus.Status = JobRunNodeStatus.InProgress;
                nodeStatus.Message = string.Empty;
                InProgress.Add(nodeStatus);
            }
        }

        /// <summary>
        /// A Failed node cannot be completed directly. It must first go back through
        /// MoveToProgressNodes.
        /// </summary>
        public void MoveToCompletedNodes(IEnumerable<NodeReportStatus> completedNodes)
        {
            foreach (var nodeStatus in completedNodes)
            {
                switch (nodeStatus.Status)
                {
                    case JobRunNodeStatus.Pending:
                        Pending.Remove(nodeStatus);
                        break;
                    case JobRunNodeStatus.InProgress:
                        InProgress.Remove(nodeStatus);
                        break;
                    case JobRunNodeStatus.Failed:
                        throw new Exception("cannot put a Failed node to Completed.");
                    case JobRunNodeStatus.Completed:
                        throw new Exception("cannot put a Completed node to Completed.");
                }

                nodeStatus.Status = JobRunNodeStatus.Completed;
                nodeStatus.Message = string.Empty;
                Completed.Add(nodeStatus);
            }
        }

        /// <summary>
        /// Counts done as Completed plus Failed, using integer division that rounds down. For
        /// example, 1 completed, 1 failed and 1 pending gives (3 - 1) * 100 / 3 = 66.
        /// </summary>
        public int GetPercentageComplete0to100()
        {
            var remainingCount = Pending.Count + InProgress.Count;
            var totalCount = Pending.Count + InProgress.Count + Completed.Count + Failed.Count;

            // With no nodes at all, the run counts as fully done.
            if (totalCount == 0)
            {
                return 100;
            }

            var percentage = ((totalCount - remainingCount) * 100) / totalCount;

            // Keeps the result within 0 to 100.
            if (percentage > 100)
                percentage = 100;
            if (percentage < 0)
                percentage = 0;

            return percentage;
        }
    }
}
