/*
 * Immutable holder for a single user identifier, set once through the constructor.
 */
namespace Cloud.Repository.Repository.DTOs
{
    public class LoggedInUserIdentityDto
    {
        public LoggedInUserIdentityDto(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
