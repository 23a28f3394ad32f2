/*
 * Shared harness for the program's tests. ProgramTest gives each test fresh settings, a
 * LoginServer on a free loopback port running on a background thread, and a sensor file named in
 * EVLENOUSB_SENSOR. App runs the program's entry point on its own STA thread and sends every call
 * through Invoke on the main window. Reflect reaches private fields and handlers, Wait polls until
 * a value appears, and SmtpListener takes mail. Settings, the environment variable and the
 * program's statics are process-wide, so the assembly attribute turns parallel tests off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TEMPerHUM.Properties;
using TEMPerV21;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TEMPerHUM.Tests
{
    /// <summary>
    /// Base of every test: default settings pointed at an in-process sign-in server, and a
    /// sensor file for the sensor stand-in (EVLENOUSB_SENSOR).
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads it back, and ReloadSettings writes
        /// it into the settings.
        /// </summary>
        protected readonly LoginServer Server = new LoginServer(new IPEndPoint(IPAddress.Loopback, 0));
        protected readonly string SensorFile = Path.Combine(Path.GetTempPath(), "sensor-" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly List<IDisposable> started = new List<IDisposable>();

        protected ProgramTest()
        {
            // A new user: no saved settings (Mono keeps them under the test host's name).
            string saved = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Only files under the test host's name are deleted, so the reload below falls back to
            // default settings.
            foreach (string file in Directory.GetFiles(saved, "user.config", SearchOption.AllDirectories).Where(f => f.Contains("TEMPerHUM.Tests")))
            {
                File.Delete(file);
            }
            this.ReloadSettings();
            // Runs in the background, so a Run still blocked in Receive never keeps the process
            // alive; Dispose ends it by closing the socket.
            new Thread(this.Server.Run) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("EVLENOUSB_SENSOR", this.SensorFile);
        }

        protected void Sensor(string reading)
        {
            File.WriteAllText(this.SensorFile, reading);
        }

        /// <summary>
        /// Reads the settings again from what was saved, as the program's next start does.
        /// </summary>
        protected void ReloadSettings()
        {
            Settings.Default.Reload();
            // Reload drops any value that was not saved, so the server port, which differs per
            // test, is set again after every reload.
            Settings.Default["ServerPort"] = this.Server.Port;
        }

        protected App Start()
        {
            App app = new App();
            this.started.Add(app);
            return app;
        }

        public void Dispose()
        {
            this.started.ForEach(app => app.Dispose());
            this.Server.Stop();
            File.Delete(this.SensorFile);
        }

        protected static string NewLoginId()
        {
            // "t" plus 12 hex digits of a new GUID gives a 13-character ID, unlikely to clash with
            // accounts left from earlier runs.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }
    }

    /// <summary>
    /// The program as its users start it: Program.Main on a UI thread of its own.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly TEMPer Main;
        private readonly Thread thread;

        public App()
        {
            // The entry point is invoked with no arguments, which works only while Main takes
            // none.
            this.thread = new Thread(() => typeof(TEMPer).Assembly.EntryPoint.Invoke(null, null));
            this.thread.SetApartmentState(ApartmentState.STA);
            this.thread.IsBackground = true;
            this.thread.Start();
            // Waits for the handle too, because Invoke on the form fails before the handle exists.
            this.Main = Wait.For(() => Application.OpenForms.OfType<TEMPer>().FirstOrDefault(f => f.IsHandleCreated));
            // Load ends by opening the login window.
            this.Login.ToString();
        }

        public T On<T>(Func<T> func)
        {
            // Invoke runs func on the program's UI thread and blocks until it returns; an
            // exception from func is rethrown here.
            return (T)this.Main.Invoke(func);
        }

        public void On(Action action)
        {
            this.Main.Invoke(action);
        }

        public T Field<T>(object owner, string name)
        {
            return this.On(() => Reflect.Get<T>(owner, name));
        }

        public string Log
        {
            get { return this.On(() => this.Main.richTextBox_log.Text); }
        }

        public LoginForm Login
        {
            // Takes the last visible one, because the Login menu can open a second login window
            // alongside the first.
            get { return Wait.For(() => this.On(() => this.Main.MdiChildren.OfType<LoginForm>().LastOrDefault(f => f.Visible))); }
        }

        public Email Email
        {
            get { return this.Field<Email>(this.Main, "email"); }
        }

        public void Dispose()
        {
            if (this.Main.IsHandleCreated)
            {
                // As a user would, let the windows settle first: under Mono, closing within
                // milliseconds of a sign-in can leave the close waiting forever for an X unmap.
                Thread.Sleep(500);
                // BeginInvoke keeps the test thread from being held by the close; Join then waits
                // for the entry point to return.
                this.Main.BeginInvoke(new Action(this.Main.Close));
            }
            Assert.True(this.thread.Join(20000), "the program did not end");
        }
    }

    public static class Reflect
    {
        public static T Get<T>(object owner, string name)
        {
            // Walks from the runtime type up through its base types, because GetField does not
            // return a base class's private fields; static fields are searched too.
            return (T)Find(owner.GetType(), t => t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return Find(owner.GetType(), t => t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).Invoke(owner, args);
        }

        private static TMember Find<TMember>(Type type, Func<Type, TMember> lookup)
            where TMember : class
        {
            for (; type != null; type = type.BaseType)
            {
                TMember member = lookup(type);
                if (member != null)
                {
                    return member;
                }
            }
            throw new MissingMemberException();
        }
    }

    public static class Wait
    {
        public static T For<T>(Func<T> probe, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (true)
            {
                T value = probe();
                // The probe's first non-default value ends the wait: true for a bool, non-null for
                // a reference, nonzero for an int, as in Wait.For(() => smtp.Count).
                if (!EqualityComparer<T>.Default.Equals(value, default(T)))
                {
                    return value;
                }
                // The deadline is checked only after a failed probe, so the last try may start up
                // to one sleep past the limit; a timeout fails the test by assertion.
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Closes the next message box that the program opens and returns its text.
        /// </summary>
        public static string MessageBox()
        {
            // Found by type name, and waited for until its handle exists, since Close is invoked
            // on its thread below.
            Form box = For(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated));
            // Mono's message box keeps its text in this field.
            string text = Reflect.Get<string>(box, "msgbox_text");
            box.Invoke(new Action(box.Close));
            return text;
        }
    }

    /// <summary>
    /// An SMTP server on loopback that keeps each message it receives (body decoded), or
    /// refuses every sender. It offers no TLS.
    /// </summary>
    public sealed class SmtpListener : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        private readonly TcpListener listener;
        private readonly bool refuse;

        public SmtpListener(bool refuse = false, int port = 0)
        {
            this.refuse = refuse;
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            // Serves one connection at a time, on a background thread that ends when Dispose stops
            // the listener.
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
        }

        public int Count
        {
            get { lock (this.Messages) return this.Messages.Count; }
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = this.listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        writer.WriteLine("220 test");
                        string line;
                        while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                        {
                            // Lines up to the lone "." form the message, kept with CRLF endings;
                            // the dot itself is answered below.
                            if (line.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go on");
                                StringBuilder data = new StringBuilder();
                                while ((line = reader.ReadLine()) != null && line != ".")
                                {
                                    data.Append(line).Append("\r\n");
                                }
                                lock (this.Messages)
                                {
                                    this.Messages.Add(Decode(data.ToString()));
                                }
                            }
                            // STARTTLS always gets 454, and MAIL gets 550 when refusing; every
                            // other line, the end-of-data dot included, gets 250.
                            writer.WriteLine(line.StartsWith("STARTTLS") ? "454 no TLS" : this.refuse && line.StartsWith("MAIL") ? "550 refused" : "250 ok");
                        }
                        writer.WriteLine("221 bye");
                    }
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException || ex is ObjectDisposedException)
            {
            }
        }

        private static string Decode(string message)
        {
            // The first blank line splits the head from the body.
            int split = message.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string head = message.Substring(0, split);
            string body = message.Substring(split + 4);
            // Only a base64 body is decoded: its line breaks are removed first and the bytes are
            // read as UTF-8. Any other message is kept as sent.
            return head.Contains("Content-Transfer-Encoding: base64") ? head + "\r\n\r\n" + Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r\n", ""))) : message;
        }

        public void Dispose()
        {
            // Stopping the listener makes the blocked AcceptTcpClient throw, which ends Serve.
            this.listener.Stop();
        }
    }
}
