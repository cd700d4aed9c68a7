/*
 * Declares one asynchronous lookup yielding a UserIdentityDto or, by its name, null.
 */
using System.Threading.Tasks;
using Quanotia.Mobile.Installer.Contracts;

namespace Quanotia.Mobile.Installer.App
{
    public interface IUserIdentityProvider
    {
        Task<UserIdentityDto> GetCurrentUserOrNull();
    }
}
