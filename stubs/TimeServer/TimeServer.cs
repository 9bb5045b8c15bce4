// Stand-in for the outside time service that WebTime asks: a small HTTP server on 127.0.0.1 that
// answers every request with "0=" and the current time in milliseconds since 1970. Its clock can be
// moved by whole days, so a run can be "the next day".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class TimeServer
{
    private TcpListener listener;
    public int Port;
    public int DaysAhead;

    public static TimeServer Start(int daysAhead)
    {
        TimeServer server = new TimeServer { DaysAhead = daysAhead };
        server.listener = new TcpListener(IPAddress.Loopback, 0);
        server.listener.Start();
        server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
        Thread thread = new Thread(server.Serve) { IsBackground = true };
        thread.Start();
        return server;
    }

    public void Stop() { listener.Stop(); }

    private void Serve()
    {
        while (true) {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            using (client) {
                try {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
                    long ms = DateTimeOffset.UtcNow.AddDays(DaysAhead).ToUnixTimeMilliseconds();
                    byte[] body = Encoding.ASCII.GetBytes("0=" + ms);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (IOException) { }
            }
        }
    }
}
