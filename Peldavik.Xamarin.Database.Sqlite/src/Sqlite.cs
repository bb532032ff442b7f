/*
 * Initialize registers DatabaseService with IocHelper as a singleton for IDatabaseService, so it
 * should be called before that service is resolved.
 */
using BrariNor.Xamarin.Core.DatabaseServices;
using BrariNor.Xamarin.Core.DependencyInjection;

namespace Peldavik.Xamarin.Database.Sqlite
{
    /// <summary>
    /// SQLite helper.
    /// </summary>
    public static class SQLite
{       
    public static void Initialize()
    {
        IocHelper.RegisterSingleton<IDatabaseService, DatabaseService>();
    }

}
}
