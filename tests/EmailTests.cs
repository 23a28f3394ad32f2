/*
 * Drives the program's e-mail window against an SmtpListener on loopback. The constructor saves
 * SMTP settings aimed at that listener. Each test starts the program, sets off a report through a
 * public method or a private handler called directly, and then checks the mails the listener kept,
 * the send label or the log. Timers are ticked by hand so each step is fixed, and saved settings
 * are reloaded to act as a restart.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TEMPerHUM.Properties;
using TEMPerV21;
using Xunit;

namespace TEMPerHUM.Tests
{
    public class EmailTests : ProgramTest
    {
        private readonly SmtpListener smtp = new SmtpListener();

        public EmailTests()
        {
            // There is only one reading, so the three bracketed values checked in the mail all
            // equal the current 22.5C and 45.0%.
            this.Sensor("22.5 45");
            Settings settings = Settings.Default;
            settings.fromemail = "monitor";
            settings.mailpop3smtp = "example.com";
            settings.fromemailpassword = "secret";
            settings.EmailUserName = "monitor";
            settings.popsmtp = "127.0.0.1";
            settings.SmtpPort = this.smtp.Port;
            settings.toemail = "me@example.com";
            settings.sendName = "Lab";
            // Saved, not just set, so these values survive the ReloadSettings calls that later
            // tests make.
            settings.Save();
        }

        [Fact]
        public void IntervalSendMailsTheReadings()
        {
            App app = this.Start();
            Email email = app.Email;
            app.On(() => email.RunThread());

            // "1  member, 1" marks one delivered report; AssertOneFailedSend waits for "0  member,
            // 1" when delivery fails.
            Wait.For(() => app.On(() => app.Field<Label>(email, "lb_sendTag").Text == "1  member, 1"));
            Assert.Equal(1, this.smtp.Count);
            string mail = this.smtp.Messages[0];
            Assert.Contains("Subject: [TEMPer] 22.5C, 45.0%  Lab", mail);
            Assert.Contains("To: me@example.com", mail);
            Assert.Contains("22.5C (22.5C\u300022.5C\u300022.5C)", mail);
            Assert.Contains("45.0% (45.0%\u300045.0%\u300045.0%)", mail);
            Assert.Contains("Dew Point:  10.0C", mail);
        }

        [Fact]
        public void ClosingTheMainWindowEndsTheReportWorkers()
        {
            App app = this.Start();
            Email email = app.Email;
            app.On(() => email.RunThread());
            Wait.For(() => app.On(() => app.Field<Label>(email, "lb_sendTag").Text == "1  member, 1"));

            app.Dispose();
            // Closing the main window must end the worker that RunThread started, and within ten
            // seconds.
            Assert.True(email.EmailThread[0].Join(10000), "a report worker is still alive");
        }

        [Fact]
        public void AlarmTickMailsOnlyWhileTheAlarmHolds()
        {
            App app = this.Start();
            Email email = app.Email;
            Timer timerRead = app.Field<Timer>(app.Main, "timerRead");
            // With the read timer stopped, the alarm tick sees only the temperature the loop
            // writes.
            app.On(() => timerRead.Stop());
            // maxAlart 30 held down to HHystereticTemp 28; minAlart 5 held up to LHystereticTemp 7.
            double[] readings = { 25, 31, 30, 29, 28, 29, 30, 4, 5, 6, 7, 6 };
            // Traced: 25 sends no mail; 31 passes 30 and mails; 30 and 29 are still above 28 and
            // mail; 28 releases the alarm; 29 and 30 stay quiet because neither passes 30. At the
            // low end: 4 mails, 5 and 6 hold, 7 releases, 6 stays quiet.
            bool[] mailed = { false, true, true, true, false, false, false, true, true, true, false, false };
            for (int i = 0; i < readings.Length; i++)
            {
                int before = this.smtp.Count;
                TEMPer.vsensor.Temperature = readings[i];
                app.On(() => Reflect.Call(email, "timerEmailAlarm_Tick", null, EventArgs.Empty));
                Assert.True(mailed[i] == (this.smtp.Count == before + 1), "reading " + readings[i] + " at step " + i + app.Log);
            }
        }

        [Fact]
        public void SavedSettingsComeBackInANewWindow()
        {
            App app = this.Start();
            Email email = app.Email;
            app.On(() =>
            {
                Reflect.Get<TextBox>(email, "textBox_toEmail2").Text = "boss@example.com";
                Reflect.Get<TextBox>(email, "textBox_port").Text = "25x";
                // Queued with BeginInvoke because the click opens a modal message box, which would
                // keep Invoke from returning; Wait.MessageBox then closes the box from the test
                // thread.
                email.BeginInvoke(new Action(() => Reflect.Call(email, "btEmailSetting_Click", null, EventArgs.Empty)));
            });
            Assert.Contains("Register E-Mail failed!", Wait.MessageBox());
            // A letter in the port rejects the whole form, so toemail2 was not saved.
            Assert.Equal("", Settings.Default.toemail2);

            app.On(() =>
            {
                Reflect.Get<TextBox>(email, "textBox_port").Text = "2525";
                Reflect.Get<CheckBox>(email, "EmailEnable").Checked = true;
                Reflect.Get<HScrollBar>(email, "hScrollBar_emailTimer").Value = 75;
                email.BeginInvoke(new Action(() => Reflect.Call(email, "btEmailSetting_Click", null, EventArgs.Empty)));
            });
            Assert.Contains("Register E-Mail success!", Wait.MessageBox());

            Email again = app.On(() =>
            {
                // A second window, built by hand, must show what the first one saved.
                Email window = new Email();
                window.temper = app.Main;
                window.Show();
                return window;
            });
            Assert.Equal(new object[] { "boss@example.com", "2525", "monitor", true, 75, "16" }, app.On(() => new object[]
            {
                Reflect.Get<TextBox>(again, "textBox_toEmail2").Text, Reflect.Get<TextBox>(again, "textBox_port").Text,
                Reflect.Get<TextBox>(again, "textBox_eUserName").Text, Reflect.Get<CheckBox>(again, "EmailEnable").Checked,
                Reflect.Get<HScrollBar>(again, "hScrollBar_emailTimer").Value, Reflect.Get<TextBox>(again, "textBox_timeValue").Text,
            }));
        }

        [Fact]
        public void CheckemailLogsABadFieldAndStopsTheTimers()
        {
            App app = this.Start();
            Email email = app.Email;
            Timer send = app.Field<Timer>(email, "timerEmailSend");
            TextBox toEmail = app.Field<TextBox>(email, "textBox_toEmail");

            app.On(() => { toEmail.Text = "not an address"; send.Enabled = true; });
            // Each bad address makes checkemail return false, log the reason, and turn the send
            // timer (switched on just before) off again.
            Assert.False(app.On(() => email.checkemail(1)));
            Assert.Contains("Receiving mail fields not correct format...Email not open.\n", app.Log);
            Assert.False(app.On(() => send.Enabled));

            app.On(() => { toEmail.Text = ""; send.Enabled = true; });
            Assert.False(app.On(() => email.checkemail(1)));
            Assert.Contains("email address not be blank...Email not open.\n", app.Log);
            Assert.False(app.On(() => send.Enabled));
        }

        [Fact]
        public void ScheduleSavedBeforeRestartSendsWithoutOpeningTheWindow()
        {
            Settings.Default.Email_enableFlag = true;
            Settings.Default.Email_1by1Flag = true;
            Settings.Default.Email_hScrollBar = 1;
            Settings.Default.Save();
            // Saved and then reloaded, so the program starts with the schedule already on and the
            // window never opened.
            this.ReloadSettings();

            App app = this.Start();
            Wait.For(() => this.smtp.Count);
            Assert.False(app.On(() => app.Email.Visible));
            Assert.DoesNotContain("Port not be blank", app.Log);
        }

        [Fact]
        public void RestoredAlarmScheduleKeepsItsInterval()
        {
            Settings.Default.Email_enableFlag = true;
            Settings.Default.Email_AlarmFlag = true;
            Settings.Default.Email_hScrollBar = 5;
            Settings.Default.Save();
            this.ReloadSettings();

            App app = this.Start();
            Timer alarm = app.Field<Timer>(app.Email, "timerEmailAlarm");
            // The saved scroll value 5 comes back as an enabled alarm timer with a 5000 ms
            // interval.
            Assert.Equal(new object[] { true, 5000 }, app.On(() => new object[] { alarm.Enabled, alarm.Interval }));
        }

        [Fact]
        public void SubmissionPortAsksForTls()
        {
            // Fixed port 587; the listener answers STARTTLS with 454, so the send fails and the
            // secure-connection message is logged.
            using (SmtpListener submission = new SmtpListener(port: 587))
            {
                this.AssertOneFailedSend(submission, "Server does not support secure connections.");
            }
        }

        [Fact]
        public void FailingServerCountsAFailureAndLogsIt()
        {
            using (SmtpListener refusing = new SmtpListener(refuse: true))
            {
                // refuse makes the listener answer MAIL with 550, which the program logs as an
                // SmtpException.
                this.AssertOneFailedSend(refusing, "[SmtpException]");
            }
        }

        /// <summary>
        /// One interval report to server: it is counted as a failure, logged, and never delivered.
        /// </summary>
        private void AssertOneFailedSend(SmtpListener server, string logged)
        {
            // Set before Start so the program reads this server's port instead of the one the
            // constructor saved.
            Settings.Default.SmtpPort = server.Port;
            App app = this.Start();
            Email email = app.Email;
            app.On(() => email.RunThread());

            Wait.For(() => app.On(() => app.Field<Label>(email, "lb_sendTag").Text == "0  member, 1"));
            Assert.Contains(logged, app.Log);
            Assert.Equal(0, server.Count);
        }
    }
}
