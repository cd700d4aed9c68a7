/*
 * Generic contract for objects exposing an Id of reference type.
 */
namespace Quanotia.Public.Api
{
    public interface IWithId<TId> where TId:class
    {
        TId Id { get; }
    }
}
