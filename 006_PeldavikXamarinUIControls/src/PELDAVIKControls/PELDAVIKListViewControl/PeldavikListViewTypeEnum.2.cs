namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>
    /// SquareImageViewCell is zero, the default for an unset field.
    /// </summary>
    public enum PeldavikListViewTypeEnum
    {
        SquareImageViewCell,
        CircleImageViewCell,
        SwipeCircleImageCell
    }
}
