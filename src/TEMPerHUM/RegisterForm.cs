/*
 * Takes a login ID, a password typed twice and an e-mail in AccountForm's layout, checks them on
 * the form and then stores the account through UserInfoBLL.Register, writing each outcome to the
 * inherited message line.
 */
using System;
using System.Windows.Forms;
using ServerTestBLL;
using ServerTestModel;

namespace TEMPerHUM
{
    /// <summary>
    /// Creates an account through UserInfoBLL.Register.
    /// </summary>
    public class RegisterForm : AccountForm
    {
        private TextBox txtLoginID;
        private TextBox txtPwd;
        private TextBox txtPwd2;
        private TextBox txtEmail;
        private Button btnRegister;

        public RegisterForm()
            : base("Register")
        {
            this.txtLoginID = this.AddField("Login ID:", false);
            this.txtPwd = this.AddField("Password:", true);
            this.txtPwd2 = this.AddField("Password again:", true);
            this.txtEmail = this.AddField("E-mail:", false);
            this.btnRegister = this.AddButton("Register", new EventHandler(this.btnRegister_Click));
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // Every value is trimmed before storing, so spaces around the password are never part
            // of the stored account.
            UserInfo user = new UserInfo { LoginID = this.txtLoginID.Text.Trim(), LoginPwd = this.txtPwd.Text.Trim(), Email = this.txtEmail.Text.Trim() };
            // Checks run in order: any empty field first, then a repeat that differs (it is
            // trimmed too, so boxes differing only in surrounding spaces match); only input
            // passing both reaches the database.
            if (user.LoginID == "" || user.LoginPwd == "" || user.Email == "")
            {
                this.lblMessage.Text = "Fill in every field.";
            }
            else if (user.LoginPwd != this.txtPwd2.Text.Trim())
            {
                this.lblMessage.Text = "The two passwords differ.";
            }
            else
            {
                try
                {
                    // Register returns false when ON CONFLICT skips the insert because the login
                    // ID exists, since then no row was added.
                    this.lblMessage.Text = UserInfoBLL.Register(user) ? "Account created: you can sign in now." : "This login ID is taken.";
                }
                catch (Exception ex)
                {
                    // A failure such as an unreachable database is shown as its message.
                    this.lblMessage.Text = ex.Message;
                }
            }
        }
    }
}
