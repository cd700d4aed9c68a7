// Stands in for Mono.Android's Android.Widget: text views and the edit texts, buttons and time
// pickers built on them. The stand-in draws nothing: text size and colour change nothing, and a
// compound drawable is kept in its slot with empty bounds.
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context)
            : base(context)
        {
        }

        public string Text { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
        }

        public void SetTextColor(Color color)
        {
        }

        /// <summary>
        /// Start and end are left and right, as in a left-to-right layout.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
        {
            compoundDrawables = new[] { start, top, end, bottom }
                .Select(x => x == 0 ? null : new Drawable())
                .ToArray();
        }

        public Drawable[] GetCompoundDrawables() => compoundDrawables;
    }

    public class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
        }
    }

    public class Button : TextView
    {
        internal Button(Context context)
            : base(context)
        {
        }
    }

    public class TimePicker : View
    {
        internal TimePicker(Context context)
            : base(context)
        {
        }
    }
}
