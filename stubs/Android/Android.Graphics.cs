// Stands in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: colours, rectangles
// and the plain and gradient drawables the renderers set as backgrounds. The stand-in draws nothing.
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        internal Color(byte r, byte g, byte b, byte a)
        {
            argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public int ToArgb() => argb;

        public static implicit operator int(Color color) => color.ToArgb();
    }

    /// <summary>
    /// Nothing is laid out, so every rectangle is empty.
    /// </summary>
    public class Rect
    {
        public int Width() => 0;
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
        }

        public void SetColor(int argb)
        {
        }

        public enum Orientation
        {
            TlBr = 7
        }
    }
}
