/*
 * Describes a request to run a meter test: an id plus two flags. Value equality means requests
 * with the same id and flags are equal and hash the same.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    using System;
    using System.Collections.Generic;

    public class MeterTestRequestDto : IEquatable<MeterTestRequestDto>
    {
        public string Id { get; set; }

        public bool Force { get; set; }

        public bool StartImmediately { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as MeterTestRequestDto);
        }

        public bool Equals(MeterTestRequestDto other)
        {
            return other != null &&
                   Id == other.Id &&
                   Force == other.Force &&
                   StartImmediately == other.StartImmediately;
        }

        /// <summary>
        /// Fields are mixed in the same order Equals compares them. A null Id is hashed through the
        /// default comparer instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1024669507;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
            hashCode = hashCode * -1521134295 + Force.GetHashCode();
            hashCode = hashCode * -1521134295 + StartImmediately.GetHashCode();
            return hashCode;
        }
    }
}
