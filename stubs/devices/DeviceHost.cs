// Device stand-ins: the transports a stream device shares (a TCP port of 127.0.0.1, a pseudo-terminal),
// its background threads, and the sockets and ptys it closes on Dispose.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Devices
{
    public abstract class DeviceHost : IDisposable
    {
        /// <summary>Answers the requests read from one connection: read(buffer) gives the bytes got, write sends a reply; idleOk: a read of 0 only idles (pty).</summary>
        protected delegate void Serve(Func<byte[], int> read, Action<byte[]> write, bool idleOk);

        readonly List<IDisposable> open = new List<IDisposable>();
        protected volatile bool closed;

        /// <summary>Serves each client of a TCP port of 127.0.0.1 (0 = a free one); returns the port.</summary>
        protected int ServeTcp(Serve serve, int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Track(listener.Server);
            Background(() =>
            {
                while (!closed)
                {
                    Socket client = listener.AcceptSocket();
                    Track(client);
                    Background(() => serve(buf => client.Receive(buf), reply => client.Send(reply), false));
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Serves a new pseudo-terminal; returns the path the client opens as its serial port.</summary>
        protected string ServePty(Serve serve)
        {
            var pty = new Pty();
            Track(pty);
            Background(() => serve(buf => pty.Read(buf, 100), pty.Write, true));
            return pty.SlaveName;
        }

        protected void Track(IDisposable d)
        {
            lock (open) open.Add(d);
        }

        protected void Background(Action body)
        {
            new Thread(() => { try { body(); } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            closed = true;
            lock (open) foreach (var d in open) d.Dispose();
        }
    }
}
