using System.Collections.Generic;
using System.Threading.Tasks;
using SQLite;

namespace Peldavik.Xamarin.Database.Sqlite
{
    /// <summary>
    /// SQLite database service.
    /// </summary>
    public interface IDatabaseService
    {
        /// <summary>
        /// Gets the database connection in <see cref="SQLiteAsyncConnection"/>
        /// </summary>
        /// <returns>SQLiteAsyncConnection</returns>
        Task<SQLiteAsyncConnection> GetDatabaseConnection();

        /// <summary>
        /// Creates the table asynchronous.
        /// </summary>
        /// <returns>Return true/false based on creation success</returns>
        Task<bool> CreateTableAsync<TTable>() where TTable : new();

        /// <summary>
        /// Inserts the asynchronous.
        /// </summary>
        /// <returns>Return 1/0 success based on transaction success</returns>
        /// <param name="row">Database parameters</param>
        /// <typeparam name="TRow">Type of the parameters class which used to update the deatbase</typeparam>
        Task<int> InsertAsync<TRow>(TRow row) where TRow : new();

        /// <summary>
        /// Inserts the bulk asynchronous.
        /// </summary>
        /// <returns>Return the number of inserted rows</returns>
        /// <param name="rows">List of rows</param>
        /// <typeparam name="TRow">Type of the parameters class which used to update the deatbase</typeparam>
        Task<int> InsertBulkAsync<TRow>(IList<TRow> rows) where TRow : new();

        /// <summary>
        /// Updates the asynchronous.
        /// </summary>
        /// <returns>Return 1/0 success based on transaction success</returns>
        /// <param name="row">Database parameters</param>
        /// <typeparam name="TRow">Type of the parameters class which used to update the deatbase</typeparam>
        Task<int> UpdateAsync<TRow>(TRow row) where TRow : new();

        /// <summary>
        /// Deletes the asynchronous.
        /// </summary>
        /// <returns>Return 1/0 success based on transaction success</returns>
        /// <param name="row">Database parameters</param>
        /// <typeparam name="TRow">Type of the parameters class which used to update the deatbase</typeparam>
        Task<int> DeleteAsync<TRow>(TRow row) where TRow : new();

        /// <summary>
        /// Deletes all asynchronous.
        /// </summary>
        /// <returns>Return the number of deleted rows</returns>
        /// <typeparam name="TRow">Type of the parameters class which used to update the deatbase</typeparam>
        Task<int> DeleteAllAsync<TRow>() where TRow : new();

        /// <summary>
        /// Gets all asynchronous.
        /// </summary>
        /// <returns>The collection based on the query response in a <see cref="IList{TRow}"/></returns>
        /// <typeparam name="TRow">Type of the table rows</typeparam>
        Task<IList<TRow>> GetAllAsync<TRow>() where TRow : new();

        /// <summary>
        /// Gets the asynchronous.
        /// </summary>
        /// <returns>The row with the given primary key</returns>
        /// <param name="id">Primary key of the row</param>
        /// <typeparam name="TRow">Type of the table rows</typeparam>
        Task<TRow> GetAsync<TRow>(int id) where TRow : new();

        /// <summary>
        /// Determines whether the specified table exists.
        /// </summary>
        /// <param name="TableName">Table name.</param>
        /// <returns>Returns true/false</returns>
        Task<bool> IsTableExists(string TableName);

        /// <summary>
        /// Deletes the Unencrypted database
        /// </summary>
        /// <param name="DbName">db file name</param>
        void DeleteUnEncryptedDb(string DbName);
    }
}
