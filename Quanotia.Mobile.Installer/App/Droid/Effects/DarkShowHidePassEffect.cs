/*
 * Adds a visibility toggle icon to the end of a password field. The effect places the eye_off
 * drawable on the text field and installs a touch listener that watches for taps on that icon.
 * Each tap on the icon switches the field between masked and plain text and swaps the icon to
 * match: eye_off while masked, eye while plain. The attached control must be an EditText, or the
 * cast throws.
 */
using System;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;

namespace Quanotia.Mobile.Installer.App.Droid.Effects
{
    public class DarkShowHidePassEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            ConfigureControl();
        }

        protected override void OnDetached() { }

        void ConfigureControl()
        {
            var control = (Android.Widget.EditText)Control;

            control.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.eye_off, 0);

            control.SetOnTouchListener(new OnDrawableTouchListenerDark());
        }
    }

    public class OnDrawableTouchListenerDark : Java.Lang.Object, IOnTouchListener
    {
        public bool OnTouch(Android.Views.View v, Android.Views.MotionEvent e)
        {
            if (v is Android.Widget.EditText && e.Action == Android.Views.MotionEventActions.Up)
            {
                var editTextView = ((Android.Widget.EditText)v);
                // Index 2 is the right-hand drawable. A touch counts as being on the icon when
                // RawX is within that icon's width of the view's Right edge.
                if (e.RawX >= (editTextView.Right - editTextView.GetCompoundDrawables()[2].Bounds.Width()))
                {
                    if (editTextView.TransformationMethod == null)
                    {
                        editTextView.TransformationMethod = Android.Text.Method.PasswordTransformationMethod.Instance;
                        editTextView.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.eye_off, 0);
                    }
                    else
                    {
                        editTextView.TransformationMethod = null;
                        editTextView.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.eye, 0);
                    }

                    return true;
                }
            }
            return false;
        }
    }
}
