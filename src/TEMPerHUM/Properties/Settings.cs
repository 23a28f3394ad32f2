using System.Configuration;

namespace TEMPerHUM.Properties
{
    /// <summary>
    /// The program's settings. User-scoped ones are saved per user; the application-scoped ones
    /// (where the program connects) can be set in TEMPerHUM.exe.config. Under Mono, Save() writes a
    /// user setting still at its default as an empty value, which reads back as "" for a string,
    /// so no user-scoped string has a default other than "".
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Language of messages and instructions.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int utils
        {
            get { return (int)this["utils"]; }
            set { this["utils"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LoginID
        {
            get { return (string)this["LoginID"]; }
            set { this["LoginID"] = value; }
        }

        /// <summary>
        /// Saved password, protected by LoginForm.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LoginPwd
        {
            get { return (string)this["LoginPwd"]; }
            set { this["LoginPwd"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsSavePwd
        {
            get { return (bool)this["IsSavePwd"]; }
            set { this["IsSavePwd"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsAutoLogin
        {
            get { return (bool)this["IsAutoLogin"]; }
            set { this["IsAutoLogin"] = value; }
        }

        /// <summary>
        /// E-mail window: sender account, before the @.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string fromemail
        {
            get { return (string)this["fromemail"]; }
            set { this["fromemail"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string fromemailpassword
        {
            get { return (string)this["fromemailpassword"]; }
            set { this["fromemailpassword"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string toemail
        {
            get { return (string)this["toemail"]; }
            set { this["toemail"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string toemail2
        {
            get { return (string)this["toemail2"]; }
            set { this["toemail2"] = value; }
        }

        /// <summary>
        /// Sender's mail domain, after the @.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string mailpop3smtp
        {
            get { return (string)this["mailpop3smtp"]; }
            set { this["mailpop3smtp"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string receiverName
        {
            get { return (string)this["receiverName"]; }
            set { this["receiverName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string receiverName2
        {
            get { return (string)this["receiverName2"]; }
            set { this["receiverName2"] = value; }
        }

        /// <summary>
        /// Name shown at the end of a report's subject.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string sendName
        {
            get { return (string)this["sendName"]; }
            set { this["sendName"] = value; }
        }

        /// <summary>
        /// SMTP server host.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string popsmtp
        {
            get { return (string)this["popsmtp"]; }
            set { this["popsmtp"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string EmailUserName
        {
            get { return (string)this["EmailUserName"]; }
            set { this["EmailUserName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("25")]
        public int SmtpPort
        {
            get { return (int)this["SmtpPort"]; }
            set { this["SmtpPort"] = value; }
        }

        /// <summary>
        /// Interval sending on.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Email_1by1Flag
        {
            get { return (bool)this["Email_1by1Flag"]; }
            set { this["Email_1by1Flag"] = value; }
        }

        /// <summary>
        /// Alarm sending on.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Email_AlarmFlag
        {
            get { return (bool)this["Email_AlarmFlag"]; }
            set { this["Email_AlarmFlag"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Email_enableFlag
        {
            get { return (bool)this["Email_enableFlag"]; }
            set { this["Email_enableFlag"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool isCF
        {
            get { return (bool)this["isCF"]; }
            set { this["isCF"] = value; }
        }

        /// <summary>
        /// Interval scroll position, 1..180.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int Email_hScrollBar
        {
            get { return (int)this["Email_hScrollBar"]; }
            set { this["Email_hScrollBar"] = value; }
        }

        /// <summary>
        /// High alarm above this temperature; it ends at or below HHystereticTemp.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("30")]
        public double maxAlart
        {
            get { return (double)this["maxAlart"]; }
            set { this["maxAlart"] = value; }
        }

        /// <summary>
        /// Low alarm below this temperature; it ends at or above LHystereticTemp.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("5")]
        public double minAlart
        {
            get { return (double)this["minAlart"]; }
            set { this["minAlart"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("28")]
        public double HHystereticTemp
        {
            get { return (double)this["HHystereticTemp"]; }
            set { this["HHystereticTemp"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("7")]
        public double LHystereticTemp
        {
            get { return (double)this["LHystereticTemp"]; }
            set { this["LHystereticTemp"] = value; }
        }

        /// <summary>
        /// Account database (PostgreSQL) of UserInfoBLL.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("Host=127.0.0.1;Port=5432;Database=temperhum;Username=temperhum;Password=temperhum")]
        public string ConnectionString
        {
            get { return (string)this["ConnectionString"]; }
        }

        /// <summary>
        /// Remote monitoring server that Client signs in to over UDP.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string ServerIP
        {
            get { return (string)this["ServerIP"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("9050")]
        public int ServerPort
        {
            get { return (int)this["ServerPort"]; }
        }
    }
}
