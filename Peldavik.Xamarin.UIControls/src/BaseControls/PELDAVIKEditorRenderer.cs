/*
 * Android editor renderer that only passes its context to EditorRenderer; Initialize does nothing.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    public class PELDAVIKEditorRenderer : EditorRenderer
    {
        public static void Initialize() { }
        public PELDAVIKEditorRenderer(Context context) : base(context)
        {

        }
    }
}
