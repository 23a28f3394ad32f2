using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using App.Usb;
using TEMPerHUM;
using TestClient;

namespace TEMPerV21
{
    /// <summary>
    /// The main window. It reads the sensor once a second and shows the current reading, the
    /// highest, lowest and average since start, and the dew point; it hosts the login, client and
    /// e-mail windows.
    /// </summary>
    public class TEMPer : Form
    {
        /// <summary>
        /// Ids the sensor is opened with.
        /// </summary>
        public static int vid = 0x7E4D;
        public static int pid = 0x4855;

        /// <summary>
        /// The last reading, for the e-mail reports.
        /// </summary>
        public static SensorValue vsensor = new SensorValue();

        /// <summary>
        /// The open sensor, or -1 when none is open.
        /// </summary>
        public IntPtr pDevice = (IntPtr)(-1);

        public Label lb_currentTemper;
        public Label lb_maxTemper;
        public Label lb_minTemper;
        public Label lb_avgTemper;
        public Label lb_currentHUM;
        public Label lb_maxHUM;
        public Label lb_minHUM;
        public Label lb_avgHUM;
        public Label lb_dew;
        public RichTextBox richTextBox_log;
        private Timer timerRead;
        private Email email;
        private int readings;
        private double maxTemper;
        private double minTemper;
        private double sumTemper;
        private double maxHUM;
        private double minHUM;
        private double sumHUM;

        public class SensorValue
        {
            public string Time;
            public double Temperature;
            public double Humidity;
        }

        public TEMPer()
        {
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("Login", null, new EventHandler(this.menuLogin_Click));
            menu.Items.Add("E-mail", null, new EventHandler(this.menuEmail_Click));
            Panel readingsPanel = new Panel();
            readingsPanel.Dock = DockStyle.Top;
            readingsPanel.Height = 80;
            string[] columns = { "Current", "Highest", "Lowest", "Average", "Dew point" };
            for (int i = 0; i < columns.Length; i++)
            {
                this.AddLabel(readingsPanel, columns[i], 1 + i, 0);
            }
            this.AddLabel(readingsPanel, "Temperature", 0, 1);
            this.AddLabel(readingsPanel, "Humidity", 0, 2);
            this.lb_currentTemper = this.AddLabel(readingsPanel, "--", 1, 1);
            this.lb_maxTemper = this.AddLabel(readingsPanel, "--", 2, 1);
            this.lb_minTemper = this.AddLabel(readingsPanel, "--", 3, 1);
            this.lb_avgTemper = this.AddLabel(readingsPanel, "--", 4, 1);
            this.lb_dew = this.AddLabel(readingsPanel, "--", 5, 1);
            this.lb_currentHUM = this.AddLabel(readingsPanel, "--", 1, 2);
            this.lb_maxHUM = this.AddLabel(readingsPanel, "--", 2, 2);
            this.lb_minHUM = this.AddLabel(readingsPanel, "--", 3, 2);
            this.lb_avgHUM = this.AddLabel(readingsPanel, "--", 4, 2);
            this.richTextBox_log = new RichTextBox();
            this.richTextBox_log.Dock = DockStyle.Bottom;
            this.richTextBox_log.Height = 120;
            this.richTextBox_log.ReadOnly = true;
            this.timerRead = new Timer();
            this.timerRead.Interval = 1000;
            this.timerRead.Tick += new EventHandler(this.timerRead_Tick);
            this.IsMdiContainer = true;
            this.Controls.Add(this.richTextBox_log);
            this.Controls.Add(readingsPanel);
            this.Controls.Add(menu);
            this.MainMenuStrip = menu;
            this.ClientSize = new Size(800, 680);
            this.Text = "TEMPerHUM";
            this.Load += new EventHandler(this.TEMPer_Load);
            this.FormClosing += new FormClosingEventHandler(this.TEMPer_FormClosing);
        }

        private Label AddLabel(Control parent, string text, int column, int row)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(12 + column * 100, 8 + row * 24);
            label.Size = new Size(95, 20);
            parent.Controls.Add(label);
            return label;
        }

        private void TEMPer_Load(object sender, EventArgs e)
        {
            if (!this.OpenSensor())
            {
                this.Log("No sensor found: waiting for it to be plugged in.");
            }
            this.timerRead.Start();
            this.email = new Email();
            this.email.temper = this;
            // The e-mail worker threads and timers Invoke on the window while it is hidden.
            _ = this.email.Handle;
            this.email.LoadForm(null, null);
            this.OpenLogin();
        }

        private void TEMPer_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.timerRead.Stop();
            // Report workers park on their allDone event; under Mono the exit waits for them.
            this.email.IsExists = false;
            foreach (System.Threading.ManualResetEvent done in this.email.allDone)
            {
                done?.Set();
            }
            if (this.pDevice != (IntPtr)(-1))
            {
                EvleNoUsbNative.CloseUSBDevice(this.pDevice);
                this.pDevice = (IntPtr)(-1);
            }
        }

        /// <summary>
        /// Opens the login window over this one, with a hidden client window for it to show.
        /// </summary>
        private void OpenLogin()
        {
            frmClient client = new frmClient();
            client.MdiParent = this;
            // The login thread may Invoke on the client window before it is shown.
            _ = client.Handle;
            LoginForm login = new LoginForm();
            login.mainform = this;
            login.frmclient = client;
            login.MdiParent = this;
            // Under Mono a login window whose Load starts an automatic sign-in is not painted,
            // and its Cancel button does not answer, unless its handle exists before Show.
            _ = login.Handle;
            login.Show();
        }

        private void menuLogin_Click(object sender, EventArgs e)
        {
            this.OpenLogin();
        }

        private void menuEmail_Click(object sender, EventArgs e)
        {
            this.email.Show();
            this.email.Activate();
        }

        private bool OpenSensor()
        {
            this.pDevice = EvleNoUsbNative.OpenUSBDevice(vid, pid);
            if (this.pDevice == (IntPtr)(-1))
            {
                return false;
            }
            this.Log("Sensor found.");
            this.ReadSensor();
            return true;
        }

        private void timerRead_Tick(object sender, EventArgs e)
        {
            if (this.pDevice == (IntPtr)(-1))
            {
                this.OpenSensor();
            }
            else
            {
                this.ReadSensor();
            }
        }

        /// <summary>
        /// Asks the open sensor for a reading (report layout in stubs/EvleNoUSB.c) and shows it;
        /// a failed read closes the sensor.
        /// </summary>
        private void ReadSensor()
        {
            byte[] request = new byte[EvleNoUsbNative.GetOutputLength(this.pDevice)];
            byte[] report = new byte[EvleNoUsbNative.GetInputLength(this.pDevice)];
            ulong count = 0;
            request[0] = 0x01;
            if (!EvleNoUsbNative.WriteUSB(this.pDevice, request, (uint)request.Length, ref count)
                || !EvleNoUsbNative.ReadUSB(this.pDevice, report, (uint)report.Length, ref count))
            {
                EvleNoUsbNative.CloseUSBDevice(this.pDevice);
                this.pDevice = (IntPtr)(-1);
                this.Log("Sensor removed: no reading.");
                return;
            }
            double temper = (short)((report[1] << 8) | report[2]) / 100.0;
            double hum = ((report[3] << 8) | report[4]) / 100.0;
            this.readings++;
            this.maxTemper = this.readings == 1 ? temper : Math.Max(this.maxTemper, temper);
            this.minTemper = this.readings == 1 ? temper : Math.Min(this.minTemper, temper);
            this.maxHUM = this.readings == 1 ? hum : Math.Max(this.maxHUM, hum);
            this.minHUM = this.readings == 1 ? hum : Math.Min(this.minHUM, hum);
            this.sumTemper += temper;
            this.sumHUM += hum;
            vsensor.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            vsensor.Temperature = temper;
            vsensor.Humidity = hum;
            this.lb_currentTemper.Text = Format(temper, "C");
            this.lb_maxTemper.Text = Format(this.maxTemper, "C");
            this.lb_minTemper.Text = Format(this.minTemper, "C");
            this.lb_avgTemper.Text = Format(this.sumTemper / this.readings, "C");
            this.lb_currentHUM.Text = Format(hum, "%");
            this.lb_maxHUM.Text = Format(this.maxHUM, "%");
            this.lb_minHUM.Text = Format(this.minHUM, "%");
            this.lb_avgHUM.Text = Format(this.sumHUM / this.readings, "%");
            this.lb_dew.Text = Format(DewPoint(temper, hum), "C");
        }

        /// <summary>
        /// Dew point by the Magnus formula (b = 17.62, c = 243.12 C).
        /// </summary>
        private static double DewPoint(double temper, double hum)
        {
            double gamma = Math.Log(hum / 100.0) + 17.62 * temper / (243.12 + temper);
            return 243.12 * gamma / (17.62 - gamma);
        }

        private static string Format(double value, string unit)
        {
            return value.ToString("0.0", CultureInfo.InvariantCulture) + unit;
        }

        private void Log(string message)
        {
            this.richTextBox_log.AppendText(DateTime.Now.ToString("HH:mm:ss ", CultureInfo.InvariantCulture) + message + "\n");
        }
    }
}
