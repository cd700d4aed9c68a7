/*
 * Paints the page's native view with a three-color diagonal gradient running from the top-left to
 * the bottom-right corner. The background is rebuilt and reassigned when a Forms page is attached
 * or replaced and when the view's visibility changes, so each time a fresh drawable replaces
 * whatever background was there.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Quanotia.Mobile.Installer.App.Droid.CustomRenderers
{
    public class BlueGreenGradientPageRenderer : PageRenderer
    {
        public BlueGreenGradientPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnVisibilityChanged(Android.Views.View changedView, ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            // Reapplying here covers the view becoming visible again after being hidden.
            SetBackground();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Page> page)
        {
            base.OnElementChanged(page);
            SetBackground();
        }

        private void SetBackground()
        {

            var firstColor = Xamarin.Forms.Color.FromHex("#05405c").ToAndroid();

            var secondColor = Xamarin.Forms.Color.FromHex("#4770b5").ToAndroid();

            var thirdColor = Xamarin.Forms.Color.FromHex("#388E3C").ToAndroid();

            // With three colors the gradient spaces them evenly, so the second one sits at the
            // middle of the diagonal.
            var gradientColors = new int[] { firstColor, secondColor, thirdColor };

            // new GradientDrawable Object with color and Orientation
            Background = new GradientDrawable(GradientDrawable.Orientation.TlBr, gradientColors);
        }
    }
}
