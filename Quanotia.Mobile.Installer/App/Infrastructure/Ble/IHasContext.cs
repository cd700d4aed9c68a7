/*
 * Exposes a Polly execution Context carried by implementing objects.
 */
using Polly;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    public interface IHasContext
    {
        Context Context { get; }
    }
}
