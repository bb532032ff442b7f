namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>
    /// SquareImageCell is zero, the default for an unset field.
    /// </summary>
    public enum PeldavikListViewTypeEnum
    {
        SquareImageCell,
        CircleImageViewCell,
        SwipeCircleImageCell
    }
}
