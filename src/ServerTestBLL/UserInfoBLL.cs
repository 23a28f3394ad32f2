using Npgsql;
using ServerTestModel;
using TEMPerHUM.Properties;

namespace ServerTestBLL
{
    /// <summary>
    /// Accounts in the PostgreSQL database named by Settings.ConnectionString (schema.sql).
    /// Each method throws when the database cannot be reached.
    /// </summary>
    public static class UserInfoBLL
    {
        /// <summary>
        /// True and userInfo filled when loginId and loginPwd match an account; false otherwise.
        /// </summary>
        public static bool Login(string loginId, string loginPwd, ref UserInfo userInfo)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT email FROM user_info WHERE login_id = @id AND login_pwd = crypt(@pwd, login_pwd)", connection))
            {
                command.Parameters.AddWithValue("id", loginId);
                command.Parameters.AddWithValue("pwd", loginPwd);
                string email = (string)command.ExecuteScalar();
                if (email == null)
                {
                    return false;
                }
                userInfo = new UserInfo { LoginID = loginId, LoginPwd = loginPwd, Email = email };
                return true;
            }
        }

        /// <summary>
        /// Stores a new account; false when its login ID is taken.
        /// </summary>
        public static bool Register(UserInfo user)
        {
            return Execute("INSERT INTO user_info (login_id, login_pwd, email) VALUES (@id, crypt(@pwd, gen_salt('bf')), @email) ON CONFLICT (login_id) DO NOTHING", user.LoginID, user.LoginPwd, user.Email);
        }

        /// <summary>
        /// Sets a new password when loginId and email name the same account; false otherwise.
        /// </summary>
        public static bool ResetPassword(string loginId, string email, string newPwd)
        {
            return Execute("UPDATE user_info SET login_pwd = crypt(@pwd, gen_salt('bf')) WHERE login_id = @id AND email = @email", loginId, newPwd, email);
        }

        private static bool Execute(string sql, string loginId, string loginPwd, string email)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("id", loginId);
                command.Parameters.AddWithValue("pwd", loginPwd);
                command.Parameters.AddWithValue("email", email);
                return command.ExecuteNonQuery() == 1;
            }
        }

        private static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(Settings.Default.ConnectionString);
            connection.Open();
            return connection;
        }
    }
}
