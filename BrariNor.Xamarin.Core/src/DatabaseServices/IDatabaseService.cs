/*
 * Declares async generic table operations over a sqlite-net SQLiteAsyncConnection, with a new()
 * constraint on every type argument, plus internal constants for the database file names.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SQLite;

namespace BrariNor.Xamarin.Core.DatabaseServices
{
    /// <summary>
    /// Holds the current and the old database file names; being internal, they are visible only
    /// inside this assembly.
    /// </summary>
    internal static class DBConstants
    {
        internal const string DatabaseName = "JazFramework.db3";
        internal const string OldDatabaseName = "JAZFramework.db";
    }
    public interface IDatabaseService
    {
        Task<SQLiteAsyncConnection> GetDatabaseConnection();
        Task<bool> CreateTableAsync<TTable>() where TTable : new();
        Task<int> InsertAsync<TRow>(TRow row) where TRow : new();
        Task<int> InsertBulkAsync<TRow>(IList<TRow> rows) where TRow : new();
        Task<int> UpdateAsync<TRow>(TRow row) where TRow : new();
        Task<int> DeleteAsync<TRow>(TRow row) where TRow : new();
        Task<int> DeleteAllAsync<TRow>() where TRow : new();
        Task<IList<TRow>> GetAllAsync<TRow>() where TRow : new();
        Task<TRow> GetAsync<TRow>(int id) where TRow : new();
        /// <summary>
        /// Takes the table by name as a string, unlike the generic members, which take the table
        /// from the type argument.
        /// </summary>
        Task<bool> IsTableExists(string TableName);
        /// <summary>
        /// One time cleanup for unencrypted database. Call this method early in app start
        /// </summary>
        void DeleteUnEncryptedDb();
    }
}
