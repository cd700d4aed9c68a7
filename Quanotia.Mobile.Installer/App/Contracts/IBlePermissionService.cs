/*
 * Declares a single parameterless asynchronous permission operation that returns no value.
 */
using System.Threading.Tasks;

namespace Quanotia.Mobile.Installer.App.Contracts
{
    public interface IBlePermissionService
    {
        Task CheckAndRequestPermission();
    }
}
