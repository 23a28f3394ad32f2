/*
 * Keeps the SMTP settings for sensor reports and mails temperature and humidity readings, both on
 * a repeating interval and when a reading crosses the alarm limits. The loaders copy application
 * settings into the form's boxes, and the save button writes them back. On each interval tick,
 * RunThread either starts a worker in one of five slots or wakes one that is parked on its
 * ManualResetEvent, and each worker sends one report per wake-up. The alarm timer instead runs
 * CheckAlarm and, while an alarm is latched, sends on the UI thread through SendMail. A one-second
 * countdown timer drives the progress bar between sends.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

namespace TEMPerV21
{
    /// <summary>
    /// Worker threads and the UI thread share sentCount, failedCount, the form's text boxes and the
    /// main window's labels. Results from a worker reach the UI through Invoke or BeginInvoke on
    /// this form.
    /// </summary>
    public class Email : Form
    {
        /// <summary>
        /// Main window that supplies the reading labels for each report and the richTextBox_log
        /// that collects status lines. The constructor leaves it null. changeText checks for null,
        /// but the send, check and body-building methods read it without a check, so it must be
        /// assigned before any timer runs.
        /// </summary>
        public TEMPer temper;
        /// <summary>
        /// Instance validator, used only by checkemailfirstrun through CheckAddress. checkemail
        /// calls the static IsValidAddress instead.
        /// </summary>
        private EmailAddressValidator emailValidator;
        private System.Threading.Thread mailThread;
        /// <summary>
        /// Running total of successful sends from both SendEmailLoop and SendMail. It is only ever
        /// incremented, so the status label counts from the form's creation. It is paired with
        /// failedCount.
        /// </summary>
        private int sentCount;
        private int failedCount;
        /// <summary>
        /// Loop condition of SendEmailLoop. A worker tests it only at the top of each pass, so
        /// clearing it ends a parked worker the next time RunThread wakes it, before that worker
        /// sends again.
        /// </summary>
        public bool IsExists;
        /// <summary>
        /// Five worker slots. A slot's index doubles as its thread's Name and as the index of its
        /// event in allDone, so both arrays must keep the same length.
        /// </summary>
        public System.Threading.Thread[] EmailThread;
        /// <summary>
        /// One event per slot. A worker resets its own event at the start of a pass and waits on it
        /// at the end, so each Set from RunThread lets that slot send one more report.
        /// </summary>
        public System.Threading.ManualResetEvent[] allDone;
        /// <summary>
        /// Latched high-temperature alarm state, kept between CheckAlarm calls. Null means no
        /// reading has been checked yet, and the next call then sets it directly from maxAlart.
        /// </summary>
        public bool? HIsAlarm;
        /// <summary>
        /// Low-temperature counterpart of HIsAlarm, judged against minAlart and LHystereticTemp.
        /// </summary>
        public bool? LIsAlarm;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lb_sendTag;
        private System.Windows.Forms.GroupBox groupBox_Send;
        private System.Windows.Forms.TextBox textBox_pop3SmtpServer;
        private System.Windows.Forms.TextBox textBox_popSmtp;
        private System.Windows.Forms.ComboBox cbListProvider;
        private System.Windows.Forms.Label label_tname;
        private System.Windows.Forms.Label label_receiveEmail;
        private System.Windows.Forms.Label label_pop3SmtpServer;
        private System.Windows.Forms.Label label_popSmtpCompany;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Label label_receiveEMail2;
        private System.Windows.Forms.Label label_tname2;
        private System.Windows.Forms.TextBox textBox_title;
        private System.Windows.Forms.TextBox textBox_comName;
        private System.Windows.Forms.Label label_password;
        private System.Windows.Forms.TextBox textBox_TName;
        private System.Windows.Forms.TextBox textBox_toEmail2;
        private System.Windows.Forms.TextBox textBox_TName2;
        private System.Windows.Forms.TextBox textBox_toEmail;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.Label label_eMailAddress;
        private System.Windows.Forms.Label label_eMailUsername;
        private System.Windows.Forms.TextBox textBox_eMailUsername;
        private System.Windows.Forms.Button btEmailSetting;
        private System.Windows.Forms.Timer timerEmailSend;
        private System.Windows.Forms.GroupBox groupBox_checkbox_panel;
        private System.Windows.Forms.CheckBox checkBox_IntervalSendFlag;
        private System.Windows.Forms.CheckBox checkBox_AlarmSendFlag;
        private System.Windows.Forms.GroupBox groupBox_SendReceiver;
        private System.Windows.Forms.CheckBox EmailEnable;
        private System.Windows.Forms.GroupBox groupBox_t_panel;
        private System.Windows.Forms.GroupBox groupBox_timeValue;
        private System.Windows.Forms.HScrollBar hScrollBar_emailTimer;
        private System.Windows.Forms.TextBox textBox_timeValue;
        private System.Windows.Forms.TextBox textBox_timeUnit;
        private System.Windows.Forms.Timer timerEmailAlarm;
        private System.Windows.Forms.ProgressBar progressBar_time;
        private System.Windows.Forms.GroupBox groupBox_r_panel;
        private System.Windows.Forms.Label label_remainSendSecond;
        private System.Windows.Forms.Timer timerEmailCountdown;
        private System.Windows.Forms.Label label_timerValue;
        private System.Windows.Forms.Label label_log;
        private System.Windows.Forms.Label label_timerString;
        private System.Windows.Forms.Label label_e;
        private System.Windows.Forms.TextBox textBox_port;
        private System.Windows.Forms.Label label_port;
        private System.Windows.Forms.TextBox textBox_eUserName;
        private System.Windows.Forms.Label label_userName;

        /// <summary>
        /// Builds the status text from the two counters: the sent count, two spaces, "member, ",
        /// then the total number of attempts. Example: 3 sent and 1 failed shows "3  member, 4". A
        /// non-empty errormsg is appended to the main window's log. An empty one, as after a
        /// successful send, leaves the log alone. The send methods call this through Invoke, which
        /// runs it on the UI thread.
        /// </summary>
        public void changeText(Label lblTxt, int sentReports, int failedReports, string errormsg)
        {
            lblTxt.Text = Convert.ToString(sentReports) + "  member, " + Convert.ToString(sentReports + failedReports);
            if (errormsg != "")
            {
                if (this.temper != null)
                {
                    this.temper.richTextBox_log.AppendText(errormsg);
                }
            }
        }

        /// <summary>
        /// Target of the ChangContrl delegate, which lets a worker thread untick a check box
        /// through BeginInvoke. Setting Checked raises the box's CheckedChanged handler when the
        /// value changes. That handler is what stops the matching timer and re-enables the other
        /// controls.
        /// </summary>
        public void ChangCh(CheckBox ch, bool bl)
        {
            ch.Checked = bl;
        }

        /// <summary>
        /// The two arrays start full of nulls. RunThread treats a null slot like a stopped one and
        /// fills it on demand. InitializeComponent runs last, after every field has its starting
        /// value.
        /// </summary>
        public Email()
        {
            this.temper = null;
            this.emailValidator = new EmailAddressValidator();
            this.mailThread = null;
            this.sentCount = 0;
            this.failedCount = 0;
            this.IsExists = true;
            this.EmailThread = new System.Threading.Thread[5];
            this.allDone = new System.Threading.ManualResetEvent[5];
            this.components = null;
            this.InitializeComponent();
        }

        /// <summary>
        /// Body of each pooled worker. One pass reads the saved sender and recipients, plus the
        /// port, SMTP user name and password from the form. It then sends one report, reports the
        /// outcome to the UI thread and parks on its slot's event. A sender address that
        /// MailAddress rejects stops the interval and alarm timers and ends this thread. Any SMTP
        /// or other failure is only counted and logged, and the loop carries on.
        /// </summary>
        public void SendEmailLoop()
        {
            while (this.IsExists)
            {
                // This method works only on threads that RunThread started. A null or non-numeric
                // thread name makes Convert.ToInt32 throw here.
                int currId = Convert.ToInt32(Thread.CurrentThread.Name);
                // Clearing the event first means the WaitOne in the finally block blocks until
                // RunThread sets this slot again after this pass.
                this.allDone[currId].Reset();
                MailMessage message = new MailMessage();
                // The sender is built from saved settings: the saved user name, an "@" and the
                // saved domain. Port, SMTP login and password are read from the boxes instead. So
                // unsaved edits to the login take effect on the next send, but unsaved edits to
                // the sender do not.
                string str = TEMPerHUM.Properties.Settings.Default.fromemail + '@' + TEMPerHUM.Properties.Settings.Default.mailpop3smtp;
                // Convert.ToInt32 sits outside the try block, so a non-numeric port would throw on
                // this thread. timerEmailSend_Tick runs checkemail(0), which rejects such a port,
                // before RunThread starts or wakes a worker.
                int portNumber = Convert.ToInt32(this.textBox_port.Text);
                string userName = this.textBox_eUserName.Text;
                string fromemailpassword = this.textBox_password.Text;
                try
                {
                    // MailAddress throws FormatException for a string it cannot parse, for example
                    // when the saved user name is empty and the address starts with "@".
                    message.From = new MailAddress(str);
                }
                catch (Exception)
                {
                    // The timers are switched off here, and the check boxes are unticked later on
                    // the UI thread through BeginInvoke. The box handlers then put the other
                    // controls back into their enabled state.
                    ChangContrl method = new ChangContrl(this.ChangCh);
                    if (this.timerEmailAlarm.Enabled)
                    {
                        this.timerEmailAlarm.Enabled = false;
                        base.BeginInvoke(method, this.checkBox_AlarmSendFlag, false);
                    }
                    if (this.timerEmailSend.Enabled)
                    {
                        this.timerEmailSend.Enabled = false;
                        base.BeginInvoke(method, this.checkBox_IntervalSendFlag, false);
                    }
                    this.timerEmailCountdown.Enabled = false;
                    // A utils value of 1 selects the Chinese text in these messages; any other
                    // value selects English.
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        MessageBox.Show("郵件格式不正確!");
                    }
                    else
                    {
                        MessageBox.Show("E-mail not Format!");
                    }
                    if (this.mailThread != null)
                    {
                        this.mailThread.Abort();
                    }
                    // Returning ends the loop for good, so the thread stops and its slot reads
                    // Stopped. The next RunThread call that reaches this slot replaces both the
                    // thread and its event.
                    return;
                }
                // When both recipients are set, they go to To.Add as one comma-separated string,
                // which MailAddressCollection splits into two addresses. When neither is set, To
                // stays empty and Send fails. The general catch below counts that as a failure.
                if ((((TEMPerHUM.Properties.Settings.Default.toemail != "") && (TEMPerHUM.Properties.Settings.Default.toemail != null)) && (TEMPerHUM.Properties.Settings.Default.toemail2 != "")) && (TEMPerHUM.Properties.Settings.Default.toemail2 != null))
                {
                    string addresses = TEMPerHUM.Properties.Settings.Default.toemail + "," + TEMPerHUM.Properties.Settings.Default.toemail2;
                    message.To.Add(addresses);
                }
                else
                {
                    if ((TEMPerHUM.Properties.Settings.Default.toemail != "") && (TEMPerHUM.Properties.Settings.Default.toemail != null))
                    {
                        message.To.Add(TEMPerHUM.Properties.Settings.Default.toemail);
                    }
                    if ((TEMPerHUM.Properties.Settings.Default.toemail2 != "") && (TEMPerHUM.Properties.Settings.Default.toemail2 != null))
                    {
                        message.To.Add(TEMPerHUM.Properties.Settings.Default.toemail2);
                    }
                }
                // The subject is "[TEMPer] ", then the main window's current temperature label
                // text, ", ", the current humidity label text, two spaces, and the saved sender
                // name.
                message.Subject = string.Concat("[TEMPer] ", this.temper.lb_currentTemper.Text, ", ", this.temper.lb_currentHUM.Text, "  ", TEMPerHUM.Properties.Settings.Default.sendName);
                message.Body = this.sendMessageToEmail();
                // A new client is made for each pass and released in the finally block together
                // with the message, so nothing from one send is reused by the next.
                SmtpClient client = new SmtpClient();
                client.Host = TEMPerHUM.Properties.Settings.Default.popsmtp;
                client.Port = portNumber;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Port 587 (mail submission) takes STARTTLS before the login; a relay on another
                // port, such as one on this machine, may offer no TLS.
                client.EnableSsl = portNumber == 587;
                // It stays empty when Send succeeds, which tells changeText to add nothing to the
                // log.
                string errorMessage = "";
                try
                {
                    // The login used is the SMTP user name and password of the form.
                    client.Credentials = new NetworkCredential(userName, fromemailpassword);
                    // The callback is set again before every send. It accepts a certificate only
                    // when SslPolicyErrors is None. So with EnableSsl on, a name mismatch or an
                    // untrusted chain makes Send throw, and the catches below handle it.
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(Email.ValidateServerCertificate);
                    client.Send(message);
                    // The success and failure counters are shared by all worker threads and the
                    // alarm path, so they are counted atomically. They feed the status label
                    // through changeText.
                    Interlocked.Increment(ref this.sentCount);
                }
                catch (SmtpException exception)
                {
                    // With no inner exception, the null first element adds nothing in
                    // string.Concat. The log line is then the SMTP message between
                    // ",....[SmtpException]" and ",SmtpException......\n".
                    Interlocked.Increment(ref this.failedCount);
                    object[] objArray3 = new object[] { exception.InnerException, ",....[SmtpException]", exception.Message, ",SmtpException......\n" };
                    errorMessage = string.Concat(objArray3);
                }
                catch (Exception exception2)
                {
                    // Any other failure lands here and is counted the same way, such as the error
                    // Send raises when no recipient was added.
                    object[] objArray4 = new object[] { exception2.InnerException, ",....[Exception]", exception2.Message, "Exception!!......\n" };
                    errorMessage = string.Concat(objArray4);
                    Interlocked.Increment(ref this.failedCount);
                }
                finally
                {
                    changeUIValue method = new changeUIValue(this.changeText);
                    // Invoke waits until the UI thread has run changeText. The counters are read
                    // when the arguments are built, so they may already include a send finished by
                    // another worker.
                    base.Invoke(method, this.lb_sendTag, this.sentCount, this.failedCount, errorMessage);
                    message.Dispose();
                    client.Dispose();
                    // Parks the thread in WaitSleepJoin, the state RunThread looks for before it
                    // sets this slot's event.
                    this.allDone[currId].WaitOne();
                }
            }
        }

        /// <summary>
        /// Builds the same report under the same rules as one pass of SendEmailLoop, but runs to
        /// completion on the caller's thread with no pool slot. The alarm timer calls it once per
        /// tick while CheckAlarm reports an alarm.
        /// </summary>
        public void SendMail()
        {
            // Single-shot send used by the alarm timer on the UI thread. It builds the same report
            // as SendEmailLoop but does not loop or wait on an event.
            MailMessage message = new MailMessage();
            string str = TEMPerHUM.Properties.Settings.Default.fromemail + "@" + TEMPerHUM.Properties.Settings.Default.mailpop3smtp;
            // The port is parsed before the try, as in the loop. timerEmailAlarm_Tick runs
            // checkemail(0) first, so a non-numeric port does not reach here from that path.
            int portNumber = Convert.ToInt32(this.textBox_port.Text);
            string userName = this.textBox_eUserName.Text;
            string fromemailpassword = this.textBox_password.Text;
            try
            {
                message.From = new MailAddress(str);
            }
            catch (Exception)
            {
                // On the UI thread, BeginInvoke only queues the uncheck, so the boxes change after
                // the current tick handler returns.
                ChangContrl method = new ChangContrl(this.ChangCh);
                if (this.timerEmailAlarm.Enabled)
                {
                    this.timerEmailAlarm.Enabled = false;
                    base.BeginInvoke(method, this.checkBox_AlarmSendFlag, false);
                }
                if (this.timerEmailSend.Enabled)
                {
                    this.timerEmailSend.Enabled = false;
                    base.BeginInvoke(method, this.checkBox_IntervalSendFlag, false);
                }
                this.timerEmailCountdown.Enabled = false;
                if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                {
                    MessageBox.Show("郵件格式不正確!");
                }
                else
                {
                    MessageBox.Show("E-mail not Format!");
                }
                if (this.mailThread != null)
                {
                    this.mailThread.Abort();
                }
                return;
            }
            // Recipients are chosen with the same rules as SendEmailLoop: both joined with a comma,
            // or whichever single one is set.
            if ((((TEMPerHUM.Properties.Settings.Default.toemail != "") && (TEMPerHUM.Properties.Settings.Default.toemail != null)) && (TEMPerHUM.Properties.Settings.Default.toemail2 != "")) && (TEMPerHUM.Properties.Settings.Default.toemail2 != null))
            {
                string addresses = TEMPerHUM.Properties.Settings.Default.toemail + "," + TEMPerHUM.Properties.Settings.Default.toemail2;
                message.To.Add(addresses);
            }
            else
            {
                if ((TEMPerHUM.Properties.Settings.Default.toemail != "") && (TEMPerHUM.Properties.Settings.Default.toemail != null))
                {
                    message.To.Add(TEMPerHUM.Properties.Settings.Default.toemail);
                }
                if ((TEMPerHUM.Properties.Settings.Default.toemail2 != "") && (TEMPerHUM.Properties.Settings.Default.toemail2 != null))
                {
                    message.To.Add(TEMPerHUM.Properties.Settings.Default.toemail2);
                }
            }
            message.Subject = string.Concat("[TEMPer] ", this.temper.lb_currentTemper.Text, ", ", this.temper.lb_currentHUM.Text, "  ", TEMPerHUM.Properties.Settings.Default.sendName);
            message.Body = this.sendMessageToEmail();
            SmtpClient client = new SmtpClient();
            client.Host = TEMPerHUM.Properties.Settings.Default.popsmtp;
            client.Port = portNumber;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.EnableSsl = portNumber == 587;
            string errorMessage = "";
            try
            {
                client.Credentials = new NetworkCredential(userName, fromemailpassword);
                // Replaces the process-wide certificate callback. The rule is the same as in
                // SendEmailLoop: only a certificate with no policy errors is accepted.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(Email.ValidateMailServerCertificate);
                // Send blocks the UI thread until the SMTP exchange finishes or fails, so the form
                // does not repaint or react in the meantime.
                client.Send(message);
                Interlocked.Increment(ref this.sentCount);
            }
            catch (SmtpException exception)
            {
                Interlocked.Increment(ref this.failedCount);
                object[] objArray3 = new object[] { exception.InnerException, ",....[SmtpException]", exception.Message, ",SmtpException......\n" };
                errorMessage = string.Concat(objArray3);
            }
            catch (Exception exception2)
            {
                object[] objArray4 = new object[] { exception2.InnerException, ",....[Exception]", exception2.Message, "Exception!!......\n" };
                errorMessage = string.Concat(objArray4);
                Interlocked.Increment(ref this.failedCount);
            }
            finally
            {
                changeUIValue method = new changeUIValue(this.changeText);
                // Invoke called from the UI thread runs changeText at once, before the message and
                // client are disposed.
                base.Invoke(method, this.lb_sendTag, this.sentCount, this.failedCount, errorMessage);
                message.Dispose();
                client.Dispose();
            }
        }

        public string sendMessageToEmail()
        {
            // The report body is the text in textBox_title, the sensor time, then temperature and
            // humidity, each with three values in brackets, then the dew point. The bracketed
            // values are separated by ideographic spaces (U+3000). str2 is empty on both branches
            // of isCF, so the body ends with blank lines.
            string str2 = "";
            if (TEMPerHUM.Properties.Settings.Default.isCF)
            {
                str2 = "";
            }
            else
            {
                str2 = "";
            }
            string[] parts = new string[] { this.textBox_title.Text, "\r\n\r\n[", TEMPer.vsensor.Time, "]\r\n", this.temper.lb_currentTemper.Text, " (", this.temper.lb_maxTemper.Text, 
                "\u3000", this.temper.lb_minTemper.Text, "\u3000", this.temper.lb_avgTemper.Text, ")\r\n", this.temper.lb_currentHUM.Text, " (", this.temper.lb_maxHUM.Text, "\u3000", this.temper.lb_minHUM.Text, 
                "\u3000", this.temper.lb_avgHUM.Text, ")\r\nDew Point:  ", this.temper.lb_dew.Text, "\r\n", str2, "\r\n\r\n"
             };
            return string.Concat(parts);
        }

        private void btEmailSetting_Click(object sender, EventArgs e)
        {
            // Settings are saved only when the basic fields are filled in and the port is a
            // number. A failed field check has already turned e-mail off and cleared the check
            // boxes.
            if (checkemailfirstrun() && int.TryParse(this.textBox_port.Text, out _))
            {
                // The boxes are trimmed before saving, except EmailUserName below, which is stored
                // exactly as typed.
                TEMPerHUM.Properties.Settings.Default.fromemail = this.textBox_eMailUsername.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.fromemailpassword = this.textBox_password.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.toemail2 = this.textBox_toEmail2.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.toemail = this.textBox_toEmail.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.mailpop3smtp = this.textBox_pop3SmtpServer.Text.Trim();
                // receiverName takes textBox_TName2, and receiverName2 takes textBox_TName.
                // initemail and both loaders read them back in the same crossed way, so each box
                // gets its own value again.
                TEMPerHUM.Properties.Settings.Default.receiverName = this.textBox_TName2.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.receiverName2 = this.textBox_TName.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.sendName = this.textBox_comName.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.popsmtp = this.textBox_popSmtp.Text.Trim();
                TEMPerHUM.Properties.Settings.Default.EmailUserName = this.textBox_eUserName.Text;
                // The port box holds an integer, as checked above.
                TEMPerHUM.Properties.Settings.Default.SmtpPort = Convert.ToInt32(this.textBox_port.Text);
                TEMPerHUM.Properties.Settings.Default.Email_1by1Flag = this.checkBox_IntervalSendFlag.Checked;
                TEMPerHUM.Properties.Settings.Default.Email_AlarmFlag = this.checkBox_AlarmSendFlag.Checked;
                TEMPerHUM.Properties.Settings.Default.Email_enableFlag = this.EmailEnable.Checked;
                // The raw scroll position is stored, not seconds. hScrollBarTimeNow and
                // hScrollBarTimeChange turn it into a time.
                TEMPerHUM.Properties.Settings.Default.Email_hScrollBar = this.hScrollBar_emailTimer.Value;
                // Save persists the user-scoped settings changed above. The check-box flags saved
                // here are the ones LoadForm and Email_Load restore.
                TEMPerHUM.Properties.Settings.Default.Save();
                TEMPerHUM.Properties.Settings.Default.Save();
                if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                {
                    MessageBox.Show("電郵登錄成功！");
                }
                else
                {
                    MessageBox.Show("Register E-Mail success!");
                }
                return;
            }
            if (TEMPerHUM.Properties.Settings.Default.utils == 1)
            {
                MessageBox.Show("電郵登錄失敗！");
            }
            else
            {
                MessageBox.Show("Register E-Mail failed!");
            }
        }

        /// <summary>
        /// Fills nine of the boxes from settings. The SMTP user name, port, flags and scroll bar
        /// are left to LoadForm and Email_Load, which call this first and then set those.
        /// </summary>
        public void initemail()
        {
            this.textBox_eMailUsername.Text = TEMPerHUM.Properties.Settings.Default.fromemail;
            this.textBox_password.Text = TEMPerHUM.Properties.Settings.Default.fromemailpassword;
            this.textBox_toEmail.Text = TEMPerHUM.Properties.Settings.Default.toemail;
            this.textBox_toEmail2.Text = TEMPerHUM.Properties.Settings.Default.toemail2;
            this.textBox_pop3SmtpServer.Text = TEMPerHUM.Properties.Settings.Default.mailpop3smtp;
            this.textBox_TName2.Text = TEMPerHUM.Properties.Settings.Default.receiverName;
            this.textBox_TName.Text = TEMPerHUM.Properties.Settings.Default.receiverName2;
            this.textBox_popSmtp.Text = TEMPerHUM.Properties.Settings.Default.popsmtp;
            this.textBox_comName.Text = TEMPerHUM.Properties.Settings.Default.sendName;
        }

        /// <summary>
        /// The flag ends up true on both branches. What the call to checkemailfirstrun adds is its
        /// side effects: on incomplete fields it logs a line, stops the timers and unticks the
        /// boxes.
        /// </summary>
        private void SetAlarmSentFlag(object sender, EventArgs e)
        {
            if (checkemailfirstrun())
            {
                GlobalV.EmailFlag.EmailAlarmSentFlag = true;
            }
            else
            {
                GlobalV.EmailFlag.EmailAlarmSentFlag = true;
            }
        }

        /// <summary>
        /// Same pattern as SetAlarmSentFlag, for the interval flag in GlobalV.
        /// </summary>
        private void SetIntervalSendFlag(object sender, EventArgs e)
        {
            if (checkemailfirstrun())
            {
                GlobalV.EmailFlag.EmailIntervalSendFlag = true;
            }
            else
            {
                GlobalV.EmailFlag.EmailIntervalSendFlag = true;
            }
        }

        private void cbListProvider_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Presets are picked by position. The case numbers must match the order of the five
            // items loaded from resources into cbListProvider. An index of -1, or any other index not
            // listed, leaves the boxes unchanged.
            switch (this.cbListProvider.SelectedIndex)
            {
                case 0:
                    this.textBox_popSmtp.Text = "smtp.gmail.com";
                    this.textBox_pop3SmtpServer.Text = "mail.google.com";
                    this.textBox_port.Text = "587";
                    break;

                case 1:
                    this.textBox_popSmtp.Text = "smtp.ymail.com";
                    this.textBox_pop3SmtpServer.Text = "mail.yahoo.com";
                    this.textBox_port.Text = "587";
                    break;

                case 2:
                    this.textBox_popSmtp.Text = "smtp.view.sina.com";
                    this.textBox_pop3SmtpServer.Text = "mail.sina.com";
                    this.textBox_port.Text = "587";
                    break;

                case 3:
                    this.textBox_popSmtp.Text = "smtp.mail.163.com";
                    this.textBox_pop3SmtpServer.Text = "mail.163.com";
                    // The send methods turn on EnableSsl only for port 587. So the presets that
                    // set 25 or 465 send with EnableSsl off.
                    this.textBox_port.Text = "25";
                    break;

                case 4:
                    this.textBox_popSmtp.Text = "smtp.eyou.net";
                    this.textBox_pop3SmtpServer.Text = "pop3.eyou.net";
                    this.textBox_port.Text = "465";
                    break;
            }
        }

        /// <summary>
        /// Public loader that refreshes every box and restarts the timers from the saved settings.
        /// Each check-box assignment raises its CheckedChanged handler when the value changes. So
        /// restoring the interval flag already starts timerEmailSend and the countdown through
        /// EnabledEmail1by1. Unlike Email_Load, it does not set groupBox_checkbox_panel.Enabled.
        /// </summary>
        public void LoadForm(object sender, EventArgs e)
        {
            this.initemail();
            this.textBox_eMailUsername.Text = TEMPerHUM.Properties.Settings.Default.fromemail;
            this.textBox_password.Text = TEMPerHUM.Properties.Settings.Default.fromemailpassword;
            this.textBox_toEmail.Text = TEMPerHUM.Properties.Settings.Default.toemail;
            this.textBox_toEmail2.Text = TEMPerHUM.Properties.Settings.Default.toemail2;
            this.textBox_pop3SmtpServer.Text = TEMPerHUM.Properties.Settings.Default.mailpop3smtp;
            this.textBox_TName2.Text = TEMPerHUM.Properties.Settings.Default.receiverName;
            this.textBox_TName.Text = TEMPerHUM.Properties.Settings.Default.receiverName2;
            this.textBox_popSmtp.Text = TEMPerHUM.Properties.Settings.Default.popsmtp;
            this.textBox_comName.Text = TEMPerHUM.Properties.Settings.Default.sendName;
            this.textBox_eUserName.Text = TEMPerHUM.Properties.Settings.Default.EmailUserName;
            this.textBox_port.Text = TEMPerHUM.Properties.Settings.Default.SmtpPort.ToString();
            this.EmailEnable.Checked = TEMPerHUM.Properties.Settings.Default.Email_enableFlag;
            this.checkBox_IntervalSendFlag.Checked = TEMPerHUM.Properties.Settings.Default.Email_1by1Flag;
            // Assigning Value does not raise Scroll, so hScrollBarTimeChange is called by hand to
            // update the interval and labels. A saved value outside the bar's range of 1 to 180
            // makes this assignment throw ArgumentOutOfRangeException.
            this.hScrollBar_emailTimer.Value = TEMPerHUM.Properties.Settings.Default.Email_hScrollBar;
            this.hScrollBarTimeChange();
            // After hScrollBarTimeChange, so that the alarm timer takes the restored interval.
            this.checkBox_AlarmSendFlag.Checked = TEMPerHUM.Properties.Settings.Default.Email_AlarmFlag;
            // Maximum is set before Value so that the value fits the bar's range. Both come from
            // the saved scroll position through hScrollBarTimeNow; for example, 61 gives 120
            // seconds.
            this.progressBar_time.Maximum = this.hScrollBarTimeNow();
            this.progressBar_time.Value = this.hScrollBarTimeNow();
            this.hScrollBar_emailTimer.Value = TEMPerHUM.Properties.Settings.Default.Email_hScrollBar;
            // The countdown starts at the whole interval in seconds.
            this.progressBar_time.Value = this.hScrollBarTimeNow();
            this.label_remainSendSecond.Text = Convert.ToString(this.hScrollBarTimeNow());
            // Final pass over the saved flags. With complete fields, the timers follow
            // Email_AlarmFlag and Email_1by1Flag. Otherwise everything is switched off and
            // unticked.
            if (checkemailfirstrun())
            {
                if (TEMPerHUM.Properties.Settings.Default.Email_AlarmFlag)
                {
                    this.checkBox_AlarmSendFlag.Checked = true;
                    this.timerEmailAlarm.Enabled = true;
                }
                else
                {
                    this.timerEmailAlarm.Enabled = false;
                }
                if (TEMPerHUM.Properties.Settings.Default.Email_1by1Flag)
                {
                    this.timerEmailSend.Enabled = true;
                    this.checkBox_IntervalSendFlag.Checked = true;
                }
                else
                {
                    this.timerEmailSend.Enabled = false;
                }
            }
            else
            {
                this.timerEmailSend.Enabled = false;
                this.timerEmailAlarm.Enabled = false;
                this.checkBox_IntervalSendFlag.Checked = false;
                this.checkBox_AlarmSendFlag.Checked = false;
                this.EmailEnable.Checked = false;
            }
        }

        /// <summary>
        /// Load handler, run before the form is first shown. It mirrors LoadForm, but it computes
        /// the countdown from label_timerValue. It also enables or disables the check-box panel to
        /// match EmailEnable.
        /// </summary>
        private void Email_Load(object sender, EventArgs e)
        {
            this.initemail();
            this.textBox_eMailUsername.Text = TEMPerHUM.Properties.Settings.Default.fromemail;
            this.textBox_password.Text = TEMPerHUM.Properties.Settings.Default.fromemailpassword;
            this.textBox_toEmail.Text = TEMPerHUM.Properties.Settings.Default.toemail;
            this.textBox_toEmail2.Text = TEMPerHUM.Properties.Settings.Default.toemail2;
            this.textBox_pop3SmtpServer.Text = TEMPerHUM.Properties.Settings.Default.mailpop3smtp;
            this.textBox_TName2.Text = TEMPerHUM.Properties.Settings.Default.receiverName;
            this.textBox_TName.Text = TEMPerHUM.Properties.Settings.Default.receiverName2;
            this.textBox_popSmtp.Text = TEMPerHUM.Properties.Settings.Default.popsmtp;
            this.textBox_comName.Text = TEMPerHUM.Properties.Settings.Default.sendName;
            // Like LoadForm, this path also restores the SMTP user name and port, so either gives
            // a complete set of fields.
            this.textBox_eUserName.Text = TEMPerHUM.Properties.Settings.Default.EmailUserName;
            this.textBox_port.Text = TEMPerHUM.Properties.Settings.Default.SmtpPort.ToString();
            this.EmailEnable.Checked = TEMPerHUM.Properties.Settings.Default.Email_enableFlag;
            this.hScrollBar_emailTimer.Value = TEMPerHUM.Properties.Settings.Default.Email_hScrollBar;
            this.hScrollBarTimeChange();
            this.hScrollBar_emailTimer.Value = TEMPerHUM.Properties.Settings.Default.Email_hScrollBar;
            // label_timerValue holds the interval in milliseconds as text, set by
            // hScrollBarTimeChange just above. Dividing by 1000 gives seconds; for example,
            // "300000" becomes 300.
            this.label_remainSendSecond.Text = (Convert.ToInt32(this.label_timerValue.Text) / 0x3e8).ToString();
            this.progressBar_time.Maximum = Convert.ToInt32(this.label_remainSendSecond.Text);
            this.progressBar_time.Value = Convert.ToInt32(this.label_remainSendSecond.Text);
            // The panel holding the interval and alarm boxes is usable only while e-mail is
            // enabled.
            if (this.EmailEnable.Checked)
            {
                this.groupBox_checkbox_panel.Enabled = true;
            }
            else
            {
                this.groupBox_checkbox_panel.Enabled = false;
            }
            if (checkemailfirstrun())
            {
                if (TEMPerHUM.Properties.Settings.Default.Email_AlarmFlag)
                {
                    this.checkBox_AlarmSendFlag.Checked = true;
                    this.timerEmailAlarm.Enabled = true;
                }
                else
                {
                    this.timerEmailAlarm.Enabled = false;
                }
                if (TEMPerHUM.Properties.Settings.Default.Email_1by1Flag)
                {
                    this.timerEmailSend.Enabled = true;
                    this.checkBox_IntervalSendFlag.Checked = true;
                }
                else
                {
                    this.timerEmailSend.Enabled = false;
                }
            }
            else
            {
                this.timerEmailSend.Enabled = false;
                this.timerEmailAlarm.Enabled = false;
                this.checkBox_IntervalSendFlag.Checked = false;
                this.checkBox_AlarmSendFlag.Checked = false;
                this.EmailEnable.Checked = false;
            }
        }

        /// <summary>
        /// Handles both states of the interval box. When checked, the alarm box and scroll bar lock
        /// and the flag is set in memory, not saved. The progress bar fills to the interval in
        /// seconds, and both the send and countdown timers run. An alarm box that was ticked is
        /// cleared, so the two send modes are kept apart here. When unchecked, the scroll bar and
        /// alarm box unlock and both timers stop.
        /// </summary>
        public void EnabledEmail1by1()
        {
            // Refreshes the remaining-seconds label from the interval text before either branch
            // runs; for example, "60000" gives 60.
            this.label_remainSendSecond.Text = (Convert.ToInt32(this.label_timerValue.Text) / 0x3e8).ToString();
            if (this.checkBox_IntervalSendFlag.Checked)
            {
                this.checkBox_AlarmSendFlag.Enabled = false;
                this.hScrollBar_emailTimer.Enabled = false;
                TEMPerHUM.Properties.Settings.Default.Email_1by1Flag = true;
                // Interval is in milliseconds. A five-minute interval of 300000 gives a bar of 300
                // steps, one per countdown tick. Maximum comes first so that Value fits.
                this.progressBar_time.Maximum = this.timerEmailSend.Interval / 0x3e8;
                this.progressBar_time.Value = this.timerEmailSend.Interval / 0x3e8;
                this.timerEmailSend.Enabled = true;
                this.timerEmailCountdown.Enabled = true;
                this.timerEmailCountdown.Start();
                if (this.checkBox_AlarmSendFlag.Checked)
                {
                    // Clearing the alarm box raises its CheckedChanged handler, which also stops
                    // the alarm timer.
                    this.checkBox_AlarmSendFlag.Checked = false;
                    this.timerEmailAlarm.Enabled = false;
                    TEMPerHUM.Properties.Settings.Default.Email_AlarmFlag = false;
                }
            }
            else
            {
                this.hScrollBar_emailTimer.Enabled = true;
                TEMPerHUM.Properties.Settings.Default.Email_1by1Flag = false;
                this.timerEmailCountdown.Enabled = false;
                this.timerEmailSend.Enabled = false;
                this.checkBox_AlarmSendFlag.Enabled = true;
            }
        }

        private void checkBox_IntervalSendFlag_CheckedChanged(object sender, EventArgs e)
        {
            this.EnabledEmail1by1();
        }

        /// <summary>
        /// Closing only hides the form and cancels the close. The same instance, its timers and its
        /// worker threads stay alive, and the form can be shown again.
        /// </summary>
        private void Email_FormClosing(object sender, FormClosingEventArgs e)
        {
            base.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Checks the form's fields in a fixed order and stops at the first failure. The order is:
        /// domain, SMTP server, port present, port numeric, SMTP user name, sender and password,
        /// sender address shape, at least one recipient, then each recipient's shape. Mode 0
        /// reports through a message box on its own thread; any other mode appends a line to the
        /// main window's log. Most failures also stop the three timers. The port and SMTP user-name
        /// failures leave the timers to the caller.
        /// </summary>
        public bool checkemail(int mode)
        {
            string str;
            int num;
            bool isValid;
            // textBox_pop3SmtpServer is the part after "@" in the sender address, not the server
            // the mail goes to. textBox_popSmtp, checked next, is the SMTP host.
            if (this.textBox_pop3SmtpServer.Text == "")
            {
                if (this.timerEmailSend.Enabled)
                {
                    this.timerEmailSend.Enabled = false;
                }
                if (this.timerEmailAlarm.Enabled)
                {
                    this.timerEmailAlarm.Enabled = false;
                }
                if (this.timerEmailCountdown.Enabled)
                {
                    this.timerEmailCountdown.Enabled = false;
                }
                this.textBox_pop3SmtpServer.SelectAll();
                if (mode == 0)
                {
                    str = "";
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        str = "郵件地址不可空白!";
                    }
                    else
                    {
                        str = "E-MailAddress not be blank!";
                    }
                    this.StartShow(str);
                }
                else
                {
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        this.temper.richTextBox_log.AppendText("郵件發送地址不可空白...Email無開啟。\n");
                    }
                    else
                    {
                        this.temper.richTextBox_log.AppendText("E-Mail address not be blank...Email not open.\n");
                    }
                }
                isValid = false;
            }
            else if (this.textBox_popSmtp.Text == "")
            {
                if (this.timerEmailSend.Enabled)
                {
                    this.timerEmailSend.Enabled = false;
                }
                if (this.timerEmailAlarm.Enabled)
                {
                    this.timerEmailAlarm.Enabled = false;
                }
                if (this.timerEmailCountdown.Enabled)
                {
                    this.timerEmailCountdown.Enabled = false;
                }
                this.textBox_popSmtp.SelectAll();
                if (mode == 0)
                {
                    str = "";
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        str = "POP3/SMTP伺服器不可空白!";
                    }
                    else
                    {
                        str = "POP3/SMTP Server not be blank!";
                    }
                    this.StartShow(str);
                }
                else
                {
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        this.temper.richTextBox_log.AppendText("POP3/SMTP伺服器不可空白...Email無開啟\n");
                    }
                    else
                    {
                        this.temper.richTextBox_log.AppendText("POP3/SMTP Server not be blank ...Email not open.\n");
                    }
                }
                isValid = false;
            }
            else if ((this.textBox_port.Text == "") || (this.textBox_port.Text == null))
            {
                if (mode == 0)
                {
                    str = "";
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        str = "埠號碼不可空白!";
                    }
                    else
                    {
                        str = "Port not be blank!";
                    }
                    this.StartShow(str);
                }
                else
                {
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        this.temper.richTextBox_log.AppendText("埠號碼不可空白...Email無開啟\n");
                    }
                    else
                    {
                        this.temper.richTextBox_log.AppendText("Port not be blank...Email not open.\n");
                    }
                }
                isValid = false;
            }
            else
            {
                num = 0;
                // This step only checks that the text parses as an int, so values such as 0 or
                // 70000 pass.
                if (!int.TryParse(this.textBox_port.Text, out num))
                {
                    this.textBox_port.Focus();
                    this.textBox_port.SelectAll();
                    if (mode == 0)
                    {
                        str = "";
                        if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                        {
                            str = "埠號碼格式必須為數字!";
                        }
                        else
                        {
                            str = "Port Format must be number!";
                        }
                        this.StartShow(str);
                    }
                    else
                    {
                        if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                        {
                            this.temper.richTextBox_log.AppendText("埠號碼格式必須為數字...Email無開啟\n");
                        }
                        else
                        {
                            this.temper.richTextBox_log.AppendText("Port Format must be number ...Email not open.\n");
                        }
                    }
                    isValid = false;
                }
                else if ((this.textBox_eUserName.Text == "") || (this.textBox_eUserName.Text == null))
                {
                    this.textBox_eUserName.Focus();
                    this.textBox_eUserName.SelectAll();
                    if (mode == 0)
                    {
                        str = "";
                        if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                        {
                            str = "密碼格式必須為數字!";
                        }
                        else
                        {
                            str = "Password Number!";
                        }
                        this.StartShow(str);
                    }
                    else
                    {
                        if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                        {
                            this.temper.richTextBox_log.AppendText("密碼不可空白...Email無開啟\n");
                        }
                        else
                        {
                            this.temper.richTextBox_log.AppendText("Password not be space........Email not open.\n");
                        }
                    }
                    isValid = false;
                }
                else if (((this.textBox_eMailUsername.Text.Trim() != "") && (this.textBox_password.Text.Trim() != "")) && (this.textBox_pop3SmtpServer.Text != ""))
                {
                    string email = this.textBox_eMailUsername.Text + "@" + this.textBox_pop3SmtpServer.Text;
                    if (!EmailAddressValidator.IsValidAddress(email))
                    {
                        if (this.timerEmailSend.Enabled)
                        {
                            this.timerEmailSend.Enabled = false;
                        }
                        if (this.timerEmailAlarm.Enabled)
                        {
                            this.timerEmailAlarm.Enabled = false;
                        }
                        if (this.timerEmailCountdown.Enabled)
                        {
                            this.timerEmailCountdown.Enabled = false;
                        }
                        this.textBox_eMailUsername.Focus();
                        if (mode == 0)
                        {
                            str = "";
                            if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                            {
                                str = "郵件格式不正確!\n";
                            }
                            else
                            {
                                str = "E-Mail not Format!\n";
                            }
                            this.StartShow(str);
                        }
                        else
                        {
                            if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                            {
                                this.temper.richTextBox_log.AppendText("郵件格式不正確...Email無開啟\n");
                            }
                            else
                            {
                                this.temper.richTextBox_log.AppendText("E-Mail not Format...........Email not open\n");
                            }
                        }
                        isValid = false;
                    }
                    else if ((this.textBox_toEmail.Text.Trim() == "") && (this.textBox_toEmail2.Text.Trim() == ""))
                    {
                        if (this.timerEmailSend.Enabled)
                        {
                            this.timerEmailSend.Enabled = false;
                        }
                        if (this.timerEmailAlarm.Enabled)
                        {
                            this.timerEmailAlarm.Enabled = false;
                        }
                        if (this.timerEmailCountdown.Enabled)
                        {
                            this.timerEmailCountdown.Enabled = false;
                        }
                        if (mode == 0)
                        {
                            str = "";
                            if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                            {
                                str = "電子郵件地址欄位空白填寫,請填至少一筆！";
                            }
                            else
                            {
                                str = "Email blank filling, please fill at least one strokes!";
                            }
                            this.StartShow(str);
                        }
                        else
                        {
                            if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                            {
                                this.temper.richTextBox_log.AppendText("Email格式不正確...Email無開啟\n");
                            }
                            else
                            {
                                this.temper.richTextBox_log.AppendText("email address not be blank...Email not open.\n");
                            }
                        }
                        isValid = false;
                    }
                    else
                    {
                        // Each non-blank recipient is checked on its own, and both checks run. Two
                        // failures give two messages and leave focus on the second box. A blank
                        // box counts as valid.
                        bool toEmailValid = true;
                        if (this.textBox_toEmail.Text.Trim() != "")
                        {
                            if (EmailAddressValidator.IsValidAddress(this.textBox_toEmail.Text))
                            {
                                toEmailValid = true;
                            }
                            else
                            {
                                toEmailValid = false;
                                this.textBox_toEmail.Focus();
                                this.textBox_toEmail.SelectAll();
                                if (this.timerEmailSend.Enabled)
                                {
                                    this.timerEmailSend.Enabled = false;
                                }
                                if (this.timerEmailAlarm.Enabled)
                                {
                                    this.timerEmailAlarm.Enabled = false;
                                }
                                if (this.timerEmailCountdown.Enabled)
                                {
                                    this.timerEmailCountdown.Enabled = false;
                                }
                                if (mode == 0)
                                {
                                    str = "";
                                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                                    {
                                        str = "接受郵件欄位格式不正確!";
                                    }
                                    else
                                    {
                                        str = "Receiving mail fields not correct format";
                                    }
                                    this.StartShow(str);
                                }
                                else
                                {
                                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                                    {
                                        this.temper.richTextBox_log.AppendText("接受郵件欄位格式不正確...Email無開啟.\n");
                                    }
                                    else
                                    {
                                        this.temper.richTextBox_log.AppendText("Receiving mail fields not correct format...Email not open.\n");
                                    }
                                }
                            }
                        }
                        bool toEmail2Valid = true;
                        if (this.textBox_toEmail2.Text.Trim() != "")
                        {
                            if (EmailAddressValidator.IsValidAddress(this.textBox_toEmail2.Text))
                            {
                                toEmail2Valid = true;
                            }
                            else
                            {
                                toEmail2Valid = false;
                                this.textBox_toEmail2.Focus();
                                this.textBox_toEmail2.SelectAll();
                                if (this.timerEmailSend.Enabled)
                                {
                                    this.timerEmailSend.Enabled = false;
                                }
                                if (this.timerEmailAlarm.Enabled)
                                {
                                    this.timerEmailAlarm.Enabled = false;
                                }
                                if (this.timerEmailCountdown.Enabled)
                                {
                                    this.timerEmailCountdown.Enabled = false;
                                }
                                if (mode == 0)
                                {
                                    str = "";
                                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                                    {
                                        str = "接受郵件(2)欄位格式不正確!";
                                    }
                                    else
                                    {
                                        str = "Receive Mail(2) fields format incorrect!";
                                    }
                                    this.StartShow(str);
                                }
                                else
                                {
                                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                                    {
                                        this.temper.richTextBox_log.AppendText("接受郵件(2)欄位格式不正確...Email無開啟.\n");
                                    }
                                    else
                                    {
                                        this.temper.richTextBox_log.AppendText("Receive Mail(2) fields format incorrect...Email not open.\n");
                                    }
                                }
                            }
                        }
                        // True only when neither filled recipient failed its check.
                        isValid = toEmailValid && toEmail2Valid;
                    }
                }
                else
                {
                    this.textBox_eMailUsername.Focus();
                    if (this.timerEmailSend.Enabled)
                    {
                        this.timerEmailSend.Enabled = false;
                    }
                    if (this.timerEmailAlarm.Enabled)
                    {
                        this.timerEmailAlarm.Enabled = false;
                    }
                    if (this.timerEmailCountdown.Enabled)
                    {
                        this.timerEmailCountdown.Enabled = false;
                    }
                    if (mode == 0)
                    {
                        str = "";
                        if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                        {
                            str = "電郵發送地址不可空白!";
                        }
                        else
                        {
                            str = "E-mail sending address can not be left blank!";
                        }
                        this.StartShow(str);
                    }
                    else
                    {
                        if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                        {
                            this.temper.richTextBox_log.AppendText("電郵發送地址不可空白...Email無開啟.\n");
                        }
                        else
                        {
                            this.temper.richTextBox_log.AppendText("E-mail sending address can not be left blank...Email not open.\n");
                        }
                    }
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Runs on the thread StartShow creates. MessageBox.Show blocks that thread, not the
        /// caller, until the box is dismissed.
        /// </summary>
        public void ShowText(object msg)
        {
            MessageBox.Show(msg.ToString());
        }

        public void StartShow(string msg)
        {
            // A new thread is made for each message and left as a foreground thread, so an open
            // message box keeps the process alive until it is closed.
            Thread showThread = new Thread(new ParameterizedThreadStart(this.ShowText));
            showThread.Start(msg);
        }

        /// <summary>
        /// Quick completeness check used by the loaders, the save button and the enable box. It
        /// requires five boxes to be non-empty without trimming, so spaces pass, and it does not
        /// include the port or SMTP user name. On failure it logs, stops the three timers, unticks
        /// the three boxes and returns false. Once the fields are present, the result is true
        /// whether or not CheckAddress accepts the first recipient. CheckAddress only decides
        /// whether the OK line is logged.
        /// </summary>
        private bool checkemailfirstrun()
        {
            bool flag2;
            try
            {
                bool flag = ((((this.textBox_eMailUsername.Text != "") && (this.textBox_popSmtp.Text != "")) && (this.textBox_toEmail.Text != "")) && (this.textBox_password.Text != "")) && (this.textBox_pop3SmtpServer.Text != "");
                if (!flag)
                {
                    // Here the test is utils equal to 0. That value logs English; every other
                    // value logs Chinese and also sets label_log.
                    flag = TEMPerHUM.Properties.Settings.Default.utils == 0;
                    if (flag)
                    {
                        this.temper.richTextBox_log.AppendText("Email not format. Email not open.\n");
                    }
                    else
                    {
                        this.temper.richTextBox_log.AppendText("郵件不完整....Email無開啟\n");
                        this.label_log.Text = "郵件不完整!";
                    }
                    this.timerEmailCountdown.Enabled = false;
                    this.timerEmailSend.Enabled = false;
                    this.timerEmailAlarm.Enabled = false;
                    // Each of these assignments raises its box's handler if the value changes.
                    // EmailEnable's handler calls this method again, which fails the same way
                    // because the fields are unchanged.
                    this.checkBox_IntervalSendFlag.Checked = false;
                    this.checkBox_AlarmSendFlag.Checked = false;
                    this.EmailEnable.Checked = false;
                    return false;
                }
                if (this.emailValidator.CheckAddress(this.textBox_toEmail.Text.Trim()))
                {
                    this.label_log.Text = "郵件地址: ";
                    this.temper.richTextBox_log.AppendText("Email....OK\n");
                    return true;
                }
                flag2 = true;
            }
            catch (ThreadStateException)
            {
                flag2 = false;
            }
            return flag2;
        }

        /// <summary>
        /// Runs only when the quick check passes. Enabling unlocks the mode panel and re-ticks
        /// whichever mode box was ticked by clearing and then setting it. Its handler therefore
        /// runs twice and restarts that mode's timers with a full countdown, and interval mode is
        /// chosen if both are ticked. Disabling locks the panel and stops all three timers, but
        /// leaves the boxes ticked.
        /// </summary>
        private void EmailEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (checkemailfirstrun())
            {
                if (this.EmailEnable.Checked)
                {
                    this.groupBox_checkbox_panel.Enabled = true;
                    if (this.checkBox_IntervalSendFlag.Checked)
                    {
                        this.checkBox_IntervalSendFlag.Checked = false;
                        this.checkBox_IntervalSendFlag.Checked = true;
                    }
                    else if (this.checkBox_AlarmSendFlag.Checked)
                    {
                        this.checkBox_AlarmSendFlag.Checked = false;
                        this.checkBox_AlarmSendFlag.Checked = true;
                    }
                }
                else
                {
                    this.groupBox_checkbox_panel.Enabled = false;
                    this.timerEmailCountdown.Enabled = false;
                    this.timerEmailSend.Enabled = false;
                    this.timerEmailAlarm.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Scroll fires only when the user moves the bar. Code that sets Value calls
        /// hScrollBarTimeChange itself.
        /// </summary>
        private void hScrollBar_emailTimer_Scroll(object sender, ScrollEventArgs e)
        {
            this.hScrollBarTimeChange();
        }

        /// <summary>
        /// Maps the scroll position to an interval in three bands: 1–59 are seconds, 60–118 are
        /// 1–59 minutes, and 119–180 are 1–62 hours. Example: 75 gives 16 minutes, so
        /// label_remainSendSecond shows 960, label_timerValue shows "960000", and
        /// timerEmailSend.Interval becomes 960000. Only the send timer's interval is set here; the
        /// alarm timer copies label_timerValue when its box is ticked. At 180 the interval is
        /// 223,200,000 ms, which is within int range.
        /// </summary>
        private void hScrollBarTimeChange()
        {
            if (this.hScrollBar_emailTimer.Value < 60)
            {
                this.textBox_timeValue.Text = Convert.ToString(this.hScrollBar_emailTimer.Value);
                this.textBox_timeUnit.Text = "(秒)";
                this.timerEmailSend.Interval = this.hScrollBar_emailTimer.Value * 0x3e8;
                this.label_timerValue.Text = Convert.ToString(this.timerEmailSend.Interval);
                this.label_remainSendSecond.Text = this.textBox_timeValue.Text;
            }
            if ((this.hScrollBar_emailTimer.Value >= 60) && (this.hScrollBar_emailTimer.Value < 119))
            {
                this.textBox_timeValue.Text = Convert.ToString((this.hScrollBar_emailTimer.Value - 60) + 1);
                this.textBox_timeUnit.Text = "(分)";
                this.label_remainSendSecond.Text = (Convert.ToInt32(this.textBox_timeValue.Text) * 60).ToString();
                this.label_timerValue.Text = (Convert.ToInt32(this.label_remainSendSecond.Text) * 0x3e8).ToString();
                this.timerEmailSend.Interval = Convert.ToInt32(this.label_timerValue.Text);
            }
            if ((this.hScrollBar_emailTimer.Value >= 119) && (this.hScrollBar_emailTimer.Value <= 180))
            {
                this.textBox_timeValue.Text = Convert.ToString((this.hScrollBar_emailTimer.Value - 119) + 1);
                this.textBox_timeUnit.Text = "(小時)";
                this.label_remainSendSecond.Text = (Convert.ToInt32(this.textBox_timeValue.Text) * 0xe10).ToString();
                this.label_timerValue.Text = (Convert.ToInt32(this.label_remainSendSecond.Text) * 0x3e8).ToString();
                this.timerEmailSend.Interval = Convert.ToInt32(this.label_timerValue.Text);
            }
        }

        /// <summary>
        /// Takes one action per call and returns. Scanning from slot 0, it gives the first empty or
        /// stopped slot a new worker, or else wakes the first parked worker. Example: the first
        /// tick starts slot 0, and later ticks find slot 0 parked after its send and wake it. Slot
        /// 1 is only reached when slot 0 is neither empty, stopped nor parked. If all five slots
        /// are busy, the call does nothing.
        /// </summary>
        public void RunThread()
        {
            int i = 0;
            while (i < this.EmailThread.Length)
            {
                if ((this.EmailThread[i] == null) || (this.EmailThread[i].ThreadState == ThreadState.Stopped))
                {
                    this.EmailThread[i] = new Thread(new ThreadStart(this.SendEmailLoop));
                    this.EmailThread[i].IsBackground = true;
                    // The thread name is the slot index. SendEmailLoop parses it back to choose its
                    // own allDone event, so the name must stay a plain integer matching the array
                    // position.
                    this.EmailThread[i].Name = i.ToString();
                    // A stopped thread's event is released. The new event starts unset. The new
                    // thread's first Reset and its later WaitOne therefore park it after one send
                    // until RunThread sets it.
                    this.allDone[i]?.Dispose();
                    this.allDone[i] = new ManualResetEvent(false);
                    this.EmailThread[i].Start();
                    return;
                }
                // ThreadState is a set of flags, so the test masks WaitSleepJoin rather than
                // comparing for equality. A waiting background thread reads as Background plus
                // WaitSleepJoin.
                if ((this.EmailThread[i].ThreadState & ThreadState.WaitSleepJoin) == ThreadState.WaitSleepJoin)
                {
                    this.allDone[i].Set();
                    return;
                }
                i++;
            }
        }

        /// <summary>
        /// Each tick re-validates the form, showing message boxes for errors, then hands one send
        /// to the pool. On failure it stops the send and alarm timers and unticks the interval box,
        /// whose handler stops the countdown. The progress bar is refilled in both cases.
        /// </summary>
        private void timerEmailSend_Tick(object sender, EventArgs e)
        {
            if (this.checkemail(0))
            {
                this.RunThread();
            }
            else
            {
                this.timerEmailSend.Enabled = false;
                this.timerEmailAlarm.Enabled = false;
                this.checkBox_IntervalSendFlag.Checked = false;
            }
            // The countdown restarts at the full interval in seconds, for example 30 for 30000 ms,
            // in step with the next tick.
            int num = this.timerEmailSend.Interval / 0x3e8;
            this.progressBar_time.Maximum = num;
            this.progressBar_time.Value = num;
            this.label_remainSendSecond.Text = Convert.ToString(num);
        }

        public bool CheckAlarm(double temp)
        {
            // The high-alarm state is latched with hysteresis. The first reading sets it straight
            // from maxAlart. After that it turns on above maxAlart, stays as it was while the
            // reading is above HHystereticTemp and at most maxAlart, and turns off otherwise.
            // Example: maxAlart 30 and HHystereticTemp 28. A reading of 31 turns it on, 30 or 29
            // keeps it on, and 27 turns it off.
            if (!this.HIsAlarm.HasValue)
            {
                if (temp > TEMPerHUM.Properties.Settings.Default.maxAlart)
                {
                    this.HIsAlarm = true;
                }
                else
                {
                    this.HIsAlarm = false;
                }
            }
            else if (temp > TEMPerHUM.Properties.Settings.Default.maxAlart)
            {
                this.HIsAlarm = true;
            }
            else if (!((temp <= TEMPerHUM.Properties.Settings.Default.maxAlart) && (temp > TEMPerHUM.Properties.Settings.Default.HHystereticTemp)))
            {
                this.HIsAlarm = false;
            }
            // Low-alarm mirror of the block above. It turns on below minAlart and holds while the
            // reading is at least minAlart and below LHystereticTemp. Example: minAlart 5 and
            // LHystereticTemp 7. A reading of 4 turns it on, 5 or 6 keeps it on, and 8 turns it off.
            if (!this.LIsAlarm.HasValue)
            {
                if (temp < TEMPerHUM.Properties.Settings.Default.minAlart)
                {
                    this.LIsAlarm = true;
                }
                else
                {
                    this.LIsAlarm = false;
                }
            }
            else if (temp < TEMPerHUM.Properties.Settings.Default.minAlart)
            {
                this.LIsAlarm = true;
            }
            else if (!((temp >= TEMPerHUM.Properties.Settings.Default.minAlart) && (temp < TEMPerHUM.Properties.Settings.Default.LHystereticTemp)))
            {
                this.LIsAlarm = false;
            }
            // Both flags have a value by this point, since each block assigns one on the first
            // call. The thresholds are read from settings on every call, so changed limits apply
            // from the next reading.
            return this.HIsAlarm.Value || this.LIsAlarm.Value;
        }

        /// <summary>
        /// Runs once per alarm interval. After the field check it requires a device, then sends one
        /// report on every tick while CheckAlarm reports an alarm. A lasting alarm therefore mails
        /// once per interval until the reading leaves the hysteresis band.
        /// </summary>
        private void timerEmailAlarm_Tick(object sender, EventArgs e)
        {
            if (this.checkemail(0))
            {
                // A device handle equal to -1 is the case this branch reports as no device
                // inserted. It stops both timers and unticks the alarm box, so the alarm box has
                // to be ticked again to resume.
                if (this.temper.pDevice == (IntPtr)(-1))
                {
                    this.timerEmailSend.Enabled = false;
                    this.timerEmailAlarm.Enabled = false;
                    this.checkBox_AlarmSendFlag.Checked = false;
                    if (TEMPerHUM.Properties.Settings.Default.utils == 1)
                    {
                        MessageBox.Show("無設備插入...郵件發送下次時間為設備插入時間.");
                    }
                    else
                    {
                        MessageBox.Show("Equipment insertion no...Email send next time for the device insertion time.");
                    }
                    return;
                }
                // The alarm reading comes from the shared sensor object, while the report body
                // uses the main window's labels.
                if (this.CheckAlarm(TEMPer.vsensor.Temperature))
                {
                    this.SendMail();
                    this.progressBar_time.Maximum = this.timerEmailAlarm.Interval / 0x3e8;
                    this.progressBar_time.Value = this.timerEmailAlarm.Interval / 0x3e8;
                    this.label_remainSendSecond.Text = Convert.ToString(this.timerEmailAlarm.Interval / 0x3e8);
                }
            }
            else
            {
                this.timerEmailSend.Enabled = false;
                this.timerEmailAlarm.Enabled = false;
                this.checkBox_AlarmSendFlag.Checked = false;
            }
            int num = this.timerEmailAlarm.Interval / 0x3e8;
            this.progressBar_time.Maximum = num;
            this.progressBar_time.Value = num;
            this.label_remainSendSecond.Text = Convert.ToString(num);
        }

        /// <summary>
        /// Ticking copies label_timerValue into the alarm timer's interval at that moment and locks
        /// the scroll bar and the interval box, so the alarm interval stays fixed while it runs.
        /// The countdown is started only when interval mode is off, since that mode already runs
        /// it. Unticking unlocks both controls and stops the alarm timer. With interval mode off,
        /// it leaves the countdown stopped.
        /// </summary>
        private void checkBox_AlarmSendFlag_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_AlarmSendFlag.Checked)
            {
                this.hScrollBar_emailTimer.Enabled = false;
                // Convert.ToInt32 needs label_timerValue to hold a number of milliseconds, which
                // hScrollBarTimeChange and the countdown tick keep there.
                this.timerEmailAlarm.Interval = Convert.ToInt32(this.label_timerValue.Text);
                this.progressBar_time.Maximum = Convert.ToInt32(this.label_timerValue.Text) / 0x3e8;
                this.progressBar_time.Value = Convert.ToInt32(this.label_timerValue.Text) / 0x3e8;
                this.checkBox_IntervalSendFlag.Enabled = false;
                this.timerEmailAlarm.Start();
                this.timerEmailAlarm.Enabled = true;
                if (!this.checkBox_IntervalSendFlag.Checked)
                {
                    this.timerEmailCountdown.Start();
                    this.timerEmailCountdown.Enabled = true;
                }
            }
            else
            {
                this.hScrollBar_emailTimer.Enabled = true;
                this.checkBox_IntervalSendFlag.Enabled = true;
                this.timerEmailAlarm.Stop();
                this.timerEmailAlarm.Enabled = false;
                if (!this.checkBox_IntervalSendFlag.Checked)
                {
                    this.timerEmailCountdown.Start();
                    this.timerEmailCountdown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Computes from the saved setting, not the live scroll bar, so the loaders get the seconds
        /// that the saved position stands for.
        /// </summary>
        private int hScrollBarTimeNow()
        {
            int num;
            // Turns the saved scroll value into seconds, with the bands of hScrollBarTimeChange.
            // Example: a saved value of 90 gives 90-60+1 = 31 minutes, which is 1860. A saved
            // value of 180 gives 62 hours, which is 223200. Any value above 180 falls to 0.
            if (TEMPerHUM.Properties.Settings.Default.Email_hScrollBar < 60)
            {
                num = TEMPerHUM.Properties.Settings.Default.Email_hScrollBar;
            }
            else if ((TEMPerHUM.Properties.Settings.Default.Email_hScrollBar >= 60) && (TEMPerHUM.Properties.Settings.Default.Email_hScrollBar < 119))
            {
                num = ((TEMPerHUM.Properties.Settings.Default.Email_hScrollBar - 60) + 1) * 60;
            }
            else if ((TEMPerHUM.Properties.Settings.Default.Email_hScrollBar >= 119) && (TEMPerHUM.Properties.Settings.Default.Email_hScrollBar <= 180))
            {
                num = ((TEMPerHUM.Properties.Settings.Default.Email_hScrollBar - 119) + 1) * 0xe10;
            }
            else
            {
                // A value below 1, which the scroll bar cannot hold, goes through the first band
                // unchanged.
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// Runs once per second, at an interval of 1000 ms. It counts the bar down to 0 and stays
        /// there until a send tick refills it. It also copies the send timer's interval into
        /// label_timerValue, which the alarm box reads.
        /// </summary>
        private void timerEmailCountdown_Tick(object sender, EventArgs e)
        {
            if (this.progressBar_time.Value > 0)
            {
                this.progressBar_time.Value -= 1;
            }
            this.label_remainSendSecond.Text = Convert.ToString(this.progressBar_time.Value);
            this.label_timerValue.Text = Convert.ToString(this.timerEmailSend.Interval);
        }

        private void textBox_timeUnit_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The three timers were created with the components container, so disposing it also
        /// disposes and stops them. Since closing only hides the form, this runs only when
        /// something calls Dispose on the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers, with texts and positions taken from the
        /// form's resources. The scroll bar range of 1 to 180 matches the three bands of
        /// hScrollBarTimeChange. The progress bar starts with a maximum of 0 until a loader sets
        /// it, and the countdown timer ticks every 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Email));
            this.lb_sendTag = new System.Windows.Forms.Label();
            this.groupBox_Send = new System.Windows.Forms.GroupBox();
            this.textBox_port = new System.Windows.Forms.TextBox();
            this.groupBox_timeValue = new System.Windows.Forms.GroupBox();
            this.label_timerString = new System.Windows.Forms.Label();
            this.label_timerValue = new System.Windows.Forms.Label();
            this.textBox_timeUnit = new System.Windows.Forms.TextBox();
            this.hScrollBar_emailTimer = new System.Windows.Forms.HScrollBar();
            this.textBox_timeValue = new System.Windows.Forms.TextBox();
            this.textBox_pop3SmtpServer = new System.Windows.Forms.TextBox();
            this.label_port = new System.Windows.Forms.Label();
            this.textBox_popSmtp = new System.Windows.Forms.TextBox();
            this.cbListProvider = new System.Windows.Forms.ComboBox();
            this.textBox_eUserName = new System.Windows.Forms.TextBox();
            this.label_pop3SmtpServer = new System.Windows.Forms.Label();
            this.label_popSmtpCompany = new System.Windows.Forms.Label();
            this.label_userName = new System.Windows.Forms.Label();
            this.label_title = new System.Windows.Forms.Label();
            this.textBox_title = new System.Windows.Forms.TextBox();
            this.textBox_comName = new System.Windows.Forms.TextBox();
            this.label_password = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.label_eMailAddress = new System.Windows.Forms.Label();
            this.label_eMailUsername = new System.Windows.Forms.Label();
            this.textBox_eMailUsername = new System.Windows.Forms.TextBox();
            this.label_tname = new System.Windows.Forms.Label();
            this.label_receiveEmail = new System.Windows.Forms.Label();
            this.label_receiveEMail2 = new System.Windows.Forms.Label();
            this.label_tname2 = new System.Windows.Forms.Label();
            this.textBox_TName = new System.Windows.Forms.TextBox();
            this.textBox_toEmail2 = new System.Windows.Forms.TextBox();
            this.textBox_TName2 = new System.Windows.Forms.TextBox();
            this.textBox_toEmail = new System.Windows.Forms.TextBox();
            this.btEmailSetting = new System.Windows.Forms.Button();
            this.timerEmailSend = new System.Windows.Forms.Timer(this.components);
            this.groupBox_checkbox_panel = new System.Windows.Forms.GroupBox();
            this.checkBox_IntervalSendFlag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmSendFlag = new System.Windows.Forms.CheckBox();
            this.groupBox_SendReceiver = new System.Windows.Forms.GroupBox();
            this.EmailEnable = new System.Windows.Forms.CheckBox();
            this.groupBox_t_panel = new System.Windows.Forms.GroupBox();
            this.timerEmailAlarm = new System.Windows.Forms.Timer(this.components);
            this.progressBar_time = new System.Windows.Forms.ProgressBar();
            this.groupBox_r_panel = new System.Windows.Forms.GroupBox();
            this.label_e = new System.Windows.Forms.Label();
            this.label_remainSendSecond = new System.Windows.Forms.Label();
            this.timerEmailCountdown = new System.Windows.Forms.Timer(this.components);
            this.label_log = new System.Windows.Forms.Label();
            this.groupBox_Send.SuspendLayout();
            this.groupBox_timeValue.SuspendLayout();
            this.groupBox_checkbox_panel.SuspendLayout();
            this.groupBox_SendReceiver.SuspendLayout();
            this.groupBox_t_panel.SuspendLayout();
            this.groupBox_r_panel.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.lb_sendTag, "lb_sendTag");
            this.lb_sendTag.ForeColor = System.Drawing.Color.Red;
            this.lb_sendTag.Name = "lb_sendTag";
            this.groupBox_Send.Controls.Add(this.textBox_port);
            this.groupBox_Send.Controls.Add(this.groupBox_timeValue);
            this.groupBox_Send.Controls.Add(this.textBox_pop3SmtpServer);
            this.groupBox_Send.Controls.Add(this.label_port);
            this.groupBox_Send.Controls.Add(this.textBox_popSmtp);
            this.groupBox_Send.Controls.Add(this.cbListProvider);
            this.groupBox_Send.Controls.Add(this.textBox_eUserName);
            this.groupBox_Send.Controls.Add(this.label_pop3SmtpServer);
            this.groupBox_Send.Controls.Add(this.label_popSmtpCompany);
            this.groupBox_Send.Controls.Add(this.label_userName);
            this.groupBox_Send.Controls.Add(this.label_title);
            this.groupBox_Send.Controls.Add(this.textBox_title);
            this.groupBox_Send.Controls.Add(this.textBox_comName);
            this.groupBox_Send.Controls.Add(this.label_password);
            this.groupBox_Send.Controls.Add(this.textBox_password);
            this.groupBox_Send.Controls.Add(this.label_eMailAddress);
            this.groupBox_Send.Controls.Add(this.label_eMailUsername);
            this.groupBox_Send.Controls.Add(this.textBox_eMailUsername);
            resources.ApplyResources(this.groupBox_Send, "groupBox_Send");
            this.groupBox_Send.Name = "groupBox_Send";
            this.groupBox_Send.TabStop = false;
            resources.ApplyResources(this.textBox_port, "textBox_port");
            this.textBox_port.Name = "textBox_port";
            this.groupBox_timeValue.Controls.Add(this.label_timerString);
            this.groupBox_timeValue.Controls.Add(this.label_timerValue);
            this.groupBox_timeValue.Controls.Add(this.textBox_timeUnit);
            this.groupBox_timeValue.Controls.Add(this.hScrollBar_emailTimer);
            this.groupBox_timeValue.Controls.Add(this.textBox_timeValue);
            resources.ApplyResources(this.groupBox_timeValue, "groupBox_timeValue");
            this.groupBox_timeValue.Name = "groupBox_timeValue";
            this.groupBox_timeValue.TabStop = false;
            resources.ApplyResources(this.label_timerString, "label_timerString");
            this.label_timerString.Name = "label_timerString";
            resources.ApplyResources(this.label_timerValue, "label_timerValue");
            this.label_timerValue.Name = "label_timerValue";
            resources.ApplyResources(this.textBox_timeUnit, "textBox_timeUnit");
            this.textBox_timeUnit.Name = "textBox_timeUnit";
            this.textBox_timeUnit.ReadOnly = true;
            this.textBox_timeUnit.TextChanged += new System.EventHandler(this.textBox_timeUnit_TextChanged);
            resources.ApplyResources(this.hScrollBar_emailTimer, "hScrollBar_emailTimer");
            this.hScrollBar_emailTimer.Maximum = 180;
            this.hScrollBar_emailTimer.Minimum = 1;
            this.hScrollBar_emailTimer.Name = "hScrollBar_emailTimer";
            this.hScrollBar_emailTimer.Value = 1;
            this.hScrollBar_emailTimer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_emailTimer_Scroll);
            resources.ApplyResources(this.textBox_timeValue, "textBox_timeValue");
            this.textBox_timeValue.Name = "textBox_timeValue";
            this.textBox_timeValue.ReadOnly = true;
            this.textBox_pop3SmtpServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox_pop3SmtpServer, "textBox_pop3SmtpServer");
            this.textBox_pop3SmtpServer.Name = "textBox_pop3SmtpServer";
            resources.ApplyResources(this.label_port, "label_port");
            this.label_port.Name = "label_port";
            resources.ApplyResources(this.textBox_popSmtp, "textBox_popSmtp");
            this.textBox_popSmtp.Name = "textBox_popSmtp";
            this.cbListProvider.FormattingEnabled = true;
            this.cbListProvider.Items.AddRange(new object[] { resources.GetString("cbListProvider.Items"), resources.GetString("cbListProvider.Items1"), resources.GetString("cbListProvider.Items2"), resources.GetString("cbListProvider.Items3"), resources.GetString("cbListProvider.Items4") });
            resources.ApplyResources(this.cbListProvider, "cbListProvider");
            this.cbListProvider.Name = "cbListProvider";
            this.cbListProvider.SelectedIndexChanged += new System.EventHandler(this.cbListProvider_SelectedIndexChanged);
            resources.ApplyResources(this.textBox_eUserName, "textBox_eUserName");
            this.textBox_eUserName.Name = "textBox_eUserName";
            resources.ApplyResources(this.label_pop3SmtpServer, "label_pop3SmtpServer");
            this.label_pop3SmtpServer.Name = "label_pop3SmtpServer";
            resources.ApplyResources(this.label_popSmtpCompany, "label_popSmtpCompany");
            this.label_popSmtpCompany.Name = "label_popSmtpCompany";
            resources.ApplyResources(this.label_userName, "label_userName");
            this.label_userName.Name = "label_userName";
            resources.ApplyResources(this.label_title, "label_title");
            this.label_title.Name = "label_title";
            resources.ApplyResources(this.textBox_title, "textBox_title");
            this.textBox_title.Name = "textBox_title";
            resources.ApplyResources(this.textBox_comName, "textBox_comName");
            this.textBox_comName.Name = "textBox_comName";
            resources.ApplyResources(this.label_password, "label_password");
            this.label_password.Name = "label_password";
            resources.ApplyResources(this.textBox_password, "textBox_password");
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.UseSystemPasswordChar = true;
            resources.ApplyResources(this.label_eMailAddress, "label_eMailAddress");
            this.label_eMailAddress.Name = "label_eMailAddress";
            resources.ApplyResources(this.label_eMailUsername, "label_eMailUsername");
            this.label_eMailUsername.Name = "label_eMailUsername";
            resources.ApplyResources(this.textBox_eMailUsername, "textBox_eMailUsername");
            this.textBox_eMailUsername.Name = "textBox_eMailUsername";
            resources.ApplyResources(this.label_tname, "label_tname");
            this.label_tname.Name = "label_tname";
            resources.ApplyResources(this.label_receiveEmail, "label_receiveEmail");
            this.label_receiveEmail.Name = "label_receiveEmail";
            resources.ApplyResources(this.label_receiveEMail2, "label_receiveEMail2");
            this.label_receiveEMail2.Name = "label_receiveEMail2";
            resources.ApplyResources(this.label_tname2, "label_tname2");
            this.label_tname2.Name = "label_tname2";
            resources.ApplyResources(this.textBox_TName, "textBox_TName");
            this.textBox_TName.Name = "textBox_TName";
            resources.ApplyResources(this.textBox_toEmail2, "textBox_toEmail2");
            this.textBox_toEmail2.Name = "textBox_toEmail2";
            resources.ApplyResources(this.textBox_TName2, "textBox_TName2");
            this.textBox_TName2.Name = "textBox_TName2";
            resources.ApplyResources(this.textBox_toEmail, "textBox_toEmail");
            this.textBox_toEmail.Name = "textBox_toEmail";
            resources.ApplyResources(this.btEmailSetting, "btEmailSetting");
            this.btEmailSetting.Name = "btEmailSetting";
            this.btEmailSetting.UseVisualStyleBackColor = true;
            this.btEmailSetting.Click += new System.EventHandler(this.btEmailSetting_Click);
            this.timerEmailSend.Tick += new System.EventHandler(this.timerEmailSend_Tick);
            this.groupBox_checkbox_panel.Controls.Add(this.checkBox_IntervalSendFlag);
            this.groupBox_checkbox_panel.Controls.Add(this.checkBox_AlarmSendFlag);
            resources.ApplyResources(this.groupBox_checkbox_panel, "groupBox_checkbox_panel");
            this.groupBox_checkbox_panel.Name = "groupBox_checkbox_panel";
            this.groupBox_checkbox_panel.TabStop = false;
            resources.ApplyResources(this.checkBox_IntervalSendFlag, "checkBox_IntervalSendFlag");
            this.checkBox_IntervalSendFlag.Name = "checkBox_IntervalSendFlag";
            this.checkBox_IntervalSendFlag.UseVisualStyleBackColor = true;
            this.checkBox_IntervalSendFlag.CheckedChanged += new System.EventHandler(this.checkBox_IntervalSendFlag_CheckedChanged);
            resources.ApplyResources(this.checkBox_AlarmSendFlag, "checkBox_AlarmSendFlag");
            this.checkBox_AlarmSendFlag.Name = "checkBox_AlarmSendFlag";
            this.checkBox_AlarmSendFlag.UseVisualStyleBackColor = true;
            this.checkBox_AlarmSendFlag.CheckedChanged += new System.EventHandler(this.checkBox_AlarmSendFlag_CheckedChanged);
            this.groupBox_SendReceiver.Controls.Add(this.label_receiveEmail);
            this.groupBox_SendReceiver.Controls.Add(this.textBox_toEmail);
            this.groupBox_SendReceiver.Controls.Add(this.label_tname2);
            this.groupBox_SendReceiver.Controls.Add(this.label_tname);
            this.groupBox_SendReceiver.Controls.Add(this.textBox_TName2);
            this.groupBox_SendReceiver.Controls.Add(this.textBox_toEmail2);
            this.groupBox_SendReceiver.Controls.Add(this.label_receiveEMail2);
            this.groupBox_SendReceiver.Controls.Add(this.textBox_TName);
            resources.ApplyResources(this.groupBox_SendReceiver, "groupBox_SendReceiver");
            this.groupBox_SendReceiver.Name = "groupBox_SendReceiver";
            this.groupBox_SendReceiver.TabStop = false;
            resources.ApplyResources(this.EmailEnable, "EmailEnable");
            this.EmailEnable.Name = "EmailEnable";
            this.EmailEnable.UseVisualStyleBackColor = true;
            this.EmailEnable.CheckedChanged += new System.EventHandler(this.EmailEnable_CheckedChanged);
            this.groupBox_t_panel.Controls.Add(this.lb_sendTag);
            resources.ApplyResources(this.groupBox_t_panel, "groupBox_t_panel");
            this.groupBox_t_panel.Name = "groupBox_t_panel";
            this.groupBox_t_panel.TabStop = false;
            this.timerEmailAlarm.Tick += new System.EventHandler(this.timerEmailAlarm_Tick);
            resources.ApplyResources(this.progressBar_time, "progressBar_time");
            this.progressBar_time.Maximum = 0;
            this.progressBar_time.Name = "progressBar_time";
            this.groupBox_r_panel.Controls.Add(this.label_e);
            this.groupBox_r_panel.Controls.Add(this.label_remainSendSecond);
            this.groupBox_r_panel.Controls.Add(this.progressBar_time);
            resources.ApplyResources(this.groupBox_r_panel, "groupBox_r_panel");
            this.groupBox_r_panel.Name = "groupBox_r_panel";
            this.groupBox_r_panel.TabStop = false;
            resources.ApplyResources(this.label_e, "label_e");
            this.label_e.Name = "label_e";
            resources.ApplyResources(this.label_remainSendSecond, "label_remainSendSecond");
            this.label_remainSendSecond.Name = "label_remainSendSecond";
            this.timerEmailCountdown.Interval = 0x3e8;
            this.timerEmailCountdown.Tick += new System.EventHandler(this.timerEmailCountdown_Tick);
            resources.ApplyResources(this.label_log, "label_log");
            this.label_log.Name = "label_log";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_log);
            this.Controls.Add(this.groupBox_r_panel);
            this.Controls.Add(this.groupBox_t_panel);
            this.Controls.Add(this.EmailEnable);
            this.Controls.Add(this.groupBox_SendReceiver);
            this.Controls.Add(this.groupBox_checkbox_panel);
            this.Controls.Add(this.groupBox_Send);
            this.Controls.Add(this.btEmailSetting);
            this.MaximizeBox = false;
            this.Name = "Email";
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Email_FormClosing);
            base.Load += new System.EventHandler(this.Email_Load);
            this.groupBox_Send.ResumeLayout(false);
            this.groupBox_Send.PerformLayout();
            this.groupBox_timeValue.ResumeLayout(false);
            this.groupBox_timeValue.PerformLayout();
            this.groupBox_checkbox_panel.ResumeLayout(false);
            this.groupBox_checkbox_panel.PerformLayout();
            this.groupBox_SendReceiver.ResumeLayout(false);
            this.groupBox_SendReceiver.PerformLayout();
            this.groupBox_t_panel.ResumeLayout(false);
            this.groupBox_t_panel.PerformLayout();
            this.groupBox_r_panel.ResumeLayout(false);
            this.groupBox_r_panel.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// TLS certificate callback for SendEmailLoop, which accepts a certificate only when it has
        /// no policy errors. Because it is assigned to ServicePointManager, it also judges other
        /// TLS connections the process makes until the next assignment.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool flag = sslPolicyErrors == SslPolicyErrors.None;
            return flag;
        }

        /// <summary>
        /// SendMail's callback, with the same rule. Whichever send ran last decides which of the
        /// two callbacks is installed.
        /// </summary>
        private static bool ValidateMailServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool flag = sslPolicyErrors == SslPolicyErrors.None;
            return flag;
        }
    }
}
