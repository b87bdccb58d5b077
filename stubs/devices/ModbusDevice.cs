// Stands in for a Modbus PLC (slave): keeps coils, discrete inputs, holding and input registers and answers
// function codes 1-6, 15 and 16 from them over Modbus TCP, TCP frames over UDP, Modbus ASCII over TCP, UDP or a pty,
// and Modbus RTU on a pty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Devices
{
    public sealed class ModbusDevice : DeviceHost
    {
        /// <summary>How frames are cut from a byte stream and answered; one per wire format (MBAP, ASCII, RTU).</summary>
        public sealed class Framing
        {
            /// <summary>Length of the first whole frame in buf[0..n), or 0 while it is incomplete.</summary>
            public Func<byte[], int, int> FrameLength;
            /// <summary>The reply frame to a request frame, or null for no reply.</summary>
            public Func<ModbusDevice, byte[], byte[]> Answer;
        }

        /// <summary>Modbus TCP: MBAP header (transaction, protocol, length, unit) + PDU.</summary>
        public static readonly Framing Mbap = new Framing
        {
            FrameLength = (b, n) => n >= 6 && n >= 6 + (b[4] << 8 | b[5]) ? 6 + (b[4] << 8 | b[5]) : 0,
            Answer = (d, f) =>
            {
                byte[] pdu = f.Length > 7 ? d.Answer(f[6], f.Skip(7).ToArray()) : null;
                if (pdu == null) return null;
                int len = pdu.Length + 1;
                return f.Take(4).Concat(new[] { (byte)(len >> 8), (byte)len, f[6] }).Concat(pdu).ToArray();
            }
        };

        /// <summary>Modbus ASCII: ':' + hex(unit PDU LRC) + CR LF.</summary>
        public static readonly Framing Ascii = new Framing
        {
            FrameLength = (b, n) => Array.IndexOf(b, (byte)'\n', 0, n) + 1,
            Answer = (d, f) =>
            {
                string text = Encoding.ASCII.GetString(f).Trim();
                if (!text.StartsWith(":") || text.Length < 7 || text.Length % 2 == 0) return null;
                byte[] b;
                try { b = Enumerable.Range(0, (text.Length - 1) / 2).Select(i => Convert.ToByte(text.Substring(1 + 2 * i, 2), 16)).ToArray(); }
                catch (FormatException) { return null; }
                if (Lrc(b, b.Length) != 0) return null;
                byte[] pdu = d.Answer(b[0], b.Skip(1).Take(b.Length - 2).ToArray());
                if (pdu == null) return null;
                byte[] reply = new[] { b[0] }.Concat(pdu).ToArray();
                reply = reply.Concat(new[] { (byte)-Lrc(reply, reply.Length) }).ToArray();
                return Encoding.ASCII.GetBytes(":" + BitConverter.ToString(reply).Replace("-", "") + "\r\n");
            }
        };

        /// <summary>Modbus RTU: unit + PDU + CRC-16 (poly 0xA001, low byte first); the length follows from the function code.</summary>
        public static readonly Framing Rtu = new Framing
        {
            FrameLength = (b, n) =>
            {
                if (n < 2) return 0;
                int len = b[1] == 15 || b[1] == 16 ? (n < 7 ? 0 : 9 + b[6]) : b[1] <= 6 ? 8 : n;
                return len <= n ? len : 0;
            },
            Answer = (d, f) =>
            {
                if (f.Length < 4 || Crc(f, f.Length) != 0) return null;
                byte[] pdu = d.Answer(f[0], f.Skip(1).Take(f.Length - 3).ToArray());
                if (pdu == null) return null;
                byte[] reply = new[] { f[0] }.Concat(pdu).ToArray();
                ushort crc = Crc(reply, reply.Length);
                return reply.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
            }
        };

        /// <summary>CRC-16/Modbus; over a frame that ends with its own CRC (low byte first) it is 0.</summary>
        static ushort Crc(byte[] b, int n)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < n; i++)
            {
                crc ^= b[i];
                for (int j = 0; j < 8; j++) crc = (ushort)((crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        static byte Lrc(byte[] b, int n)
        {
            byte sum = 0;
            for (int i = 0; i < n; i++) sum += b[i];
            return sum;
        }

        public readonly bool[] Coils = new bool[65536];
        public readonly bool[] DiscreteInputs = new bool[65536];
        public readonly ushort[] HoldingRegisters = new ushort[65536];
        public readonly ushort[] InputRegisters = new ushort[65536];

        /// <summary>The unit (slave) address this device answers to.</summary>
        public byte Unit { get; set; } = 1;

        readonly object sync = new object();

        /// <summary>Answers one request PDU (function code + data) for the given unit; null when it is not addressed.</summary>
        public byte[] Answer(byte unit, byte[] pdu)
        {
            if (unit != Unit || pdu.Length < 5) return null;
            byte fc = pdu[0];
            int addr = pdu[1] << 8 | pdu[2], qty = pdu[3] << 8 | pdu[4];
            lock (sync)
            {
                switch (fc)
                {
                    case 1:
                    case 2:
                    {
                        bool[] bits = fc == 1 ? Coils : DiscreteInputs;
                        if (addr + qty > bits.Length) return Exception(fc, 2);
                        byte[] r = new byte[2 + (qty + 7) / 8];
                        r[0] = fc;
                        r[1] = (byte)(r.Length - 2);
                        for (int i = 0; i < qty; i++)
                            if (bits[addr + i]) r[2 + i / 8] |= (byte)(1 << (i % 8));
                        return r;
                    }
                    case 3:
                    case 4:
                    {
                        ushort[] regs = fc == 3 ? HoldingRegisters : InputRegisters;
                        if (addr + qty > regs.Length) return Exception(fc, 2);
                        byte[] r = new byte[2 + 2 * qty];
                        r[0] = fc;
                        r[1] = (byte)(2 * qty);
                        for (int i = 0; i < qty; i++)
                        {
                            r[2 + 2 * i] = (byte)(regs[addr + i] >> 8);
                            r[3 + 2 * i] = (byte)regs[addr + i];
                        }
                        return r;
                    }
                    case 5:
                        if (qty != 0xFF00 && qty != 0) return Exception(fc, 3);
                        Coils[addr] = qty == 0xFF00;
                        return pdu;
                    case 6:
                        HoldingRegisters[addr] = (ushort)qty;
                        return pdu;
                    case 15:
                        if (pdu.Length < 6 + pdu[5] || addr + qty > Coils.Length) return Exception(fc, 2);
                        for (int i = 0; i < qty; i++)
                            Coils[addr + i] = (pdu[6 + i / 8] >> (i % 8) & 1) == 1;
                        return pdu.Take(5).ToArray();
                    case 16:
                        if (pdu.Length < 6 + 2 * qty || addr + qty > HoldingRegisters.Length) return Exception(fc, 2);
                        for (int i = 0; i < qty; i++)
                            HoldingRegisters[addr + i] = (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]);
                        return pdu.Take(5).ToArray();
                    default:
                        return Exception(fc, 1);
                }
            }
        }

        static byte[] Exception(byte fc, byte code)
        {
            return new[] { (byte)(fc | 0x80), code };
        }

        /// <summary>Serves the framing on a TCP port of 127.0.0.1 (0 = a free one); returns the port.</summary>
        public int ServeTcp(Framing framing, int port = 0) => ServeTcp((read, write, idleOk) => ServeStream(framing, read, write, idleOk), port);

        /// <summary>Serves the framing on a UDP port of 127.0.0.1, one frame per datagram; returns the port.</summary>
        public int ServeUdp(Framing framing, int port = 0)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
            Track(socket);
            Background(() =>
            {
                byte[] buf = new byte[4096];
                while (!closed)
                {
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    int n = socket.ReceiveFrom(buf, ref from);
                    byte[] reply = framing.Answer(this, buf.Take(n).ToArray());
                    if (reply != null) socket.SendTo(reply, from);
                }
            });
            return ((IPEndPoint)socket.LocalEndPoint).Port;
        }

        /// <summary>Serves the framing on a new pseudo-terminal; returns the path the client opens as its serial port.</summary>
        public string ServePty(Framing framing) => ServePty((read, write, idleOk) => ServeStream(framing, read, write, idleOk));

        /// <summary>Cuts frames from a stream and writes each reply in one piece; a read of 0 ends a socket, a pty just idles.</summary>
        void ServeStream(Framing framing, Func<byte[], int> read, Action<byte[]> write, bool idleOk)
        {
            byte[] buf = new byte[4096], chunk = new byte[4096];
            int n = 0;
            while (!closed)
            {
                int got = read(chunk);
                if (got <= 0)
                {
                    if (idleOk) continue;
                    return;
                }
                if (n + got > buf.Length) n = 0;
                Array.Copy(chunk, 0, buf, n, got);
                n += got;
                int len;
                while ((len = framing.FrameLength(buf, n)) > 0)
                {
                    byte[] reply = framing.Answer(this, buf.Take(len).ToArray());
                    Array.Copy(buf, len, buf, 0, n - len);
                    n -= len;
                    if (reply != null) write(reply);
                }
            }
        }

        /// <summary>Command line: modbus [tcp=PORT] [udp=PORT] [ascii-tcp=PORT] [ascii-udp=PORT] [ascii-pty] [rtu-pty] [unit=N]</summary>
        public static int Run(string[] args)
        {
            var device = new ModbusDevice();
            var opts = args.Skip(1).Select(a => a.Split('=')).ToList();
            foreach (var o in opts.Where(o => o[0] == "unit")) device.Unit = byte.Parse(o[1]);
            if (opts.All(o => o[0] == "unit")) opts.Add(new[] { "tcp", "502" });
            foreach (var o in opts)
            {
                int port = o.Length > 1 ? int.Parse(o[1]) : 0;
                switch (o[0])
                {
                    case "tcp": Console.WriteLine("tcp 127.0.0.1:" + device.ServeTcp(Mbap, port)); break;
                    case "udp": Console.WriteLine("udp 127.0.0.1:" + device.ServeUdp(Mbap, port)); break;
                    case "ascii-tcp": Console.WriteLine("ascii-tcp 127.0.0.1:" + device.ServeTcp(Ascii, port)); break;
                    case "ascii-udp": Console.WriteLine("ascii-udp 127.0.0.1:" + device.ServeUdp(Ascii, port)); break;
                    case "ascii-pty": Console.WriteLine("ascii-pty " + device.ServePty(Ascii)); break;
                    case "rtu-pty": Console.WriteLine("rtu-pty " + device.ServePty(Rtu)); break;
                    case "unit": break;
                    default:
                        Console.Error.WriteLine("usage: mono Devices.exe modbus [tcp=PORT] [udp=PORT] [ascii-tcp=PORT] [ascii-udp=PORT] [ascii-pty] [rtu-pty] [unit=N]");
                        return 2;
                }
            }
            Console.WriteLine("unit " + device.Unit + "; Ctrl+C to stop");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
