// Stands in for Android's Context, Resources and framework resource ids, as one plain phone (xhdpi, density 2).
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public abstract Resources Resources { get; }

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);
    }
}

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        readonly Resources resources = new Resources(new DisplayMetrics { Density = 2f });

        /// <summary>The application context the phone hands to every renderer.</summary>
        public static Android.Content.Context Context { get; } = new Application();

        public override Resources Resources => resources;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        static readonly Dictionary<int, int> Integers = new Dictionary<int, int>
        {
            { Android.Resource.Integer.ConfigMediumAnimTime, 400 }
        };

        public Resources(DisplayMetrics metrics) => DisplayMetrics = metrics;

        public DisplayMetrics DisplayMetrics { get; }

        /// <summary>
        /// Only the medium animation time is known here, at 400 ms; any other id throws
        /// ArgumentException, where Android throws Resources.NotFoundException.
        /// </summary>
        public int GetInteger(int id) =>
            Integers.TryGetValue(id, out var value) ? value : throw new ArgumentException("Resource not found: " + id);

        /// <summary>The drawables here are the 24 dp password icons of Xamarin.Forms.</summary>
        public Drawable GetDrawable(int id)
        {
            // Any other drawable id throws ArgumentException here, where Android throws
            // Resources.NotFoundException.
            if (id != Xamarin.Forms.Platform.Android.Resource.Drawable.avd_hide_password
                && id != Xamarin.Forms.Platform.Android.Resource.Drawable.avd_show_password)
                throw new ArgumentException("Resource not found: " + id);
            int size = (int)(24 * DisplayMetrics.Density);
            return new ResourceDrawable(id, size);
        }
    }

    /// <summary>Styled attributes; the stand-in theme sets none, so each read gives its default.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly int[] attrs;

        internal TypedArray(int[] attrs) => this.attrs = attrs;

        public bool GetBoolean(int index, bool defValue) =>
            index < attrs.Length ? defValue : throw new IndexOutOfRangeException();

        public void Recycle()
        {
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        ColorStateList(int color) => DefaultColor = color;

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(color.ToArgb());
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int Enabled = 16842766;
        }

        public static class Integer
        {
            public const int ConfigMediumAnimTime = 17694721;
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }
}
