// Stands in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: colours, rectangles
// and the plain and gradient drawables the renderers set as backgrounds.
namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static implicit operator int(Color color) => color.ToArgb();
    }

    public class Rect
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width() => Right - Left;
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect();

        /// <summary>
        /// The drawable resource it was loaded from, or 0.
        /// </summary>
        public int ResourceId { get; set; }
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
            GradientOrientation = orientation;
            Colors = colors;
        }

        public Orientation GradientOrientation { get; }

        public int[] Colors { get; private set; }

        /// <summary>
        /// Fills with one colour instead of a gradient.
        /// </summary>
        public void SetColor(int argb)
        {
            Colors = new[] { argb };
        }

        public enum Orientation
        {
            TlBr = 7
        }
    }
}
