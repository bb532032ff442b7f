// Stands in for Android's graphics: colours, paint, paths and the drawables the renderers build (kept, not drawn).
using System;
using System.Collections.Generic;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) => this.argb = argb;

        public Color(byte r, byte g, byte b, byte a) => argb = (a << 24) | (r << 16) | (g << 8) | b;

        public int ToArgb() => argb;

        public static implicit operator int(Color color) => color.argb;
    }

    public class Canvas : Java.Lang.Object
    {
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }

        public float StrokeWidth { get; set; }

        /// <summary>The stand-in draws nothing, so the style is not kept.</summary>
        public void SetStyle(Style style)
        {
        }

        public sealed class Style
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
        }
    }

    /// <summary>A path of straight segments; a circle is kept as a 36-sided polygon.</summary>
    public class Path : Java.Lang.Object
    {
        readonly List<(float X, float Y)> points = new List<(float X, float Y)>();
        int contourStart;

        public void Reset() => points.Clear();

        public void MoveTo(float x, float y)
        {
            contourStart = points.Count;
            points.Add((x, y));
        }

        public void LineTo(float x, float y)
        {
            if (points.Count == 0)
                MoveTo(0, 0);
            points.Add((x, y));
        }

        public void Close()
        {
            if (points.Count > contourStart)
                points.Add(points[contourStart]);
        }

        public void AddCircle(float x, float y, float radius, Direction dir)
        {
            MoveTo(x + radius, y);
            for (int i = 1; i <= 36; i++)
            {
                double angle = i * Math.PI / 18 * (dir == Direction.Cw ? 1 : -1);
                LineTo(x + radius * (float)Math.Cos(angle), y + radius * (float)Math.Sin(angle));
            }
            Close();
        }

        /// <summary>The points along the path as (fraction of length, x, y) triples.</summary>
        public float[] Approximate(float acceptableError)
        {
            var length = new float[points.Count];
            for (int i = 1; i < points.Count; i++)
                length[i] = length[i - 1] + (float)Math.Sqrt(Math.Pow(points[i].X - points[i - 1].X, 2) + Math.Pow(points[i].Y - points[i - 1].Y, 2));
            var result = new float[points.Count * 3];
            for (int i = 0; i < points.Count; i++)
            {
                result[i * 3] = length[points.Count - 1] > 0 ? length[i] / length[points.Count - 1] : 0;
                result[i * 3 + 1] = points[i].X;
                result[i * 3 + 2] = points[i].Y;
            }
            return result;
        }

        public sealed class Direction
        {
            public static readonly Direction Cw = new Direction();
            public static readonly Direction Ccw = new Direction();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public virtual int Alpha { get; set; } = 255;

        public void SetAlpha(int alpha) => Alpha = alpha;

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds.Left = left;
            Bounds.Top = top;
            Bounds.Right = right;
            Bounds.Bottom = bottom;
        }
    }

    /// <summary>A drawable loaded from a resource id (the stand-in keeps the id and its size).</summary>
    internal sealed class ResourceDrawable : Drawable
    {
        readonly int size;

        internal ResourceDrawable(int id, int size)
        {
            Id = id;
            this.size = size;
        }

        internal int Id { get; }

        public override int IntrinsicWidth => size;

        public override int IntrinsicHeight => size;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) => Color = color;

        public Android.Graphics.Color Color { get; }
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;
        readonly int[,] insets;

        public LayerDrawable(Drawable[] layers)
        {
            this.layers = layers;
            insets = new int[layers.Length, 4];
        }

        public Drawable GetDrawable(int index) => layers[index];

        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
            insets[index, 0] = l;
            insets[index, 1] = t;
            insets[index, 2] = r;
            insets[index, 3] = b;
        }

        public int GetLayerInsetLeft(int index) => insets[index, 0];
        public int GetLayerInsetTop(int index) => insets[index, 1];
        public int GetLayerInsetRight(int index) => insets[index, 2];
        public int GetLayerInsetBottom(int index) => insets[index, 3];
    }

    public class InsetDrawable : Drawable
    {
        /// <summary>
        /// The four insets are dropped here, so Bounds and the wrapped drawable are not offset,
        /// unlike Android, which insets the wrapped drawable's bounds by them.
        /// </summary>
        public InsetDrawable(Drawable drawable, int insetLeft, int insetTop, int insetRight, int insetBottom)
        {
            Drawable = drawable;
        }

        public Drawable Drawable { get; }
    }

    public class GradientDrawable : Drawable
    {
        int width = -1, height = -1;

        public ColorStateList Color { get; private set; }

        public float CornerRadius { get; private set; }

        public override int IntrinsicWidth => width;

        public override int IntrinsicHeight => height;

        public void SetColor(int argb) => Color = ColorStateList.ValueOf(new Android.Graphics.Color(argb));

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        /// <summary>The stand-in draws nothing, so the stroke is not kept.</summary>
        public void SetStroke(int width, Android.Graphics.Color color)
        {
        }

        public void SetSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class StateListDrawable : Drawable
    {
        readonly List<(int[] States, Drawable Drawable)> states = new List<(int[] States, Drawable Drawable)>();

        public void AddState(int[] stateSet, Drawable drawable) => states.Add((stateSet, drawable));

        public Drawable GetStateDrawable(int index) => states[index].Drawable;
    }
}

namespace Android.Animation
{
    public class StateListAnimator : Java.Lang.Object
    {
    }
}
