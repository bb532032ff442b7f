/*
 * Holds one Android Paint and one Path so a caller can draw a circle or a bevelled eight-sided
 * outline with a chosen fill style, colour and stroke width. Each set method resets the shared
 * Path first, so only the last shape built remains. getPath and getPaint return those same
 * instances, so a later set call also alters a path already handed out.
 */
using Android.Graphics;

namespace Peldavik.Xamarin.UIControls.Helpers
{
    public class ShapeHelperForAndroid
    {
        private Paint paint;
        private Path path;

        public ShapeHelperForAndroid(Paint.Style FillType, Color color, float borderWidth = 0)
        {
            paint = new Paint();
            paint.Color = color;
            // Stroke width defaults to 0, which Android draws as a one-pixel hairline for stroking
            // styles.
            paint.StrokeWidth = borderWidth;
            paint.SetStyle(FillType);
            path = new Path();
        }

        public void setCircle(float x, float y, float radius, Android.Graphics.Path.Direction dir)
        {
            path.Reset();
            path.AddCircle(x, y, radius, dir);
        }

        /// <summary>
        /// Traces from (x,y): right by w, bevel up by h/4, up by h/2, bevel, left by w, bevel, down
        /// by h/2, and Close draws the last bevel, so the shape rises h above y. With x=0, y=100,
        /// h=8, w=20 it visits (20,100), (22,98), (22,94), (20,92), (0,92), (-2,94) and (-2,98).
        /// </summary>
        public void setPolygon(float x, float y, int h, int w)
        {
            int height = h;
            int width = w;
            path.Reset();
            path.MoveTo(x, y);//Apex start
            path.LineTo(x + width, y);
            x = x + width;
            // Remembers the right end of the bottom edge so the top edge can be drawn back to the
            // same x.
            var xValue = x;
            path.LineTo((x + (height / 4)), (y - (height / 4)));
            x = x + (height / 4f);
            y = y - (height / 4f);
            path.LineTo(x, y - (height / 2));
            y = y - (height / 2f);
            path.LineTo(xValue, y - (height / 4));
            y = y - (height / 4f);
            x = xValue;
            path.LineTo(x - width, y);
            x = x - width;
            path.LineTo(x - (height / 4), (y + (height / 4)));
            x = x - (height / 4f);
            y = y + (height / 4f);
            path.LineTo(x, y + (height / 2));
            y = y + (height / 2f);
            path.Close();
        }

        public Path getPath()
        {
            return path;
        }
        public Paint getPaint()
        {
            return paint;
        }
    }
}
