/*
 * Takes a login ID, the registered e-mail and a new password in AccountForm's layout, then on
 * Reset asks UserInfoBLL.ResetPassword to store the password and shows the outcome in the
 * inherited message line.
 */
using System;
using System.Windows.Forms;
using ServerTestBLL;

namespace TEMPerHUM
{
    /// <summary>
    /// Sets a new password for an account named by its login ID and registered e-mail.
    /// </summary>
    public class ForgotPwdForm : AccountForm
    {
        private TextBox txtLoginID;
        private TextBox txtEmail;
        private TextBox txtNewPwd;
        private Button btnReset;

        public ForgotPwdForm()
            : base("Forgot password")
        {
            this.txtLoginID = this.AddField("Login ID:", false);
            this.txtEmail = this.AddField("Registered e-mail:", false);
            this.txtNewPwd = this.AddField("New password:", true);
            this.btnReset = this.AddButton("Reset", new EventHandler(this.btnReset_Click));
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            string loginId = this.txtLoginID.Text.Trim();
            string email = this.txtEmail.Text.Trim();
            string newPwd = this.txtNewPwd.Text.Trim();
            // Values are checked after Trim, so a field of only spaces counts as empty and no
            // database call is made.
            if (loginId == "" || email == "" || newPwd == "")
            {
                this.lblMessage.Text = "Fill in every field.";
                return;
            }
            try
            {
                // ResetPassword is true only when its update changed exactly one row, so false
                // means no account has both this login ID and this e-mail.
                this.lblMessage.Text = UserInfoBLL.ResetPassword(loginId, email, newPwd) ? "Password changed: you can sign in now." : "No account has this login ID and e-mail.";
            }
            catch (Exception ex)
            {
                // A failure such as an unreachable database is shown as its message.
                this.lblMessage.Text = ex.Message;
            }
        }
    }
}
