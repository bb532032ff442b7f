namespace LorleVo.Models
{
    /// <summary>
    /// A photo as the app's IImageCapture returns it: the path of the saved file.
    /// </summary>
    public class ImageData
    {
        public string FilePath { get; set; }
    }
}
