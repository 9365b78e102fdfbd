/*
 * Accepts SMTP sessions on loopback on a background thread, one connection at a time, and keeps
 * each message body. Every command gets a success reply. After DATA, lines are collected until a
 * line holding only '.', then the text is stored with quoted-printable soft breaks and =3D undone.
 * Messages hands out a copy under the same lock the server thread adds with. Dispose stops the
 * listener, which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Obdanor.Tests
{
    // An SMTP server on the port of the site's SMTPServer setting that keeps the mails it is sent.
    public sealed class MailSink : IDisposable
    {
        /// <summary>
        /// The port is fixed, so a second MailSink while one is listening fails in Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 2525);
        private readonly List<string> messages = new List<string>();

        public MailSink()
        {
            listener.Start();
            // A background thread, so the blocked accept does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string[] Messages
        {
            // A copy, so callers can enumerate while the server thread keeps adding.
            get { lock (messages) return messages.ToArray(); }
        }

        private void Serve()
        {
            // Stopping the listener makes AcceptTcpClient throw, and the empty catch turns that
            // into the thread's end; any other error also ends serving for good.
            try
            {
                while (true)
                {
                    // Clients are served one after another, so a second one waits until the first
                    // quits or disconnects.
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        writer.WriteLine("220 localhost");
                        // data is null outside a DATA section and holds the collected text inside
                        // one.
                        string line, data = null;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (data != null && line != ".") data += line + "\n";
                            else if (data != null)
                            {
                                // Undoes soft line breaks and the encoded '=' so tests can search
                                // the text; other =XX codes stay as sent. For example
                                // "a=\nb=3Dc\n" is stored as "ab=c\n".
                                lock (messages) messages.Add(data.Replace("=\n", "").Replace("=3D", "="));
                                data = null;
                                writer.WriteLine("250 OK");
                            }
                            else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                            {
                                data = "";
                                writer.WriteLine("354 go on");
                            }
                            else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else writer.WriteLine("250 OK");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Stops accepting; the serving thread then leaves through its catch.
            listener.Stop();
        }
    }
}
