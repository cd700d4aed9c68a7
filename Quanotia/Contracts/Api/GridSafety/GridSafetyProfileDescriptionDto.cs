/*
 * Summarises one grid safety profile for listing: id, name, status, whether it is selected, its
 * AS4777ProfileStandardBitFieldEnum value and an effective date range. Every value is copied as
 * given and exposed read-only, so the order of the two dates is whatever the caller supplied.
 */
using System;
using NodaTime;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyProfileDescriptionDto
    {
        public GridSafetyProfileDescriptionDto(Guid id, string name, GridSafetyProfileStatusEnum status, bool isSelected, 
            AS4777ProfileStandardBitFieldEnum profileStandard, LocalDate effectiveStartDate, LocalDate effectiveEndDate)
        {
            Id = id;
            Name = name;
            Status = status;
            IsSelected = isSelected;
            ProfileStandard = profileStandard;
            EffectiveStartDate = effectiveStartDate;
            EffectiveEndDate = effectiveEndDate;
        }
        public Guid Id { get; }
        public string Name { get; }
        public GridSafetyProfileStatusEnum Status { get; }
        public bool IsSelected { get; }
        public AS4777ProfileStandardBitFieldEnum ProfileStandard { get; }
        public LocalDate EffectiveStartDate { get; }
        public LocalDate EffectiveEndDate { get; }
    }
}
