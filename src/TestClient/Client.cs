using System.Net;
using System.Net.Sockets;
using System.Text;
using TEMPerHUM.Properties;

namespace TestClient
{
    /// <summary>
    /// A session on the remote monitoring server, over UDP at Settings.ServerIP and ServerPort.
    /// Each request is one datagram of text, answered by one datagram: "LOGIN id type" signs in
    /// (type 1: the sensor answered, 2: it did not), "LOGOUT id" signs out; the server answers
    /// "OK" or "REFUSED".
    /// </summary>
    public class Client
    {
        /// <summary>
        /// How long a request waits for the server's answer, in milliseconds.
        /// </summary>
        private const int ReplyTimeout = 3000;

        public static bool IsLogin;

        private readonly string loginId;

        public Client(string loginId)
        {
            this.loginId = loginId;
        }

        public bool Login(int type)
        {
            IsLogin = Ask("LOGIN " + loginId + " " + type) == "OK";
            return IsLogin;
        }

        public void Logout()
        {
            Ask("LOGOUT " + loginId);
            IsLogin = false;
        }

        /// <summary>
        /// Sends request and returns the answer, or null when none came in time.
        /// </summary>
        private static string Ask(string request)
        {
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = ReplyTimeout;
                udp.Connect(Settings.Default.ServerIP, Settings.Default.ServerPort);
                byte[] data = Encoding.UTF8.GetBytes(request);
                udp.Send(data, data.Length);
                IPEndPoint from = null;
                try
                {
                    return Encoding.UTF8.GetString(udp.Receive(ref from));
                }
                catch (SocketException)
                {
                    return null;
                }
            }
        }
    }
}
