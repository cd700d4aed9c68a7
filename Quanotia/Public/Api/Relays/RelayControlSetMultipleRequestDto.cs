/*
 * Request body that carries a list of relay set requests sent together.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.Relays
{
    public record RelayControlSetMultipleRequestDto
    {
        public List<RelayControlSetRequestDto> Relays { get; set; }
    }
}
