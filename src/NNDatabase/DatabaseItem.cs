using System.Linq;
using Npgsql;

namespace NNDatabase
{
    /// <summary>
    /// One PostgreSQL database the program can log in to.
    /// </summary>
    public class DatabaseItem
    {
        public string Name { get; set; }
        public string Server { get; set; } = "localhost";
        public int Port { get; set; } = 5432;
        public string Database { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }

        public string ConnectionString => new NpgsqlConnectionStringBuilder
        {
            Host = Server,
            Port = Port,
            Database = Database,
            Username = UserID,
            Password = Password
        }.ConnectionString;

        /// <summary>
        /// Opens the database, so a wrong server, database or password throws. The first login on
        /// a database with no user yet stores that user.
        /// </summary>
        public bool Login(string userName, string password)
        {
            var table = new UserLoginTable { Database = this };
            var users = table.GetItems();
            if (string.IsNullOrEmpty(userName))
                return false;

            if (users.Count == 0)
            {
                table.AddNew(new UserLoginModel { UserName = userName, Password = password ?? string.Empty });
                return true;
            }

            return users.Any(x => x.UserName == userName && x.Password == password);
        }

        public override string ToString() => Name;
    }
}
