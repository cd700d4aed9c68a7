/*
 * Replaces the Forms time picker's native view with a plain text field that shows the bound time
 * as two-digit 24-hour text. A tap or a focus gain opens a 24-hour TimePickerDialog. The dialog
 * reports back through OnTimeSet, which writes the chosen time into the element's Time property
 * and the field text and then clears focus. Focus changes are copied into the element's IsFocused
 * state.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.App.TimePickerDialog;

namespace Quanotia.Mobile.Installer.App.Droid.CustomRenderers
{
    public class CustomTimePicker24HRenderer : ViewRenderer<Xamarin.Forms.TimePicker, EditText>, IOnTimeSetListener
    {
        TimePickerDialog _dialog;

        public CustomTimePicker24HRenderer(Context context) : base(context)
        {

        }

        /// <summary>
        /// Exposes SetValueFromRenderer, which is needed to set the read-only IsFocused property
        /// key.
        /// </summary>
        IElementController ElementController => Element;

        public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            var newTimeSpan = new TimeSpan(hourOfDay, minute, 0);

            Element.SetValue(Xamarin.Forms.TimePicker.TimeProperty, newTimeSpan);

            // For example, hour 9 and minute 5 become "09:05".
            Control.Text = newTimeSpan.ToString(@"hh\:mm");

            // Dropping focus reports IsFocused as false and lets the next focus gain open the
            // dialog again.
            ClearFocus();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.TimePicker> e)
        {
            base.OnElementChanged(e);

            SetNativeControl(new EditText(Context));

            if (Control != null)
            {
                Control.Click += HandleClick;
                Control.FocusChange += HandleFocusChange;

                // A zero time and a missing element both show "00:00".
                if (Element != null && Element.Time != new TimeSpan())
                {
                    Control.Text = Element.Time.ToString(@"hh\:mm");
                }
                else
                {
                    Control.Text = TimeSpan.Zero.ToString(@"hh\:mm");
                }
                SetStyle();
            }
        }

        private void HandleFocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                ShowTimePicker();
                ElementController.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            }
            else
            {
                ElementController.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }
        }

        private void HandleClick(object sender, EventArgs e)
        {
            ShowTimePicker();
        }

        private void ShowTimePicker()
        {
            if (_dialog == null)
            {
                // Created once and then reused; the final true selects the 24-hour view.
                _dialog = new TimePickerDialog(Context, this, Element.Time.Hours, Element.Time.Minutes, true);
            }

            // Resets the reused dialog to the element's current time before each showing.
            _dialog.UpdateTime(Element.Time.Hours, Element.Time.Minutes);

            _dialog.Show();
        }

        private void SetStyle()
        {
            Android.Graphics.Color textColor = Xamarin.Forms.Color.FromHex("#607D8B").ToAndroid();
            Control.SetTextSize(ComplexUnitType.Sp, 35);
            Control.SetTextColor(textColor);
        }
    }
}
