using System;
using System.Drawing;
using System.Windows.Forms;
using ServerTestModel;
using TEMPerHUM.Properties;

namespace TestClient
{
    /// <summary>
    /// The client window, shown once a user is signed in to the remote monitoring server.
    /// Closing it ends the session.
    /// </summary>
    public class frmClient : Form
    {
        /// <summary>
        /// 1 when the sensor answered before the sign-in, 2 when it did not.
        /// </summary>
        public int type;
        public Client _client;
        private UserInfo user;
        private bool signedIn;
        private Label lblSession;

        public frmClient()
        {
            this.lblSession = new Label();
            this.lblSession.Location = new Point(12, 12);
            this.lblSession.AutoSize = true;
            this.Controls.Add(this.lblSession);
            this.ClientSize = new Size(400, 60);
            this.Text = "Client";
            this.VisibleChanged += new EventHandler(this.frmClient_VisibleChanged);
            this.FormClosing += new FormClosingEventHandler(this.frmClient_FormClosing);
        }

        /// <summary>
        /// Signs userInfo in to the remote server; runs on the login thread.
        /// </summary>
        public bool LoginUDPServer(UserInfo userInfo)
        {
            this.user = userInfo;
            this._client = new Client(userInfo.LoginID);
            this.signedIn = this._client.Login(this.type);
            return this.signedIn;
        }

        private void frmClient_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && this.user != null)
            {
                this.Text = "Client - " + this.user.LoginID;
                this.lblSession.Text = "Signed in as " + this.user.LoginID + " on " + Settings.Default.ServerIP + ":" + Settings.Default.ServerPort
                    + (this.type == 1 ? ", sensor connected." : ", no sensor.");
            }
        }

        private void frmClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Its own session: Client.IsLogin follows the latest sign-in, which may be another's.
            if (this.signedIn)
            {
                this._client.Logout();
            }
        }
    }
}
