/*
 * Wraps one lazily opened, key-encrypted sqlite-net async connection and exposes generic table and
 * row helpers, each of which fetches that connection through GetDatabaseConnection before
 * delegating to sqlite-net. The static constructor runs before any instance use, so the cipher
 * provider is in place before the first connection opens. On first use, the key is read from
 * secure preferences and the connection is cached. Dispose closes and clears the cached
 * connection, so a later call opens a new one. DeleteUnEncryptedDb works on a separately named
 * older file and does not touch the connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.DataPreferences;
using SQLite;

namespace BrariNor.Xamarin.Core.DatabaseServices
{
    public class DatabaseService : IDatabaseService, IDisposable
    {
        /// <summary>
        /// Cached connection, null until the first GetDatabaseConnection call and again after
        /// Dispose.
        /// </summary>
        SQLiteAsyncConnection _connection;

        static DatabaseService()
        {
            // sqlite-net's type initializer selects plain e_sqlite3, which ignores the key; the
            // SQLite3 Multiple Ciphers provider replaces it afterwards, so the key encrypts the file.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SQLiteConnection).TypeHandle);
            SQLitePCL.Batteries_V2.Init();
        }

        public async Task<SQLiteAsyncConnection> GetDatabaseConnection()
        {
            // Only the first call, or the first after Dispose, builds the connection; later calls
            // return the same instance.
            if (_connection == null)
            {
                var databasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DBConstants.DatabaseName);
                // The key is read from secure preferences under "DbKey", so that stored value must
                // stay the same or the existing file cannot be opened.
                var key = await ((IPrefrencesService)new PrefrencesService()).GetSecureAsync("DbKey");
                // Passing false stores DateTime values as text rather than ticks, and changing it
                // alters how existing DateTime columns are read.
                var connectionString = new SQLiteConnectionString(databasePath, false, key);
                _connection = new SQLiteAsyncConnection(connectionString);
            }

            return _connection;
        }

        public async Task<bool> IsTableExists(string TableName)
        {
            try
            {
                // GetTableInfo runs on the synchronous connection behind the async one, and an
                // unknown table yields an empty column list, which is why Count is checked.
                var tableInfo = (await GetDatabaseConnection()).GetConnection().GetTableInfo(TableName);
                if (tableInfo.Count > 0)
                    return true;

                return false;
            }
            catch (Exception)
            {
                // Any failure, including being unable to open the database, is reported as the
                // table being absent.
                return false;
            }
        }

        public async Task<bool> CreateTableAsync<TTable>() where TTable : new()
        {
            bool isCreated = false;

            try
            {
                var result = await (await GetDatabaseConnection()).CreateTableAsync<TTable>();
                // sqlite-net returns Created for a new table and Migrated when the table already
                // existed and missing columns were added, so both count as success.
                if (result == CreateTableResult.Created || result == CreateTableResult.Migrated)
                {
                    isCreated = true;
                }
            }
            catch (SQLiteException)
            {
            }

            // Only SQLiteException is turned into false; any other exception reaches the caller.
            return isCreated;
        }

        public async Task<int> DeleteAsync<TRow>(TRow row) where TRow : new()
        {
            // The row is matched by its primary key, and the result is the number of rows deleted.
            return await (await GetDatabaseConnection()).DeleteAsync(row);
        }

        public async Task<IList<TRow>> GetAllAsync<TRow>() where TRow : new()
        {
            return await (await GetDatabaseConnection()).Table<TRow>().ToListAsync();
        }

        public async Task<TRow> GetAsync<TRow>(int id) where TRow : new()
        {
            // sqlite-net's GetAsync throws when no row has this primary key instead of returning
            // null.
            return await (await GetDatabaseConnection()).GetAsync<TRow>(id);
        }

        public async Task<int> InsertAsync<TRow>(TRow row) where TRow : new()
        {
            return await (await GetDatabaseConnection()).InsertAsync(row);
        }

        public async Task<int> UpdateAsync<TRow>(TRow row) where TRow : new()
        {
            return await (await GetDatabaseConnection()).UpdateAsync(row);
        }



        /// <summary>
        /// Closes the connection only if one was opened; as async void, callers cannot await it,
        /// and close errors are swallowed.
        /// </summary>
        public async void Dispose()
        {
            // The field is copied and nulled before the awaited close, so a GetDatabaseConnection
            // call made during the close builds a fresh connection instead of reusing the closing
            // one.
            var connection = _connection;
            if (connection == null)
                return;
            _connection = null;
            try
            {
                await connection.CloseAsync();
            }
            catch (Exception)
            {
            }
        }

        public async Task<int> InsertBulkAsync<TRow>(IList<TRow> rows) where TRow : new()
        {
            // sqlite-net inserts all rows in one transaction by default and returns the count
            // inserted.
            return await (await GetDatabaseConnection()).InsertAllAsync(rows);
        }

        public async Task<int> DeleteAllAsync<TRow>() where TRow : new()
        {
            // Removes every row of TRow's table while leaving the table itself in place.
            return await (await GetDatabaseConnection()).DeleteAllAsync<TRow>();
        }

        public void DeleteUnEncryptedDb()
        {
            try
            {
              // Targets the old unencrypted file; the -shm and -wal companions are
              // removed too, so no leftover data remains beside it.
              var  databasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DBConstants.OldDatabaseName);
                var databasePathShm = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $"{DBConstants.OldDatabaseName}-shm");
                var databasePathWal = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $"{DBConstants.OldDatabaseName}-wal");
                // Each file is checked separately, so the -shm and -wal files are still removed
                // when the main file is gone, but an exception from any deletion skips the rest.
                if (File.Exists(databasePath))
                {
                           File.Delete(databasePath);
                }

                if (File.Exists(databasePathShm))
                {
                    File.Delete(databasePathShm);

                }
                if (File.Exists(databasePathWal))
                {
                    File.Delete(databasePathWal);

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
