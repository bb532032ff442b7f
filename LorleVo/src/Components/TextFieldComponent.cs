namespace LorleVo.Components
{
    /// <summary>
    /// The library's text field; the other controls name it to find this assembly's images.
    /// </summary>
    public class TextFieldComponent : BaseView
    {
    }
}
