/*
 * Runs the sign-in window. The Leave handlers check the two text boxes and set UserFlag and
 * PwdFlag. The login button, or auto-login on Load, starts a background thread running Login only
 * when both flags are true. Login makes every UI change through Invoke. It probes the USB sensor,
 * checks the credentials with UserInfoBLL, then signs frmclient in to the remote server. After
 * both succeed it stores the session user, shows the client window and saves the login settings,
 * encrypting the password with DPAPI. If the server sign-in fails, the login panel returns without
 * a message.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ServerTestModel;
using TEMPerHUM.Properties;
using ServerTestBLL;
using TestClient;
using TEMPerV21;
using App.Usb;

namespace TEMPerHUM
{
    public partial class LoginForm : Form
    {
        /// <summary>
        /// Used as the MDI parent for the forgot-password, register and instructions windows.
        /// </summary>
        public TEMPer mainform;
        /// <summary>
        /// Login, ShowForm, CloseFrmClient and the closing handler all dereference this, so it must
        /// be assigned before the form loads or closes.
        /// </summary>
        public frmClient frmclient;
        /// <summary>
        /// Only the Leave handlers set UserFlag and PwdFlag, and a login starts only when both are
        /// true.
        /// </summary>
        private bool UserFlag;    //标示用户名文本框是否符合登陆条件
        private bool PwdFlag;     //标示密码文本框是否符合登陆条件
        /// <summary>
        /// Filled through ref by UserInfoBLL.Login, then passed to the server sign-in and stored as
        /// the session user.
        /// </summary>
        private UserInfo userInfo;
        /// <summary>
        /// Set to true at the start of Login and never reset here. After any attempt begins,
        /// closing this form no longer closes the client window.
        /// </summary>
        public bool islogin;   //标识是否要登录
        /// <summary>
        /// Kept so the cancel button can abort the running attempt.
        /// </summary>
        private Thread LoginThread;    //登录线程
        /// <summary>
        /// blsavepwd and blautologin follow the checkboxes, and they are written to the settings
        /// only after a full successful sign-in.
        /// </summary>
        public bool blsavepwd;
        public bool blautologin;  
        public LoginForm()
        {
            //初始化界面组件
            InitializeComponent();

            //初始化信息
            UserFlag = false;
            PwdFlag = false;
            userInfo = null;
            islogin = false;
            LoginThread = null;
        }
        //UserID TextBox的Leave事件
        private void UserIDTB_Leave(object sender, EventArgs e)
        {
            //如果没有输入用户名
            if (string.IsNullOrEmpty(UserIDTB.Text.Trim()))
            {
                //如果语言为中文
                if (TEMPerHUM.Properties.Settings.Default.utils == 0)
                {
                    // Because of Trim, input made only of spaces counts as empty. utils picks one
                    // of two messages, with 0 taking the first.
                    UserInfoLB.Text = Resources.LookupStrings.Get(7700);
                }
                else
                {
                    UserInfoLB.Text = Resources.LookupStrings.Get(7718);
                }
                UserInfoLB.ForeColor = Color.Red;  
                UserFlag = false;
            }
            else
            {
                // A non-empty name clears the red hint and arms the flag.
                UserInfoLB.Text = null;
                UserFlag = true;  
            }
        }
        //Password TextBox的Leave事件
        private void PwdTB_Leave(object sender, EventArgs e)
        {
            //如果没有输入密码
            if (string.IsNullOrEmpty(PwdTB.Text.Trim()))
            {
                //如果语言为中文
                if (TEMPerHUM.Properties.Settings.Default.utils == 0)
                {
                    // The rule is the same as for the user name: input made only of spaces fails,
                    // and utils chooses the message.
                    PwdLB.Text = Resources.LookupStrings.Get(7778);
                }
                else
                {
                    PwdLB.Text = Resources.LookupStrings.Get(7794);
                }
                PwdLB.ForeColor = Color.Red;
                PwdFlag = false;
            }
            else
            {
                PwdLB.Text = null;
                PwdFlag = true;   
            }
        }
        //忘记密码链接LinkLabel的LinkClicked事件
        private void forgotPwdLinkLB_Click(object sender, EventArgs e)
        {
            // Opened as a non-modal MDI child, so the login window stays usable.
            ForgotPwdForm forgotPwdForm = new ForgotPwdForm();
            forgotPwdForm.MdiParent = mainform;
            forgotPwdForm.Show();
        }
        //立即注册按钮的Click事件
        private void registerLinkLB_Click(object sender,EventArgs e)
        {
            RegisterForm register = new RegisterForm();
            register.MdiParent = mainform;
            register.Show();
        }
        //Login按钮的Click事件
        private void LoginBtn_Click(object sender, EventArgs e)
        {
            //如果具有登陆条件
            if (UserFlag == true && PwdFlag == true)
            {
                //创建登录线程
                LoginThread = new Thread(new ThreadStart(Login));
                // A background thread does not keep the process alive once the windows close.
                LoginThread.IsBackground = true;
                LoginThread.Start();
            }
            else
            {
                //如果不具有登陆条件
                if (PwdFlag == false)
                {
                    // The user box gets focus last. When both boxes are invalid, focus ends on the
                    // user ID.
                    PwdTB.Focus();
                }
                if (UserFlag == false)
                {
                    UserIDTB.Focus();
                }
            }
        }
        //改变组件面板的方法
        public delegate void HandlePanelHide(bool showLogin, bool showWait);
        /// <summary>
        /// Swaps the input panel and the wait panel. It must run on the UI thread, so Login calls
        /// it through Invoke.
        /// </summary>
        public void HandlePanel(bool showLogin, bool showWait)
        {
            LoginPanel.Visible = showLogin;
            LoginWaitPanel.Visible = showWait;
            //如果登录组件可见
            if (showLogin == true)
            {
                progress1.Value = 0;     //将UI线程的progressBar归零
            }
        }
        public delegate void ShowClientForm();
        /// <summary>
        /// Reveals the client window, then closes this form if its handle still exists. Because
        /// islogin is already true, that close leaves frmclient open.
        /// </summary>
        public void ShowForm()
        {
            //显示客户端界面
            frmclient.Visible = true;
            //如果登录组件存活
            if (this.IsHandleCreated == true)
            {
                Close();
            }
        }
        public delegate void Closefrmclient();
        /// <summary>
        /// Used when a login fails after this form is already gone, so the client window does not
        /// stay open without a user.
        /// </summary>
        public void CloseFrmClient()
        {
            frmclient.Close();          //不登录，离开客户端界面
        }
        //登录功能   由登录线程调用且非UI线程
        public void Login()
        {
            // This is set before anything else, so the form can close during the attempt without
            // closing the client.
            islogin = true;    //标识要登录
            //创建改变登录组件显示的委托，
            HandlePanelHide showPanels = new HandlePanelHide(HandlePanel);
            //使UI线程控制登录组件的显示 登录 设置
            this.Invoke(showPanels, new object[] { false, true });

            //获取登录信息 (on the UI thread, which owns the boxes)
            string username = (string)this.Invoke(new Func<string>(() => UserIDTB.Text.Trim()));
            // The trimmed password is what is sent, so leading and trailing spaces are dropped.
            string userpwd = (string)this.Invoke(new Func<string>(() => PwdTB.Text.Trim()));

            // An invalid handle from OpenUSBDevice is read as -1; then type is 2, otherwise 1, so
            // type records whether the sensor answered before the server sign-in starts. The handle
            // serves only that test and is closed again.
            IntPtr ptr = EvleNoUsbNative.OpenUSBDevice(TEMPerV21.TEMPer.vid, TEMPerV21.TEMPer.pid);
            if (ptr.ToInt32() == -1)
            {
                frmclient.type = 2;
            }
            else
            {
                frmclient.type = 1;
                EvleNoUsbNative.CloseUSBDevice(ptr);
            }
            Thread.Sleep(1000);
            bool bLogin = false;   //添加登录结果标识：Login成功/失败

            // If UserInfoBLL.Login throws, the login panel is restored, or the client is closed if
            // this form is gone. A message is shown and the thread ends without touching the
            // settings.
            try
            {
                //获取登录结果
                bLogin= UserInfoBLL.Login(username, userpwd, ref userInfo);
            }
            catch (Exception)
            {
                //如果登录组件存活
                if (this.IsHandleCreated == true)
                {
                    //使UI线程控制登录组件的显示   隐藏等待设置、显示登录设置
                    this.Invoke(showPanels, new object[] { true, false });
                }
                else
                {
                    //否则直接退出客户端界面
                    frmclient.Invoke(new Closefrmclient(CloseFrmClient));
                }
                //如果语言为中文
                if (TEMPerHUM.Properties.Settings.Default.utils == 0)
                {
                    MessageBox.Show(Resources.LookupStrings.Get(7846));
                }
                else
                {
                    MessageBox.Show(Resources.LookupStrings.Get(7866));
                }
                return;  //不再继续运行
            }
            //登录过程缓冲时间
            Thread.Sleep(2000);

            //如果登陆成功
            if (bLogin == true)
            {
                //使客户端登录远程服务器
                bool isLogin = frmclient.LoginUDPServer(userInfo);

                //如果远程服务器登录成功
                if (isLogin == true)
                {
                    // The user is stored before the client window is shown.
                    AppState.AppSession.CurrentUser = userInfo;    //保存当前用户信息
                    Thread.Sleep(300);
                    // ShowForm is invoked on this form if it still exists, and otherwise on
                    // frmclient, so it runs on a UI thread either way.
                    ShowClientForm showClientForm = new ShowClientForm(ShowForm);

                    //如果登录组件存活
                    if (this.IsHandleCreated == true)
                    {
                        //自动跳转客户端
                        this.Invoke(showClientForm);
                    }
                    else   //否则登录组件已推出
                    {
                        //不登录直接进入客户端
                        frmclient.Invoke(showClientForm);
                    }
                    //保存登录信息 
                    TEMPerHUM.Properties.Settings.Default.LoginID = userInfo.LoginID;
                    // LoginID is always saved. The password is kept encrypted only when blsavepwd
                    // is true, and is cleared to null otherwise.
                    TEMPerHUM.Properties.Settings.Default.IsSavePwd = blsavepwd;
                    TEMPerHUM.Properties.Settings.Default.IsAutoLogin = blautologin;
                    if (blsavepwd == true)
                    {  
                        TEMPerHUM.Properties.Settings.Default.LoginPwd = ProtectPassword(userInfo.LoginPwd);
                    }
                    else
                    {
                        TEMPerHUM.Properties.Settings.Default.LoginPwd = null;
                    }
                    // Persists the settings, which LoginForm_Load reads back on the next start.
                    TEMPerHUM.Properties.Settings.Default.Save();
                }
                else  //否则远程服务器登录失败
                {
                    //如果登录组件存活
                    if (this.IsHandleCreated == true)
                    {
                        //使UI线程控制登录组件的显示
                        this.Invoke(showPanels, new object[] { true, false });
                    }
                }
            }
            else   //否则登录失败
            {
                //如果登录组件存活
                if (this.IsHandleCreated == true)
                {
                    //使UI线程控制登录组件的显示
                    this.Invoke(showPanels, new object[] { true, false });
                }
                else
                {
                    //否则直接退出客户端界面
                    frmclient.Invoke(new Closefrmclient(CloseFrmClient));
                }
                //如果语言为中文
                if (TEMPerHUM.Properties.Settings.Default.utils == 0)
                {
                    // This message is for credentials that were rejected. utils chooses between
                    // the two texts.
                    MessageBox.Show(Resources.LookupStrings.Get(7926)); 
                }
                else
                {
                    MessageBox.Show(Resources.LookupStrings.Get(7948)); 
                }
            }
        }
        private void cancelDefaultBtn_Click(object sender, EventArgs e)
        {
        }
        //Close关闭事件
        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The client is closed only when no login attempt has begun.
            if (islogin == false)
            {
                frmclient.Close();    //直接关闭客户端
            }
        }
        private void LoginForm_Load(object sender, EventArgs e)
        {
            // Setting Checked below fires the CheckedChanged handlers. For example, a saved
            // IsAutoLogin of true sets both blautologin and blsavepwd and checks the save-password
            // box.
            UserIDTB.Text = TEMPerHUM.Properties.Settings.Default.LoginID;
            savePwdChkB.Checked = TEMPerHUM.Properties.Settings.Default.IsSavePwd;
            autoLoginChkB.Checked = TEMPerHUM.Properties.Settings.Default.IsAutoLogin;
            // A stored value that is not base64, or that cannot be decrypted, is used as it
            // stands.
            PwdTB.Text = UnprotectPassword(TEMPerHUM.Properties.Settings.Default.LoginPwd);
            //自动登录
            if (TEMPerHUM.Properties.Settings.Default.IsAutoLogin == true)
            {
                //直接请求验证 【检测用户名合法性和密码合法性】
                UserIDTB_Leave(null, null);
                // The Leave handlers ignore sender and e, so calling them with nulls fills the
                // flags and the hint labels.
                PwdTB_Leave(null, null);
                //如果验证通过 线程创建登录线程并直接登录
                if (UserFlag == true && PwdFlag == true)
                {
                    // The thread is started the same way as in LoginBtn_Click.
                    LoginThread = new Thread(new ThreadStart(Login));
                    LoginThread.IsBackground = true;
                    LoginThread.Start();
                }
            }
        }

        /// <summary>
        /// Checking auto-login forces save-password on. Unchecking it clears both flags and leaves
        /// the save-password box as it is.
        /// </summary>
        private void autoLoginChkB_CheckedChanged(object sender, EventArgs e)
        {
            //如果选中自动登录，记住密码勾选
            if (autoLoginChkB.Checked == true)
            {
                blsavepwd = true;
                blautologin = true;
                savePwdChkB.Checked = true;
            }
            else
            {
                blsavepwd = false;
                blautologin = false;
            }
        }
        /// <summary>
        /// Unchecking save-password also unchecks auto-login, which runs
        /// autoLoginChkB_CheckedChanged when that box was checked.
        /// </summary>
        private void savePwdChkB_CheckedChanged(object sender, EventArgs e)
        {
            if (savePwdChkB.Checked == true)
            {
                blsavepwd = true;
            }
            else
            {
                blsavepwd = false;
                autoLoginChkB.Checked = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread, so it calls HandlePanel directly instead of going through Invoke.
        /// </summary>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            //终止登录线程
            LoginThread.Abort();
            //如果用户已登录 客户端注销
            if (Client.IsLogin == true)
            {
                // This window's remote session may already be open if the abort came after its
                // server sign-in; before that, IsLogin may be another window's and there is none.
                frmclient._client?.Logout();
            }
            //将UI线程的progressBar归零
            progress1.Value = 0;
            //登录组件重新显示，等待设置消失
            HandlePanel(true, false);
        }

        /// <summary>
        /// Null or empty values are returned unchanged. Otherwise the UTF-8 bytes are encrypted
        /// with DPAPI for the current Windows user and stored as base64, so only that user can read
        /// them back.
        /// </summary>
        private static string ProtectPassword(string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
            {
                return pwd;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses ProtectPassword. A FormatException (the value is not base64) or a
        /// CryptographicException (the blob will not decrypt) returns the stored text unchanged.
        /// </summary>
        private static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return stored;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        /// <summary>
        /// Opens the instructions window as an MDI child of mainform.
        /// </summary>
        private void lblInstructions_Click(object sender, EventArgs e)
        {
            InstructionsForm instructions = new InstructionsForm();
            instructions.MdiParent = mainform;
            instructions.Show();
        }
    }
}
