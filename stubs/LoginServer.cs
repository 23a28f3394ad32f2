// Stand-in for the remote monitoring server that the program signs in to over UDP
// (TestClient.Client). It is not that server: it only keeps the set of signed-in users and
// answers each request from it.
//   "LOGIN id type": OK when id was not signed in (it is now), else REFUSED.
//   "LOGOUT id":     OK when id was signed in (it is no longer), else REFUSED.
// Usage: mono LoginServer.exe [address] [port]   (default 127.0.0.1 9050, as in Settings)
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

public class LoginServer
{
    public readonly HashSet<string> Users = new HashSet<string>();
    private readonly UdpClient udp;

    public LoginServer(IPEndPoint endPoint)
    {
        this.udp = new UdpClient(endPoint);
    }

    public int Port
    {
        get { return ((IPEndPoint)this.udp.Client.LocalEndPoint).Port; }
    }

    public static void Main(string[] args)
    {
        IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
        int port = args.Length > 1 ? int.Parse(args[1]) : 9050;
        LoginServer server = new LoginServer(new IPEndPoint(address, port));
        Console.WriteLine("LoginServer listening on " + address + ":" + server.Port);
        server.Run();
    }

    /// <summary>
    /// Answers requests until the socket is closed.
    /// </summary>
    public void Run()
    {
        try
        {
            while (true)
            {
                IPEndPoint from = null;
                string request = Encoding.UTF8.GetString(this.udp.Receive(ref from));
                string answer = this.Answer(request);
                Console.WriteLine(request + " -> " + answer);
                byte[] data = Encoding.UTF8.GetBytes(answer);
                this.udp.Send(data, data.Length, from);
            }
        }
        catch (ObjectDisposedException)
        {
        }
        catch (SocketException)
        {
        }
    }

    public void Stop()
    {
        this.udp.Close();
    }

    private string Answer(string request)
    {
        string[] parts = request.Split(' ');
        lock (this.Users)
        {
            if (parts.Length == 3 && parts[0] == "LOGIN")
            {
                return this.Users.Add(parts[1]) ? "OK" : "REFUSED";
            }
            if (parts.Length == 2 && parts[0] == "LOGOUT")
            {
                return this.Users.Remove(parts[1]) ? "OK" : "REFUSED";
            }
            return "REFUSED";
        }
    }
}
