/*
 * Tests login against the test database and the XML round trip of the saved settings.
 */
using System.IO;
using System.Threading.Tasks;
using NNDatabase;
using Npgsql;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class LoginTests
    {
        [Fact]
        public async Task FirstLoginStoresItsUserAndLaterLoginsCheckIt()
        {
            await TestDatabase.Start();
            var database = TestDatabase.Item;

            // With no user stored yet, this login stores that user and password, which the next
            // two calls check.
            Assert.True(database.Login("anna", "secret"));
            Assert.False(database.Login("anna", "wrong"));
            Assert.True(database.Login("anna", "secret"));
            // An empty name is refused even though the password matches.
            Assert.False(database.Login("", "secret"));
        }

        [Fact]
        public void WrongDatabasePasswordThrows()
        {
            var database = TestDatabase.Item;
            database.Password = "wrong";

            // Login reads the user table first, so a wrong database password throws when the
            // connection opens.
            Assert.Throws<PostgresException>(() => database.Login("anna", "secret"));
        }

        [Fact]
        public void SavedDatabasesAndTheSelectedOneSurviveSaveAndLoad()
        {
            // A fresh temporary folder, so Save has to create it.
            DatabaseSettings.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Databases.xml");
            var settings = new DatabaseSettings { SelectedName = "test" };
            settings.Databases.Add(new DatabaseItem { Name = "other", Port = 5433 });
            settings.Databases.Add(TestDatabase.Item);
            settings.Save();

            var loaded = DatabaseSettings.Load();
            Assert.Equal(2, loaded.Databases.Count);
            Assert.Equal(5433, loaded.Databases[0].Port);
            // Selected is a new object found by the name "test", so the connection strings are
            // compared.
            Assert.Equal(TestDatabase.Item.ConnectionString, loaded.Selected.ConnectionString);
        }
    }
}
