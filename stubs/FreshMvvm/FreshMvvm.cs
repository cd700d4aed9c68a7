// Stands in for FreshMvvm: page models, the navigation container and the lookup of a page's model
// (a page's model is its binding context).
using Xamarin.Forms;

namespace FreshMvvm
{
    public abstract class FreshBasePageModel
    {
    }

    public class FreshNavigationContainer : NavigationPage
    {
        public FreshNavigationContainer(Page page)
            : base(page)
        {
        }
    }

    public static class PageModelExtensions
    {
        public static FreshBasePageModel GetModel(this Page page) => page.BindingContext as FreshBasePageModel;
    }
}
