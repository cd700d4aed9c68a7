// Stands in for Refractored.XamForms.PullToRefresh's Android renderer. Its Init only makes sure the
// renderer is linked into the app, which the stand-in has no need of.
namespace Refractored.XamForms.PullToRefresh.Droid
{
    public static class PullToRefreshLayoutRenderer
    {
        public static void Init()
        {
        }
    }
}
