/*
 * The assembly ExportRenderer attribute registers PELDAVIKBoxViewRenderer as the Android renderer
 * for PELDAVIKBoxView. It adds nothing to BoxRenderer beyond passing its context, and Initialize
 * is empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Peldavik.Xamarin.UIControls.BaseControls;

[assembly: ExportRenderer(typeof(PELDAVIKBoxView), typeof(PELDAVIKBoxViewRenderer))]

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    public class PELDAVIKBoxViewRenderer : BoxRenderer
    {
        public static void Initialize() {}
        public PELDAVIKBoxViewRenderer(Context context) : base(context)
        {

        }

    }
}
