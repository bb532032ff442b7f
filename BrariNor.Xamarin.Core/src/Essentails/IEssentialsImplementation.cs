namespace BrariNor.Xamarin.Core.Essentails
{
    /// <summary>
    /// Marks the classes that pass a device feature through to Xamarin.Essentials.
    /// </summary>
    public interface IEssentialsImplementation
    {
    }
}
