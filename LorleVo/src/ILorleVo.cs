namespace LorleVo
{
    /// <summary>
    /// The library's entry point as CrossLorleVo hands it out.
    /// </summary>
    public interface ILorleVo
    {
    }
}
