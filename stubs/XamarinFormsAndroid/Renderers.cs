// Stands in for the renderers of Xamarin.Forms.Platform.Android that the installer app derives
// from: each is an Android view group for a Xamarin.Forms element; the view renderers host a native
// control. Nothing registers the installer app's renderers, so none is joined to an element.
using System;
using global::Android.Content;
using global::Android.Views;
using global::Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs
        where TElement : Element
    {
    }

    public class VisualElementRenderer<TElement> : ViewGroup
        where TElement : VisualElement
    {
        public VisualElementRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Element has no setter here and stays null, unlike Xamarin.Forms, where SetElement
        /// assigns it and calls OnElementChanged; nothing here calls OnElementChanged.
        /// </summary>
        public TElement Element { get; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context)
            : base(context)
        {
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : Xamarin.Forms.View
        where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(Context context)
            : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context)
            : base(context)
        {
        }
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, global::Android.Views.View>
    {
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G),
                (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context)
            : base(context)
        {
        }
    }
}
