using System;
using System.Drawing;
using System.Windows.Forms;

namespace TEMPerHUM
{
    /// <summary>
    /// Layout shared by RegisterForm and ForgotPwdForm: labelled text boxes, one button below
    /// them, and a line for messages.
    /// </summary>
    public class AccountForm : Form
    {
        protected Label lblMessage;
        private int nextTop = 12;

        protected AccountForm(string title)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
        }

        protected TextBox AddField(string caption, bool password)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(12, this.nextTop + 3);
            label.Size = new Size(130, 20);
            TextBox box = new TextBox();
            box.Location = new Point(150, this.nextTop);
            box.Size = new Size(180, 20);
            box.UseSystemPasswordChar = password;
            this.Controls.Add(label);
            this.Controls.Add(box);
            this.nextTop += 30;
            return box;
        }

        /// <summary>
        /// Adds the button and, below it, the message line; call after the last field.
        /// </summary>
        protected Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(150, this.nextTop);
            button.Size = new Size(100, 25);
            button.Click += click;
            this.lblMessage = new Label();
            this.lblMessage.Location = new Point(12, this.nextTop + 35);
            this.lblMessage.Size = new Size(318, 20);
            this.lblMessage.ForeColor = Color.Red;
            this.Controls.Add(button);
            this.Controls.Add(this.lblMessage);
            this.ClientSize = new Size(342, this.nextTop + 65);
            return button;
        }
    }
}
