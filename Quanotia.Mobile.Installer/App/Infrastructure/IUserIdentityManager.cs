using System.Threading.Tasks;
using Quanotia.Mobile.Installer.Contracts;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    /// <summary>
    /// Provides an abstraction over the concept of persisting a User's identity information
    /// It returns events to observers
    /// </summary>
    public interface IUserIdentityManager
    {
        /// <summary>
        /// Denotes a new session
        /// </summary>
        /// <param name="userIdentityDto"></param>
        /// <returns></returns>
        Task SetCurrentUser(UserIdentityDto userIdentityDto);
        
        /// <summary>
        /// Denotes the end of the session, this includes any OS level stuff such as security tokens
        /// </summary>
        /// <returns></returns>
        Task EndUserSession();
    }
}
