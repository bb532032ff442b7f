namespace LorleVo.Components
{
    /// <summary>
    /// A row of ChildGridLineListComponent.
    /// </summary>
    public class ChildListItem : ListItem
    {
    }
}
