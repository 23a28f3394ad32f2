namespace ServerTestModel
{
    /// <summary>
    /// An account of the monitoring service.
    /// </summary>
    public class UserInfo
    {
        public string LoginID { get; set; }

        /// <summary>
        /// The password as the user typed it, so that a saved copy signs in again.
        /// </summary>
        public string LoginPwd { get; set; }

        /// <summary>
        /// The address given at registration; a password reset must name it.
        /// </summary>
        public string Email { get; set; }
    }
}
