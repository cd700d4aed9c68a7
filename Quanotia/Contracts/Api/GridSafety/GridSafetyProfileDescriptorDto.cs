/*
 * Carries a grid safety profile's name, id, status and its settings. ProfileId is what both
 * constants helpers compare with their fixed Guids, and Settings keeps the enumerable that was
 * passed in.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyProfileDescriptorDto
    {
        public GridSafetyProfileDescriptorDto(string name, Guid profileId, GridSafetyProfileStatusEnum status,
        IEnumerable<GridSafetyProfileSettingDescriptorDto> settings)
        {
            Name = name;
            ProfileId = profileId;
            Status = status;
            Settings = settings;
        }
        public string Name { get; }
        public Guid ProfileId { get; }
        public GridSafetyProfileStatusEnum Status { get; }
        public IEnumerable<GridSafetyProfileSettingDescriptorDto> Settings { get; }
    }
}
