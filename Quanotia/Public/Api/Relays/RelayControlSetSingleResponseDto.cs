/*
 * Per-relay result of a set request, carrying only the RelayControlId so ResultMultiple2 can key
 * it.
 */
namespace Quanotia.Public.Api.Relays
{
    public class RelayControlSetSingleResponseDto : IWithId<RelayControlId>
    {
        public RelayControlSetSingleResponseDto(RelayControlId id)
        {
            Id = id;
        }

        public RelayControlId Id { get; }
    }
}
