// Stand-in for SignaturePad.Forms.SignaturePadView: keeps the strokes a finger draws and renders them to an image with SkiaSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// Only Png is offered, so every image is PNG; SignaturePad.Forms also offers Jpeg.
    /// </summary>
    public enum SignatureImageFormat
    {
        Png
    }

    /// <summary>
    /// No touch input is handled and nothing is drawn on screen; strokes arrive only through
    /// AddStroke, whereas the real pad records them from the finger.
    /// </summary>
    public class SignaturePadView : ContentView
    {
        readonly List<Point[]> strokes = new List<Point[]>();

        public static readonly BindableProperty CaptionTextProperty = BindableProperty.Create(nameof(CaptionText), typeof(string), typeof(SignaturePadView), string.Empty);
        public static readonly BindableProperty PromptTextProperty = BindableProperty.Create(nameof(PromptText), typeof(string), typeof(SignaturePadView), string.Empty);
        public static readonly BindableProperty ClearTextProperty = BindableProperty.Create(nameof(ClearText), typeof(string), typeof(SignaturePadView), string.Empty);
        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Black);
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(SignaturePadView), 2f);

        public string CaptionText { get => (string)GetValue(CaptionTextProperty); set => SetValue(CaptionTextProperty, value); }
        public string PromptText { get => (string)GetValue(PromptTextProperty); set => SetValue(PromptTextProperty, value); }
        public string ClearText { get => (string)GetValue(ClearTextProperty); set => SetValue(ClearTextProperty, value); }
        public Color StrokeColor { get => (Color)GetValue(StrokeColorProperty); set => SetValue(StrokeColorProperty, value); }
        public float StrokeWidth { get => (float)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }

        public event EventHandler StrokeCompleted;

        public bool IsBlank => strokes.Count == 0;

        /// <summary>What the touch screen does when a finger lifts: the stroke is kept and StrokeCompleted is raised.</summary>
        public void AddStroke(IEnumerable<Point> points)
        {
            strokes.Add(points.ToArray());
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            strokes.Clear();
        }

        /// <summary>The strokes drawn on a transparent image; null when nothing is drawn.</summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            if (IsBlank)
                return Task.FromResult<Stream>(null);
            var points = strokes.SelectMany(s => s).ToList();
            var pad = Math.Max(1, StrokeWidth);
            var left = shouldCrop ? points.Min(p => p.X) - pad : 0;
            var top = shouldCrop ? points.Min(p => p.Y) - pad : 0;
            var width = (int)Math.Ceiling(Math.Max(1, (shouldCrop ? points.Max(p => p.X) + pad : Math.Max(Width, points.Max(p => p.X) + pad)) - left));
            var height = (int)Math.Ceiling(Math.Max(1, (shouldCrop ? points.Max(p => p.Y) + pad : Math.Max(Height, points.Max(p => p.Y) + pad)) - top));
            using (var surface = SKSurface.Create(new SKImageInfo(width, height)))
            using (var paint = new SKPaint { Color = ToSk(StrokeColor), StrokeWidth = StrokeWidth, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round })
            {
                surface.Canvas.Clear(SKColors.Transparent);
                foreach (var stroke in strokes)
                {
                    using (var path = new SKPath())
                    {
                        path.MoveTo((float)(stroke[0].X - left), (float)(stroke[0].Y - top));
                        foreach (var p in stroke.Skip(1))
                            path.LineTo((float)(p.X - left), (float)(p.Y - top));
                        if (stroke.Length == 1)
                            path.LineTo((float)(stroke[0].X - left) + 0.1f, (float)(stroke[0].Y - top));
                        surface.Canvas.DrawPath(path, paint);
                    }
                }
                using (var image = surface.Snapshot())
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                    return Task.FromResult<Stream>(new MemoryStream(data.ToArray()));
            }
        }

        static SKColor ToSk(Color c) =>
            c == Color.Default ? SKColors.Black : new SKColor((byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255), (byte)(c.A * 255));
    }
}
