using ServerTestModel;

namespace AppState
{
    /// <summary>
    /// State of the running program's session.
    /// </summary>
    public static class AppSession
    {
        /// <summary>
        /// The signed-in user, set by LoginForm once both the account check and the server
        /// sign-in succeeded.
        /// </summary>
        public static UserInfo CurrentUser;
    }
}
