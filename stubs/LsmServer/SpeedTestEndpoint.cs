// Stand-in for the LSM server: the speed-test endpoint on 127.0.0.1 port 80.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LsmServerStandIn
{
    /// <summary>
    /// A TCP listener on 127.0.0.1 port 80 (the client always connects to port 80). A GET gets a
    /// header and a body of the size at the end of its path, then the connection closes; a POST is
    /// read until the client closes it.
    /// </summary>
    public class SpeedTestEndpoint
    {
        private static readonly byte[] Filler = Encoding.ASCII.GetBytes(new string('x', 65536));
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 80);

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            string requestLine = "(nothing)";
            long bytes = 0;
            string outcome;
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StringBuilder header = new StringBuilder();
                    int next;
                    while (!header.ToString().EndsWith("\r\n\r\n") && (next = stream.ReadByte()) >= 0)
                    {
                        header.Append((char)next);
                    }
                    requestLine = header.ToString().Split('\r')[0];
                    string[] parts = requestLine.Split(' ');
                    if (parts[0] == "GET")
                    {
                        outcome = SendBody(client, stream, parts[1], ref bytes);
                    }
                    else
                    {
                        bytes = header.Length;
                        byte[] buffer = new byte[65536];
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            bytes += read;
                        }
                        outcome = "received " + bytes + " bytes until the client closed";
                    }
                }
            }
            catch (Exception e)
            {
                outcome = "connection ended after " + bytes + " bytes: " + e.Message;
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " port 80 " + requestLine + ": " + outcome);
        }

        /// <summary>
        /// Sends the header and a body of the size at the end of the path (before any query).
        /// </summary>
        private static string SendBody(TcpClient client, NetworkStream stream, string target, ref long bytes)
        {
            string path = target.Split('?')[0];
            long size;
            if (!long.TryParse(path.Substring(path.LastIndexOf('/') + 1), out size))
            {
                byte[] notFound = Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                stream.Write(notFound, 0, notFound.Length);
                return "no size in the path, answered 404";
            }
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + size + "\r\nConnection: close\r\n\r\n");
            stream.Write(header, 0, header.Length);
            while (bytes < size)
            {
                int chunk = (int)Math.Min(Filler.Length, size - bytes);
                stream.Write(Filler, 0, chunk);
                bytes += chunk;
            }
            client.Client.Shutdown(SocketShutdown.Send);
            return "sent a body of " + bytes + " bytes";
        }
    }
}
