/*
 * Removes the native text field's default Android background, which draws the underline, by
 * assigning a drawable filled with transparent color, so the entry shows no border.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using R = Android.Resource;

namespace Quanotia.Mobile.Installer.App.Droid.CustomRenderers
{
    public class BorderlessEntryRenderer : EntryRenderer
    {
        public BorderlessEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Control is set only after the base renderer has created the native EditText, so this
            // check skips calls that have no native view.
            if (Control != null)
            {
                GradientDrawable gd = new GradientDrawable();
                gd.SetColor(Android.Graphics.Color.Transparent.ToArgb());
                Control.Background = gd;


            }
        }
    }
}
