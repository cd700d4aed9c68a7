/*
 * Reply to a system check request, carrying the new check's Guid.
 */
using System;

namespace Quanotia.Contracts.Api.SystemCheck
{
    public class SystemCheckRequestResponseDto
    {
        public SystemCheckRequestResponseDto(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }
    }
}
