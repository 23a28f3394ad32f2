/*
 * Drives sign-in, registration and password reset through the program's windows. Accounts are
 * created through UserInfoBLL or the register window. Sessions are checked by asking the
 * in-process LoginServer whether it holds the ID, while AppSession.CurrentUser and Client.IsLogin
 * show the program's own view. Messages from the string table come back as their numeric IDs, so
 * tests match those digits rather than text. Several windows are reached only as MDI children of
 * the main window, found by OpenChild.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AppState;
using ServerTestBLL;
using ServerTestModel;
using TEMPerHUM.Properties;
using TestClient;
using Xunit;

namespace TEMPerHUM.Tests
{
    public class SignInTests : ProgramTest
    {
        public SignInTests()
        {
            // A static shared by every test, cleared so that a user signed in by an earlier test
            // does not carry over.
            AppSession.CurrentUser = null;
            this.Sensor("22 50");
        }

        [Fact]
        public void RegisterSignInAndComeBackSignedIn()
        {
            string id = NewLoginId();
            App app = this.Start();
            LoginForm login = app.Login;
            app.On(() => Reflect.Get<Button>(login, "registerBtn").PerformClick());
            RegisterForm register = OpenChild<RegisterForm>(app);
            // The register window answers in its message label, which Register returns.
            Assert.Equal("Account created: you can sign in now.", Register(app, register, id, "pw1", "pw1", id + "@example.com"));

            // With auto sign-in ticked, a successful sign-in stores the password in the settings.
            app.On(() => Reflect.Get<CheckBox>(login, "autoLoginChkB").Checked = true);
            SignIn(app, login, id, "pw1");
            frmClient client = login.frmclient;
            Wait.For(() => app.On(() => client.Visible));
            Assert.Equal(id, AppSession.CurrentUser.LoginID);
            Assert.Contains(id, app.On(() => client.Text));
            Assert.True(Client.IsLogin);
            // The server now holds the ID, the session that a LOGIN request opened.
            Assert.True(this.Holds(id));
            // The password is stored asynchronously, so the test waits for a non-empty value. It
            // must not be the plain password and must decode as base64.
            string saved = Wait.For(() => Settings.Default.LoginPwd == "" ? null : Settings.Default.LoginPwd);
            Assert.NotEqual("pw1", saved);
            Assert.NotEmpty(Convert.FromBase64String(saved));

            // Closing the program sends the sign-out: the server lets the ID go, and
            // Client.IsLogin is false again.
            app.Dispose();
            Assert.False(this.Holds(id));
            Assert.False(Client.IsLogin);

            // Reloading saved settings acts as the next start: the password box comes back filled,
            // and the client window opens without a click.
            this.ReloadSettings();
            App again = this.Start();
            LoginForm next = again.Login;
            Assert.Equal("pw1", again.On(() => Reflect.Get<TextBox>(next, "PwdTB").Text));
            Wait.For(() => again.On(() => next.frmclient.Visible));
            Assert.True(this.Holds(id));
        }

        [Fact]
        public void RefusedSignInBringsTheLoginPanelBack()
        {
            string id = Account("right");
            App app = this.Start();
            LoginForm login = app.Login;

            SignIn(app, login, id, "wrong");
            // A refused password shows message ID 7926.
            Assert.Contains("7926", Wait.MessageBox());
            AssertLoginPanelBack(app, login);

            // An unreachable database port with a short timeout. The direct call first proves that
            // login now throws, so message 7846 below comes from that failure.
            Settings.Default["ConnectionString"] = "Host=127.0.0.1;Port=1;Database=none;Username=none;Password=none;Timeout=3";
            Assert.ThrowsAny<Exception>(() => UserInfoBLL.Login(id, "right", ref Unused));
            app.On(() => Reflect.Get<Button>(login, "LoginBtn").PerformClick());
            Assert.Contains("7846", Wait.MessageBox());
            AssertLoginPanelBack(app, login);
            Assert.False(this.Holds(id));
            // After both failures nobody is signed in, either on the server or in the program.
            Assert.Null(AppSession.CurrentUser);
        }

        [Fact]
        public void EmptyNameOrPasswordShowsTheRedHintAndStartsNoLogin()
        {
            App app = this.Start();
            LoginForm login = app.Login;
            // A name of one space counts as empty: both hints turn red, and no sign-in thread is
            // created.
            SignIn(app, login, " ", "");

            Label userHint = app.Field<Label>(login, "UserInfoLB");
            Label pwdHint = app.Field<Label>(login, "PwdLB");
            Assert.Equal(new object[] { "7700", Color.Red, "7778", Color.Red }, app.On(() => new object[] { userHint.Text, userHint.ForeColor, pwdHint.Text, pwdHint.ForeColor }));
            Assert.Null(app.Field<Thread>(login, "LoginThread"));
            Assert.False(app.On(() => app.Field<Panel>(login, "LoginWaitPanel").Visible));
        }

        [Fact]
        public void RegisterRefusesEmptyFieldsDifferentPasswordsAndATakenId()
        {
            string id = NewLoginId();
            string other = NewLoginId();
            App app = this.Start();
            LoginForm login = app.Login;
            app.On(() => Reflect.Get<Button>(login, "registerBtn").PerformClick());
            RegisterForm register = OpenChild<RegisterForm>(app);

            Assert.Equal("Fill in every field.", Register(app, register, other, "pw", "pw", ""));
            Assert.Equal("The two passwords differ.", Register(app, register, other, "pw", "pw2", other + "@example.com"));
            // The rejected forms created nothing, so other cannot sign in.
            Assert.False(UserInfoBLL.Login(other, "pw", ref Unused));
            Assert.Equal("Account created: you can sign in now.", Register(app, register, id, "first", "first", id + "@example.com"));
            // A taken ID is refused, and the first password stays in force.
            Assert.Equal("This login ID is taken.", Register(app, register, id, "second", "second", id + "@example.com"));
            Assert.False(UserInfoBLL.Login(id, "second", ref Unused));
            Assert.True(UserInfoBLL.Login(id, "first", ref Unused));
        }

        [Fact]
        public void ResetPasswordThenSignInWithTheNewOne()
        {
            string id = Account("old");
            App app = this.Start();
            LoginForm login = app.Login;
            app.On(() => Reflect.Call(login, "forgotPwdLinkLB_Click", null, EventArgs.Empty));
            ForgotPwdForm forgot = OpenChild<ForgotPwdForm>(app);

            // A wrong e-mail changes nothing; the old password still works.
            Assert.Equal("No account has this login ID and e-mail.", Reset(app, forgot, id, "someone@example.com", "new"));
            Assert.True(UserInfoBLL.Login(id, "old", ref Unused));
            Assert.Equal("Password changed: you can sign in now.", Reset(app, forgot, id, id + "@example.com", "new"));

            SignIn(app, login, id, "new");
            Wait.For(() => app.On(() => login.frmclient.Visible));
            Assert.Equal(id, AppSession.CurrentUser.LoginID);
        }

        [Fact]
        public void RefusedSessionBringsTheLoginPanelBackAndKeepsTheFirstOne()
        {
            string id = Account("pw");
            App app = this.Start();
            LoginForm first = app.Login;
            // The first login window now holds a session for id. The second window below signs in
            // the same ID, which the server refuses because it already holds it.
            SignInAndOpenAnotherLogin(app, first, id);
            LoginForm second = app.Login;
            SignIn(app, second, id, "pw");
            // Waits for the sign-in thread to end, so the panels checked next show its final
            // state.
            Wait.For(() => !app.Field<Thread>(second, "LoginThread").IsAlive);
            AssertLoginPanelBack(app, second);
            Assert.False(app.On(() => second.frmclient.Visible));
            Assert.True(this.Holds(id));

            // Closing the first client window signs id out.
            app.On(() => first.frmclient.Close());
            Assert.False(this.Holds(id));
        }

        [Fact]
        public void CancelDuringSignInOpensNoSessionAndKeepsAnother()
        {
            string other = Account("pw");
            string id = Account("pw");
            App app = this.Start();
            SignInAndOpenAnotherLogin(app, app.Login, other);
            LoginForm login = app.Login;
            SignIn(app, login, id, "pw");
            // The wait panel shows while the sign-in runs, so the cancel lands midway through it.
            Wait.For(() => app.On(() => Reflect.Get<Panel>(login, "LoginWaitPanel").Visible));

            app.On(() => Reflect.Get<Button>(login, "cancelBtn").PerformClick());
            AssertLoginPanelBack(app, login);
            // Gives a sign-in that was still under way time to finish, so a session opened after
            // the cancel would show up in the checks below.
            Thread.Sleep(4000);
            Assert.False(this.Holds(id));
            Assert.False(app.On(() => login.frmclient.Visible));
            Assert.True(this.Holds(other));
            Assert.Equal(other, AppSession.CurrentUser.LoginID);
        }

        [Fact]
        public void InstructionsShowTheirFileWhileAnotherReaderHasItOpen()
        {
            // The path is built from two string-table entries under the program's start-up folder.
            string path = Application.StartupPath + Resources.LookupStrings.Get(8834) + Resources.LookupStrings.Get(8856);
            File.WriteAllText(path, "Plug the sensor in.");
            try
            {
                // Opened read-only with read sharing, so the program must open the file in a way
                // that tolerates another reader.
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    App app = this.Start();
                    LoginForm login = app.Login;
                    // Queued with BeginInvoke so the test thread can go on to wait for the window.
                    app.Main.BeginInvoke(new Action(() => Reflect.Call(login, "lblInstructions_Click", null, EventArgs.Empty)));
                    InstructionsForm form = OpenChild<InstructionsForm>(app);
                    Assert.Equal("Plug the sensor in.", app.On(() => Reflect.Get<RichTextBox>(form, "rtbContent").Text));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Sink for the ref argument of UserInfoBLL.Login, whose value these tests ignore.
        /// </summary>
        private static UserInfo Unused;

        /// <summary>
        /// A new account with this password and the e-mail "id@example.com"; returns its ID.
        /// </summary>
        private static string Account(string pwd)
        {
            string id = NewLoginId();
            // Registered straight through UserInfoBLL, without using the register window.
            UserInfoBLL.Register(new UserInfo { LoginID = id, LoginPwd = pwd, Email = id + "@example.com" });
            return id;
        }

        private bool Holds(string id)
        {
            // Takes the same lock LoginServer takes while it answers, since the server's thread
            // changes Users.
            lock (this.Server.Users)
            {
                return this.Server.Users.Contains(id);
            }
        }

        private static T OpenChild<T>(App app)
            where T : Form
        {
            // The first open MDI child of type T, waited for until one exists.
            return Wait.For(() => app.On(() => app.Main.MdiChildren.OfType<T>().FirstOrDefault()));
        }

        /// <summary>
        /// Types into both boxes, leaving each as a user tabbing through them, and presses Sign in.
        /// </summary>
        private static void SignIn(App app, LoginForm login, string id, string pwd)
        {
            app.On(() =>
            {
                Reflect.Get<TextBox>(login, "UserIDTB").Text = id;
                Reflect.Call(login, "UserIDTB_Leave", null, EventArgs.Empty);
                Reflect.Get<TextBox>(login, "PwdTB").Text = pwd;
                Reflect.Call(login, "PwdTB_Leave", null, EventArgs.Empty);
                Reflect.Get<Button>(login, "LoginBtn").PerformClick();
            });
        }

        /// <summary>
        /// Signs id (password "pw") in through login, then opens another login window, as the
        /// Login menu does.
        /// </summary>
        private static void SignInAndOpenAnotherLogin(App app, LoginForm login, string id)
        {
            SignIn(app, login, id, "pw");
            Wait.For(() => app.On(() => login.frmclient.Visible));
            // The Login menu's handler is called directly, which opens a further login window.
            app.On(() => Reflect.Call(app.Main, "menuLogin_Click", null, EventArgs.Empty));
        }

        private static void AssertLoginPanelBack(App app, LoginForm login)
        {
            // "Back" means the login panel is shown, the wait panel is hidden and the progress bar
            // is reset to 0.
            Assert.Equal(new object[] { true, false, 0 }, app.On(() => new object[]
            {
                Reflect.Get<Panel>(login, "LoginPanel").Visible, Reflect.Get<Panel>(login, "LoginWaitPanel").Visible, Reflect.Get<ProgressBar>(login, "progress1").Value,
            }));
        }

        private static string Register(App app, RegisterForm form, string id, string pwd, string pwd2, string email)
        {
            return Fill(app, form, "btnRegister", new[] { "txtLoginID", "txtPwd", "txtPwd2", "txtEmail" }, new[] { id, pwd, pwd2, email });
        }

        private static string Reset(App app, ForgotPwdForm form, string id, string email, string newPwd)
        {
            return Fill(app, form, "btnReset", new[] { "txtLoginID", "txtEmail", "txtNewPwd" }, new[] { id, email, newPwd });
        }

        /// <summary>
        /// Fills the boxes, presses the button and returns the form's message.
        /// </summary>
        private static string Fill(App app, Form form, string button, string[] boxes, string[] values)
        {
            return app.On(() =>
            {
                for (int i = 0; i < boxes.Length; i++)
                {
                    Reflect.Get<TextBox>(form, boxes[i]).Text = values[i];
                }
                Reflect.Get<Button>(form, button).PerformClick();
                // Read in the same UI call as the click, so it is the message the click handler
                // left.
                return Reflect.Get<Label>(form, "lblMessage").Text;
            });
        }
    }
}
