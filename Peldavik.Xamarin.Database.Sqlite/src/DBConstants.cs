/*
 * Holds the file names of the current encrypted database and of the older unencrypted one.
 */
namespace Peldavik.Xamarin.Database.Sqlite
{
    /// <summary>
    /// SQLite database config.
    /// </summary>
    public static class DBConstants
    {
            internal const string DatabaseName = "PeldavikSoftware.db3";
            internal const string OldDatabaseName = "PELDAVIKSoftware.db";
    }
}
