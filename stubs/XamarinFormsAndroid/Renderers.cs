// Stands in for the renderers of Xamarin.Forms.Platform.Android that the installer app derives
// from: each is an Android view group that SetElement joins to its Xamarin.Forms element, raising
// OnElementChanged; the view renderers host a native control, the entry renderer an EditText.
using System;
using global::Android.Content;
using global::Android.Views;
using global::Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs
        where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class VisualElementRenderer<TElement> : ViewGroup
        where TElement : VisualElement
    {
        public VisualElementRenderer(Context context)
            : base(context)
        {
        }

        public TElement Element { get; private set; }

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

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

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(new EditText(Context));
            }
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
