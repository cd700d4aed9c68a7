// Stands in for Mono.Android's Java.Lang.Object, the base of every Android object the installer app
// touches. There is no Java peer behind it, so Dispose has nothing to release.
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}
