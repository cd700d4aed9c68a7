/*
 * Adds a visibility toggle icon to a password field in the same way as DarkShowHidePassEffect, but
 * uses the ic_eye and ic_eye_off drawables and starts with ic_eye shown. The touch listener
 * consumes finger-up events that land on the right-hand icon and switches masking on or off.
 */
using Android.Text.Method;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;

namespace Quanotia.Mobile.Installer.App.Droid.Effects
{
    public class ShowHidePassEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            ConfigureControl();
        }

        protected override void OnDetached() { }

        void ConfigureControl()
        {
            var control = (Android.Widget.EditText)Control;

            control.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.ic_eye, 0);

            control.SetOnTouchListener(new OnDrawableTouchListener());
        }
    }

    public class OnDrawableTouchListener : Java.Lang.Object, IOnTouchListener
    {
        public bool OnTouch(Android.Views.View v, Android.Views.MotionEvent e)
        {
            if (v is Android.Widget.EditText && e.Action == Android.Views.MotionEventActions.Up)
            {
                var editTextView = ((Android.Widget.EditText)v);
                if (e.RawX >= (editTextView.Right - editTextView.GetCompoundDrawables()[2].Bounds.Width()))
                {
                    // A null TransformationMethod means the text is shown in plain form, so this
                    // branch masks it again. Plain text shows ic_eye_off and masked text shows
                    // ic_eye.
                    if (editTextView.TransformationMethod == null)
                    {
                        editTextView.TransformationMethod = Android.Text.Method.PasswordTransformationMethod.Instance;
                        editTextView.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.ic_eye, 0);
                    }
                    else
                    {
                        editTextView.TransformationMethod = null;
                        editTextView.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.ic_eye_off, 0);
                    }

                    return true;
                }
            }
            // All other touches return false, so the EditText still handles them in its usual way.
            return false;
        }
    }
}
