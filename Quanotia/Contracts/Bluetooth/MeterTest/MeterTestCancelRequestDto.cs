/*
 * Carries a request to cancel either one meter test, named by id, or all pending tests. Equality
 * covers both fields, so requests with the same flag and id compare equal and hash alike.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    using System;
    using System.Collections.Generic;

    public class MeterTestCancelRequestDto : IEquatable<MeterTestCancelRequestDto>
    {
        public bool CancelAllPendingTests { get; set; }

        public string MeterTestId { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as MeterTestCancelRequestDto);
        }

        /// <summary>
        /// A null argument gives false. Ids are compared by string value, so two null ids count as
        /// equal.
        /// </summary>
        public bool Equals(MeterTestCancelRequestDto dto)
        {
            return dto != null && CancelAllPendingTests == dto.CancelAllPendingTests && MeterTestId == dto.MeterTestId;
        }

        public override int GetHashCode()
        {
            var hashCode = -1092414659;
            hashCode = hashCode * -1521134295 + CancelAllPendingTests.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MeterTestId);
            return hashCode;
        }
    }
}
