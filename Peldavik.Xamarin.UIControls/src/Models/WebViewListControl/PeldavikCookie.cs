/*
 * Carries one cookie's name, value, path and domain as read-only properties, set once by the
 * constructor.
 */
namespace Peldavik.Xamarin.UIControls.Models.WebViewListControl
{
    public class PeldavikCookie
    {
        public string Name { get; }
        public string Value { get; }
        public string Path { get; }
        public string Domain { get; }

        /// <summary>
        /// No argument is checked, so nulls are stored as given.
        /// </summary>
        public PeldavikCookie(string name, string value, string path, string domain)
        {
            Name = name;
            Value = value;
            Path = path;
            Domain = domain;
        }
    }
}
