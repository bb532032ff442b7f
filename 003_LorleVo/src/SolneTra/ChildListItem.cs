namespace LorleVo.SolneTra
{
    /// <summary>
    /// A row of ChildGridLineListComponent.
    /// </summary>
    public class ChildListItem : ListItem
    {
    }
}
