// Stands in for Mono.Android's Android.Widget: text views and the edit texts, buttons and time
// pickers built on them. Compound drawables are kept by resource id; the stand-in draws nothing, so
// their bounds are empty.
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

        public ComplexUnitType TextSizeUnit { get; private set; }

        public float TextSize { get; private set; }

        public int CurrentTextColor { get; private set; }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSizeUnit = unit;
            TextSize = size;
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color.ToArgb();
        }

        /// <summary>
        /// Start and end are left and right, as in a left-to-right layout.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
        {
            compoundDrawables = new[] { start, top, end, bottom }
                .Select(x => x == 0 ? null : new Drawable { ResourceId = x })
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
        public Button(Context context)
            : base(context)
        {
        }
    }

    public class TimePicker : View
    {
        public TimePicker(Context context)
            : base(context)
        {
        }
    }
}
