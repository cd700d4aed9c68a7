/*
 * Paints the page's native view with a two-color diagonal gradient from the top-left to the
 * bottom-right corner. SetBackground runs after the base renderer handles element changes and
 * visibility changes. Each run builds a new drawable and replaces the current background.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Quanotia.Mobile.Installer.App.Droid.CustomRenderers
{
    public class GradientPageRenderer : PageRenderer
    {
        public GradientPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnVisibilityChanged(Android.Views.View changedView, ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            SetBackground();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Page> page)
        {
            base.OnElementChanged(page);
            SetBackground();
        }

        private void SetBackground()
        {

            var firstColor = Xamarin.Forms.Color.FromHex("#D71920").ToAndroid();

            var secondColor = Xamarin.Forms.Color.FromHex("#212C61").ToAndroid();

            // Order matters: the first color starts at the top-left corner and the second ends at
            // the bottom-right corner.
            var gradientColors = new int[] { firstColor, secondColor };

            // new GradientDrawable Object with color and Orientation
            Background = new GradientDrawable(GradientDrawable.Orientation.TlBr, gradientColors);
        }
    }
}
