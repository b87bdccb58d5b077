// Stand-in for a Mitsubishi PLC (or a Keyence KV in MC mode) on Ethernet: answers the MC protocol in 3E binary, 3E ASCII
// and 1E binary frames over TCP on 127.0.0.1, batch read/write in word and bit units, from word devices (D, W, R, ZR, SD)
// and bit devices (M, X, Y, B, L, S, SM) kept in memory. The frame kind is told by each request's first byte.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Devices
{
    public sealed class McDevice : IDisposable
    {
        sealed class Area
        {
            public string Name; public byte Code; public bool Bit; public bool Hex; public Dictionary<int, ushort> Cells = new Dictionary<int, ushort>();
        }

        // 3E ASCII name (1E code = the name's two characters, '*' as space), 3E binary code, bit device, hex numbering
        readonly Area[] areas =
        {
            new Area { Name = "D*", Code = 0xA8 }, new Area { Name = "W*", Code = 0xB4, Hex = true },
            new Area { Name = "R*", Code = 0xAF }, new Area { Name = "ZR", Code = 0xB0, Hex = true },
            new Area { Name = "SD", Code = 0xA9 },
            new Area { Name = "M*", Code = 0x90, Bit = true }, new Area { Name = "X*", Code = 0x9C, Bit = true, Hex = true },
            new Area { Name = "Y*", Code = 0x9D, Bit = true, Hex = true }, new Area { Name = "B*", Code = 0xA0, Bit = true, Hex = true },
            new Area { Name = "L*", Code = 0x92, Bit = true }, new Area { Name = "S*", Code = 0x98, Bit = true },
            new Area { Name = "SM", Code = 0x91, Bit = true },
        };
        readonly TcpListener listener;
        readonly object sync = new object();

        public int Port { get; }

        public McDevice(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
            // one read of each frame kind, so that the first request of a client is answered as fast as the rest
            Handle(new MemoryStream(new byte[] { 0x50, 0, 0, 0xFF, 0xFF, 3, 0, 12, 0, 10, 0, 1, 4, 0, 0, 0, 0, 0, 0xA8, 1, 0 }));
            Handle(new MemoryStream(Encoding.ASCII.GetBytes("500000FF03FF000018000A04010000D*0000000001")));
            Handle(new MemoryStream(new byte[] { 1, 0xFF, 10, 0, 0, 0, 0, 0, 0x20, 0x44, 1, 0 }));
        }

        public void Dispose() => listener.Stop();

        public static int Run(string[] args)
        {
            var dev = new McDevice(args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("MC device (3E binary, 3E ASCII, 1E) on 127.0.0.1:" + dev.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        // the accepting thread serves its client at once; the next client gets a new accepting thread
        void Accept()
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; } // listener stopped
            new Thread(Accept) { IsBackground = true }.Start();
            Serve(client);
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var s = client.GetStream())
            {
                try
                {
                    byte[] reply;
                    while ((reply = Handle(s)) != null) s.Write(reply, 0, reply.Length);
                }
                catch (Exception) { } // client gone
            }
        }

        // one request in, its reply out (null: stream ended or not a request)
        byte[] Handle(Stream s)
        {
            var first = Read(s, 1);
            return first == null ? null : first[0] == 0x50 ? Binary3E(s) : first[0] == (byte)'5' ? Ascii3E(s) : Frame1E(s, first[0]);
        }

        static bool Fill(Stream s, byte[] buf, int off, int n)
        {
            while (n > 0)
            {
                int k = s.Read(buf, off, n);
                if (k <= 0) return false;
                off += k; n -= k;
            }
            return true;
        }

        static byte[] Read(Stream s, int n)
        {
            var buf = new byte[n];
            return Fill(s, buf, 0, n) ? buf : null;
        }

        // Batch read (values == null) or write in word (bitUnit false) or bit units; returns the end code, 0 = OK.
        ushort Exec(Area area, bool bitUnit, int addr, int points, ushort[] values, out ushort[] read)
        {
            read = new ushort[0];
            if (area == null) return 0xC05C;
            if (area.Bit != bitUnit) return 0xC05B;
            if (points < 1 || addr + points > 0x1000000) return 0xC056;
            lock (sync)
            {
                if (values == null) read = Enumerable.Range(addr, points).Select(a => area.Cells.TryGetValue(a, out ushort v) ? v : (ushort)0).ToArray();
                else for (int i = 0; i < points && i < values.Length; i++) area.Cells[addr + i] = values[i];
            }
            return 0;
        }

        // bits in binary frames: 2 points per byte, the first in the high nibble
        static ushort[] UnpackBits(byte[] data, int off, int points) =>
            Enumerable.Range(0, points).Select(i => (ushort)(off + i / 2 < data.Length ? (data[off + i / 2] >> (i % 2 == 0 ? 4 : 0)) & 1 : 0)).ToArray();

        static byte[] PackBits(ushort[] bits)
        {
            var b = new byte[(bits.Length + 1) / 2];
            for (int i = 0; i < bits.Length; i++) if (bits[i] != 0) b[i / 2] |= (byte)(i % 2 == 0 ? 0x10 : 0x01);
            return b;
        }

        static ushort[] UnpackWords(byte[] data, int off, int points) =>
            Enumerable.Range(0, points).Select(i => off + 2 * i + 1 < data.Length ? BitConverter.ToUInt16(data, off + 2 * i) : (ushort)0).ToArray();

        static byte[] PackWords(ushort[] words) => words.SelectMany(BitConverter.GetBytes).ToArray();

        // 3E binary: 50 00 net pc io(2) st len(2) | timer(2) cmd(2) sub(2) dev#(3) code pts(2) data
        byte[] Binary3E(Stream s)
        {
            var head = Read(s, 8);
            if (head == null) return null;
            var body = Read(s, head[6] | head[7] << 8);
            if (body == null || body.Length < 12) return null;
            int cmd = body[2] | body[3] << 8, addr = body[6] | body[7] << 8 | body[8] << 16, points = body[10] | body[11] << 8;
            bool bit = body[4] == 1, write = cmd == 0x1401;
            ushort[] read = new ushort[0];
            ushort end = cmd != 0x0401 && !write ? (ushort)0xC059 : Exec(areas.FirstOrDefault(a => a.Code == body[9]), bit, addr, points,
                write ? (bit ? UnpackBits(body, 12, points) : UnpackWords(body, 12, points)) : null, out read);
            byte[] data = bit ? PackBits(read) : PackWords(read);
            var reply = new byte[11 + data.Length];
            reply[0] = 0xD0;
            Array.Copy(head, 1, reply, 2, 5); // net, pc, io, station
            BitConverter.GetBytes((ushort)(2 + data.Length)).CopyTo(reply, 7);
            BitConverter.GetBytes(end).CopyTo(reply, 9);
            data.CopyTo(reply, 11);
            return reply;
        }

        // 3E ASCII: "5000" net(2) pc(2) io(4) st(2) len(4) | timer(4) cmd(4) sub(4) name(2) dev#(6) pts(4) data; hex text, MSB first
        byte[] Ascii3E(Stream s)
        {
            var head = Read(s, 17);
            if (head == null) return null;
            string h = "5" + Encoding.ASCII.GetString(head);
            var raw = Read(s, int.Parse(h.Substring(14, 4), NumberStyles.HexNumber));
            if (raw == null || raw.Length < 24) return null;
            string b = Encoding.ASCII.GetString(raw);
            string cmd = b.Substring(4, 4);
            bool bit = b.Substring(8, 4) == "0001", write = cmd == "1401";
            var area = areas.FirstOrDefault(a => a.Name == b.Substring(12, 2));
            int addr = area == null ? 0 : Convert.ToInt32(b.Substring(14, 6), area.Hex ? 16 : 10), points = Convert.ToInt32(b.Substring(20, 4), 16);
            ushort[] values = null, read = new ushort[0];
            if (write) values = bit
                ? Enumerable.Range(0, points).Select(i => (ushort)(24 + i < b.Length && b[24 + i] == '1' ? 1 : 0)).ToArray()
                : Enumerable.Range(0, points).Select(i => 28 + 4 * i <= b.Length ? Convert.ToUInt16(b.Substring(24 + 4 * i, 4), 16) : (ushort)0).ToArray();
            ushort end = cmd != "0401" && !write ? (ushort)0xC059 : Exec(area, bit, addr, points, values, out read);
            string data = string.Concat(read.Select(v => bit ? (v != 0 ? "1" : "0") : v.ToString("X4")));
            return Encoding.ASCII.GetBytes("D000" + h.Substring(4, 10) + (4 + data.Length).ToString("X4") + end.ToString("X4") + data);
        }

        // 1E binary: sub(00 bit read, 01 word read, 02 bit write, 03 word write) pc timer(2) dev#(4) code(2) n(0 = 256) 00 data
        byte[] Frame1E(Stream s, byte sub)
        {
            var head = Read(s, 11);
            if (head == null || sub > 3) return null;
            int addr = BitConverter.ToInt32(head, 3), points = head[9] == 0 ? 256 : head[9];
            bool bit = sub % 2 == 0, write = sub >= 2;
            string name = (((char)head[8]).ToString() + (char)head[7]).Replace(' ', '*');
            ushort[] values = null, read;
            if (write)
            {
                var data = Read(s, bit ? (points + 1) / 2 : points * 2);
                if (data == null) return null;
                values = bit ? UnpackBits(data, 0, points) : UnpackWords(data, 0, points);
            }
            ushort end = Exec(areas.FirstOrDefault(a => a.Name == name), bit, addr, points, values, out read);
            if (end != 0) return new byte[] { (byte)(sub | 0x80), 0x5B, (byte)end };
            return new byte[] { (byte)(sub | 0x80), 0x00 }.Concat(bit ? PackBits(read) : PackWords(read)).ToArray();
        }
    }
}
