/*
 * A login user and password, kept by UserLoginTable in table "UserLogin".
 */
namespace NNDatabase
{
    public class UserLoginModel : TableModel
    {
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }

    public class UserLoginTable : Table<UserLoginModel> { }
}
