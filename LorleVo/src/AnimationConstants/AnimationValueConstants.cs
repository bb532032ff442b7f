namespace LorleVo.AnimationConstants
{
    public class AnimationValueConstants
    {
        public const string FallbackAnimation = "success-confirm";
        /// <summary>
        /// The fallback name "success-confirm" becomes "LorleVo.LottieFiles.success-confirm.json".
        /// </summary>
        public const string BaseFileNameFormat = "LorleVo.LottieFiles.{0}.json";
    }
}
