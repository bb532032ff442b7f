/*
 * Tests the registered database service against a real SQLite file in the local application data
 * folder. Database makes sure a "DbKey" secret is stored, rebuilds the service provider and
 * resolves IDatabaseService, so the service opens the file with that key. The tests then run the
 * CRUD calls, open the file directly with and without the key, check that old unencrypted files
 * are removed, and count service registrations. Note and Row are two tables of the same shape.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.DatabaseServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using Xunit;

namespace BrariNor.Core.Tests
{
    public class DatabaseTests
    {
        public class Note
        {
            [PrimaryKey]
            public int Id { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// The folder where the tests expect JazFramework.db3 and the old JAZFramework.db files.
        /// </summary>
        static string Folder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public class Row
        {
            [PrimaryKey]
            public int Id { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// The app's database key, made as the registration makes it, then the services built anew (as at a
        /// start), so the database opens on this phone with that key.
        /// </summary>
        static async Task<IDatabaseService> Database()
        {
            var prefs = Started.Resolve<IPrefrencesService>();
            // A key is made only when none is stored, so later calls reuse it. The provider is
            // rebuilt after the key exists, so the service resolved from it can use that key.
            if (string.IsNullOrEmpty(await prefs.GetSecureAsync("DbKey")))
                await prefs.SetSecureAsync("DbKey", Guid.NewGuid().ToString());
            IocHelper.BuildServiceProvider();
            return IocHelper.Resolve<IDatabaseService>();
        }

        [Fact]
        public async Task RowsGoInAndOutThroughTheRegisteredService()
        {
            var db = await Database();
            Assert.False(await db.IsTableExists(nameof(Row)));
            Assert.True(await db.CreateTableAsync<Row>());
            Assert.True(await db.IsTableExists(nameof(Row)));

            // Inserts return row counts: 1 for a single row and 2 for the bulk pair. Update and
            // Delete of an existing key return 1.
            Assert.Equal(1, await db.InsertAsync(new Row { Id = 1, Text = "one" }));
            Assert.Equal(2, await db.InsertBulkAsync(new[] { new Row { Id = 2, Text = "two" }, new Row { Id = 3, Text = "three" } }));
            Assert.Equal(1, await db.UpdateAsync(new Row { Id = 2, Text = "TWO" }));
            Assert.Equal("TWO", (await db.GetAsync<Row>(2)).Text);
            Assert.Equal(1, await db.DeleteAsync(new Row { Id = 1 }));
            Assert.Equal(new[] { "TWO", "three" }, (await db.GetAllAsync<Row>()).OrderBy(n => n.Id).Select(n => n.Text));
            // Row 1 was deleted, so fetching it by key throws instead of returning null.
            await Assert.ThrowsAsync<InvalidOperationException>(() => db.GetAsync<Row>(1));
            // DeleteAll returns the number of rows left, 2.
            Assert.Equal(2, await db.DeleteAllAsync<Row>());
            Assert.Empty(await db.GetAllAsync<Row>());
        }

        [Fact]
        public async Task TheFileOpensOnlyWithTheDbKey()
        {
            var db = await Database();
            await db.CreateTableAsync<Note>();
            await db.InsertAsync(new Note { Id = 7, Text = "secret" });
            var path = Path.Combine(Folder, "JazFramework.db3");

            // Without a key, the first read of the file throws SQLiteException. With the DbKey
            // from preferences the same file reads row 7 back.
            using (var keyless = new SQLiteConnection(path))
                Assert.Throws<SQLiteException>(() => keyless.Table<Note>().Count());
            var key = await Started.Resolve<IPrefrencesService>().GetSecureAsync("DbKey");
            using (var keyed = new SQLiteConnection(new SQLiteConnectionString(path, false, key)))
                Assert.Equal("secret", keyed.Get<Note>(7).Text);
            // Removes row 7 so a later run's insert with the same primary key does not conflict.
            await db.DeleteAllAsync<Note>();
        }

        [Fact]
        public async Task DeleteUnEncryptedDbRemovesTheOldFileAndItsCompanions()
        {
            var db = await Database();
            await db.CreateTableAsync<Note>();
            // The old files are JAZFramework.db and its -shm and -wal companions. After
            // DeleteUnEncryptedDb none of them exist, while the encrypted JazFramework.db3
            // remains.
            var old = new[] { "JAZFramework.db", "JAZFramework.db-shm", "JAZFramework.db-wal" }.Select(f => Path.Combine(Folder, f)).ToList();
            old.ForEach(f => File.WriteAllText(f, "old"));
            db.DeleteUnEncryptedDb();
            Assert.DoesNotContain(old, File.Exists);
            Assert.True(File.Exists(Path.Combine(Folder, "JazFramework.db3")));
        }

        [Fact]
        public void SqliteInitializeRegistersTheSameDatabaseService()
        {
            Started.App();
            // Counts IDatabaseService registrations before and after Initialize. Exactly one is
            // added, and it is the last: a singleton of DatabaseService.
            int Count() => IocHelper.ServiceCollection.Count(d => d.ServiceType == typeof(IDatabaseService));
            var before = Count();
            Peldavik.Xamarin.Database.Sqlite.SQLite.Initialize();
            var added = IocHelper.ServiceCollection.Last(d => d.ServiceType == typeof(IDatabaseService));
            Assert.Equal(before + 1, Count());
            Assert.Equal((typeof(DatabaseService), ServiceLifetime.Singleton), (added.ImplementationType, added.Lifetime));
        }
    }
}
