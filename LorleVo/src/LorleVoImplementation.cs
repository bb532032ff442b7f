namespace LorleVo
{
    /// <summary>
    /// Implementation for Feature
    /// </summary>
    public class LorleVoImplementation : ILorleVo
    {
        /// <summary>
        /// Created by CrossLorleVo through its lazy factory.
        /// </summary>
        public LorleVoImplementation()
        {
        }
    }
}
