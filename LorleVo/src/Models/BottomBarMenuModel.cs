namespace LorleVo.Models
{
    /// <summary>
    /// One entry of the bottom navigation bar; Icon is an image source, Badge the text of its badge.
    /// </summary>
    public class BottomBarMenuModel
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public string Badge { get; set; }
    }
}
