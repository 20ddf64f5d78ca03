// Stand-in for the mail server that 014's error form sends its report through (SmtpClient host mail.fornecedor.example,
// which start.sh maps to 127.0.0.1 in /etc/hosts; the port, 2525, from the program's mailSettings): an SMTP receiver on
// 127.0.0.1:2525 (env OBROTRA_SMTP_PORT), opened when Program creates the services. It answers EHLO/HELO, MAIL, RCPT,
// DATA, RSET, NOOP and QUIT (no AUTH nor STARTTLS offered) and keeps each message: GET on /smtp lists them as
// <received><mail from=".." to=".." at=".."><data>message as received</data><text>its body, base64 decoded</text></mail>...</received>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace Services
{
    public class SmtpService : IServiceStandIn
    {
        readonly List<XElement> received = new List<XElement>();

        public string Prefix => "/smtp";

        public SmtpService()
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(Environment.GetEnvironmentVariable("OBROTRA_SMTP_PORT") ?? "2525"));
            listener.Start();
            Console.WriteLine("SMTP on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => { try { Session(client); } catch (Exception ex) { Console.WriteLine(ex); } });
                }
            }) { IsBackground = true }.Start();
        }

        public void Handle(HttpListenerContext ctx)
        {
            lock (received) Program.Reply(ctx, 200, new XElement("received", received).ToString(), "text/xml; charset=utf-8");
        }

        void Session(TcpClient client)
        {
            using (client)
            {
                var reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 127.0.0.1 SMTP stand-in ready");
                string from = null, line;
                var to = new List<string>();
                while ((line = reader.ReadLine()) != null)
                {
                    Console.WriteLine(DateTime.Now.ToString("s") + " SMTP " + line);
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    string address = Regex.Match(line, "<([^>]*)>").Groups[1].Value;
                    if (verb == "EHLO" || verb == "HELO" || verb == "RSET")
                    { from = null; to.Clear(); writer.WriteLine("250 127.0.0.1"); }
                    else if (verb == "NOOP") writer.WriteLine("250 OK");
                    else if (verb == "QUIT") { writer.WriteLine("221 Bye"); return; }
                    else if (verb == "MAIL" && line.ToUpperInvariant().StartsWith("MAIL FROM:"))
                    { from = address; to.Clear(); writer.WriteLine("250 OK"); }
                    else if (verb == "RCPT" && from == null) writer.WriteLine("503 MAIL first");
                    else if (verb == "RCPT" && address.Contains("@")) { to.Add(address); writer.WriteLine("250 OK"); }
                    else if (verb == "DATA" && to.Count == 0) writer.WriteLine("503 RCPT first");
                    else if (verb == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var data = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        if (line == null) return;
                        lock (received)
                        {
                            received.Add(new XElement("mail", new XAttribute("from", from), new XAttribute("to", string.Join(",", to)),
                                new XAttribute("at", DateTime.Now.ToString("s")), new XElement("data", data.ToString()), new XElement("text", Text(data.ToString()))));
                            writer.WriteLine("250 OK message " + received.Count + " kept");
                        }
                        from = null;
                        to.Clear();
                    }
                    else writer.WriteLine("502 Command not implemented");
                }
            }
        }

        /// <summary>The body of a single-part message, decoded when it is sent in base64 (in its charset, else UTF-8).</summary>
        static string Text(string message)
        {
            int end = message.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (end < 0) return "";
            string headers = message.Substring(0, end), body = message.Substring(end + 4);
            if (!Regex.IsMatch(headers, @"^Content-Transfer-Encoding:\s*base64", RegexOptions.IgnoreCase | RegexOptions.Multiline)) return body;
            string charset = Regex.Match(headers, "charset=\"?([^\";\r\n]+)", RegexOptions.IgnoreCase).Groups[1].Value;
            return Encoding.GetEncoding(charset == "" ? "utf-8" : charset).GetString(Convert.FromBase64String(body));
        }
    }
}
