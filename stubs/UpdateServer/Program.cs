/*
 * Stand-in for the vendor's update and version-tracker web servers, which cannot be had here. The
 * updaters reach it as their proxy (http_proxy=http://127.0.0.1:PORT), so the host names in their
 * code stay as they are. It serves <root>/<host>/<path> and answers 404 otherwise, takes CONNECT and
 * speaks TLS with the given certificate, and records every UpdateVersion call (SOAP or WebHttp) with
 * product, key and version. Every request and report goes to <root>/server.log and standard output.
 * Usage: UpdateServer.exe <port> <root> [certificate.pfx]
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace UpdateServer
{
    static class Program
    {
        static string _root;
        static X509Certificate2 _certificate;
        static readonly object _logLock = new object();

        static void Main(string[] args)
        {
            _root = Path.GetFullPath(args[1]);
            if (args.Length > 2)
                _certificate = new X509Certificate2(args[2], "stub");
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Log("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Log(string line)
        {
            lock (_logLock)
            {
                Console.WriteLine(line);
                File.AppendAllText(Path.Combine(_root, "server.log"), line + Environment.NewLine);
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    string tunnelHost = null;
                    while (true)
                    {
                        string requestLine = ReadLine(stream);
                        if (string.IsNullOrEmpty(requestLine))
                            return;
                        NameValueCollection headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
                        for (string line = ReadLine(stream); !string.IsNullOrEmpty(line); line = ReadLine(stream))
                        {
                            int colon = line.IndexOf(':');
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                        }
                        string[] parts = requestLine.Split(' ');
                        // A real HTTP proxy relays CONNECT traffic unchanged to the named host.
                        // This stub answers 200, ends TLS itself with the given certificate, and
                        // serves the tunnelled requests from the folder of the host named in
                        // CONNECT.
                        if (parts[0] == "CONNECT")
                        {
                            Log(requestLine);
                            Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n", null);
                            SslStream ssl = new SslStream(stream);
                            ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                            stream = ssl;
                            tunnelHost = parts[1].Split(':')[0];
                            continue;
                        }
                        // Any Expect header gets 100 Continue whatever its value, where HTTP lets
                        // a server refuse an expectation it does not support with 417.
                        if (headers["Expect"] != null)
                            Write(stream, "HTTP/1.1 100 Continue\r\n\r\n", null);
                        byte[] body = ReadBody(stream, headers);
                        Uri uri = parts[1].StartsWith("/")
                            ? new Uri((tunnelHost != null ? "https://" + tunnelHost : "http://" + headers["Host"]) + parts[1])
                            : new Uri(parts[1]);
                        Answer(stream, parts[0], uri, body);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException))
                    Log("error: " + ex.Message);
            }
        }

        static void Answer(Stream stream, string method, Uri uri, byte[] body)
        {
            string path = uri.AbsolutePath;
            if (method == "POST" && path.EndsWith("/checking/ServiceVerTracker.svc"))
            {
                Log(method + " " + uri + " 200");
                RecordReport(HttpUtility.ParseQueryString(""), body);
                Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\n",
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    "<UpdateVersionResponse xmlns=\"http://tempuri.org/\"/></s:Body></s:Envelope>");
                return;
            }
            if (method == "POST" && path.EndsWith("/checking/ServiceVerTrackerHttps.svc/UpdateVersion"))
            {
                Log(method + " " + uri + " 200");
                RecordReport(HttpUtility.ParseQueryString(uri.Query), body);
                Write(stream, "HTTP/1.1 200 OK\r\n", "");
                return;
            }
            string file = Path.Combine(_root, uri.Host, Uri.UnescapeDataString(path.TrimStart('/')));
            if ((method == "GET" || method == "HEAD") && File.Exists(file))
            {
                Log(method + " " + uri + " 200");
                byte[] content = File.ReadAllBytes(file);
                string head = "HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + content.Length + "\r\n\r\n";
                Write(stream, head, null);
                if (method == "GET")
                    stream.Write(content, 0, content.Length);
                stream.Flush();
                return;
            }
            Log(method + " " + uri + " 404");
            Write(stream, "HTTP/1.1 404 Not Found\r\n", "Not Found");
        }

        // Values come from the query string (Mono's WebHttp client) or from the XML body, the
        // SOAP envelope or the wrapped WebHttp request, whichever holds them.
        static void RecordReport(NameValueCollection query, byte[] body)
        {
            XElement[] elements = body.Length > 0
                ? XDocument.Parse(Encoding.UTF8.GetString(body)).Descendants().ToArray()
                : new XElement[0];
            Func<string, string> value = name => query[name]
                ?? elements.Where(e => e.Name.LocalName == name).Select(e => e.Value).FirstOrDefault();
            Log("UpdateVersion product=" + value("pname") + " key=" + value("regkey") + " version=" + value("ver"));
        }

        static void Write(Stream stream, string head, string body)
        {
            byte[] bodyBytes = Encoding.UTF8.GetBytes(body ?? "");
            if (body != null)
                head += "Content-Length: " + bodyBytes.Length + "\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(bodyBytes, 0, bodyBytes.Length);
            stream.Flush();
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
                if (b != '\r')
                    line.Append((char)b);
            return b == -1 && line.Length == 0 ? null : line.ToString();
        }

        static byte[] ReadBody(Stream stream, NameValueCollection headers)
        {
            MemoryStream body = new MemoryStream();
            if ("chunked".Equals(headers["Transfer-Encoding"], StringComparison.OrdinalIgnoreCase))
            {
                for (int size; (size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16)) > 0; ReadLine(stream))
                    Copy(stream, body, size);
                while (!string.IsNullOrEmpty(ReadLine(stream))) { }
            }
            else if (headers["Content-Length"] != null)
                Copy(stream, body, int.Parse(headers["Content-Length"]));
            return body.ToArray();
        }

        static void Copy(Stream from, Stream to, int count)
        {
            byte[] buffer = new byte[8192];
            for (int read; count > 0 && (read = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0; count -= read)
                to.Write(buffer, 0, read);
        }
    }
}
