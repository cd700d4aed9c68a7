/*
 * Compact summary of one system check: its id, status, request time, optional last update, and
 * counts of total, active, passed and failed tests.
 */
using NodaTime;
using Quanotia.Contracts.Api.SystemCheck;
using System;

namespace Quanotia.Contracts.Api
{
    public class SystemCheckSummaryDto
    {
        /// <summary>
        /// All four counts are stored exactly as passed, and nothing here checks them against each
        /// other, for example that passed plus failed is no more than total.
        /// </summary>
        public SystemCheckSummaryDto(Guid id, SystemCheckStatusTransferEnum status, Instant requestedOnUtc, Instant? lastUpdate, int totalTests, int activeTest, int passedTests, int failedTests)
        {
            Id = id;
            Status = status;
            RequestedOnUtc = requestedOnUtc;
            LastUpdate = lastUpdate;
            TotalTests = totalTests;
            ActiveTest = activeTest;
            PassedTests = passedTests;
            FailedTests = failedTests;
        }

        public Guid Id { get; set; }

        public SystemCheckStatusTransferEnum Status { get; set; }

        public Instant RequestedOnUtc { get; set; }

        /// <summary>
        /// Null when no update has been recorded.
        /// </summary>
        public Instant? LastUpdate { get; set; }

        /// <summary>
        /// TotalTests, ActiveTest and PassedTests are get-only, while FailedTests, like the fields
        /// above, also has a setter.
        /// </summary>
        public int TotalTests { get; }

        public int ActiveTest { get; }

        public int PassedTests { get; }

        public int FailedTests { get; set; }
    }
}
