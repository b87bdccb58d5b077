// Stand-in for the BMS (battery management board) BMS Pro monitors: keeps the pack's state, answers the 0x1D
// status poll from it and sets its clock from a 0x71 frame, on a pseudo-terminal (serial, RS485 with D6)
// and on the CAN link of the zlgcan stand-in (TCP 127.0.0.1, 13-byte frames: id uint32 LE, len, 8 data bytes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Devices
{
    public sealed class BmsDevice : IDisposable
    {
        public const uint CanRequestId = 0x670, CanReplyId = 0x671;

        // state
        public List<int> Cells = new List<int> { 3312, 3305, 3298, 3321, 3287, 3309, 3315, 3302, 3296, 3318, 3307, 3311, 3290, 3325, 3300, 3304 };
        public float Current = -12.5f;
        public int Remain = 80000, Full = 100000, Design = 105000, ToFull = 0xFFFF, Left = 384, Cycles = 123;
        public byte Soc = 80, SocK = 80, ChgMos = 1, DsgMos = 1, Charging = 0, Discharging = 1;
        public float[] Temps = { 25f, 26.5f, 24f, 25.5f, 31f, 28f };   // T1-T4, T5 MOS, T6 board
        public readonly byte[] Alarms = new byte[92];                  // reply bytes [8..11], [13], [40..43], [47..60]
        TimeSpan clockOffset = TimeSpan.Zero;
        public DateTime Clock => DateTime.Now + clockOffset;
        public bool ClockSet { get; private set; }
        public byte[] LastRequest { get; private set; }

        static readonly int[] AlarmBytes = { 8, 9, 10, 11, 13, 40, 41, 42, 43, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60 };
        readonly object gate = new object();
        volatile bool stop;
        Pty pty;
        TcpListener can;

        /// <summary>Answers one request frame (EB/EA .. F5) from the state; null when it has no answer.</summary>
        public byte[] Answer(byte[] req)
        {
            if (req.Length < 8 || req[req.Length - 1] != 0xF5) return null;
            lock (gate)
            {
                LastRequest = req;
                if (req[5] == 0x1D) return StatusFrame(req[1]);
                if (req[5] == 0x71 && req.Length >= 16)
                {
                    var t = new DateTime(2000 + Bcd(req[6]), Bcd(req[7]), Bcd(req[8]), Bcd(req[9]), Bcd(req[10]), Bcd(req[11]));
                    clockOffset = t - DateTime.Now;
                    ClockSet = true;
                    Console.WriteLine("bms: clock set to " + t.ToString("yyyy-MM-dd HH:mm:ss") + " weekday " + req[12] + " (header " + req[1].ToString("X2") + ")");
                    return Frame(req[1], 0xFF, 0x71, new byte[0]);
                }
            }
            return null;
        }

        static int Bcd(byte b) => (b >> 4) * 10 + (b & 0x0F);

        byte[] StatusFrame(byte header)
        {
            var d = new byte[86 + 2 * Cells.Count];   // bytes [6..] of the reply
            Action<int, int, int> be = (pos, v, n) => { for (int k = 0; k < n; k++) d[pos - 6 + k] = (byte)(v >> (8 * (n - 1 - k))); };
            Action<int, float> fl = (pos, v) => Array.Copy(BitConverter.GetBytes(v), 0, d, pos - 6, 4);
            foreach (int a in AlarmBytes) d[a - 6] = Alarms[a];
            d[0] = (byte)Cells.Count;
            fl(14, Current);
            be(18, Remain, 4); be(22, Full, 4); be(26, Design, 4);
            be(30, ToFull, 2); be(32, Left, 2);
            d[44 - 6] = Soc;
            for (int i = 0; i < 6; i++) fl(61 + 4 * i, Temps[i]);
            d[85 - 6] = ChgMos; d[86 - 6] = DsgMos; d[87 - 6] = Charging; d[88 - 6] = Discharging; d[89 - 6] = SocK;
            be(90, Cycles, 2);
            for (int i = 0; i < Cells.Count; i++) be(92 + 2 * i, Cells[i], 2);
            return Frame(header, 0x77, 0x1D, d);
        }

        // EB hdr 01 len type cmd data.. X F5, [3] = frame length (low byte), X = [3]^[4]^[5]
        static byte[] Frame(byte header, byte type, byte cmd, byte[] data)
        {
            var f = new byte[8 + data.Length];
            f[0] = 0xEB; f[1] = header; f[2] = 0x01; f[3] = (byte)f.Length; f[4] = type; f[5] = cmd;
            data.CopyTo(f, 6);
            f[f.Length - 2] = (byte)(f[3] ^ f[4] ^ f[5]);
            f[f.Length - 1] = 0xF5;
            return f;
        }

        /// <summary>Changes the state: "cell 3 3350", "cells 8", "current -5.2", "temp 5 60", "alarm 43 1", "mos 1 0", ...</summary>
        public string Apply(string line)
        {
            var w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            Func<int, int> n = i => int.Parse(w[i]);
            lock (gate)
            {
                try
                {
                    switch (w[0])
                    {
                        case "cell": Cells[n(1) - 1] = n(2); break;
                        case "cells": while (Cells.Count > n(1)) Cells.RemoveAt(Cells.Count - 1); while (Cells.Count < n(1)) Cells.Add(3300); break;
                        case "current": Current = float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture); break;
                        case "remain": Remain = n(1); break;
                        case "full": Full = n(1); break;
                        case "design": Design = n(1); break;
                        case "soc": Soc = (byte)n(1); break;
                        case "sock": SocK = (byte)n(1); break;
                        case "tofull": ToFull = n(1); break;
                        case "left": Left = n(1); break;
                        case "cycles": Cycles = n(1); break;
                        case "temp": Temps[n(1) - 1] = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture); break;
                        case "mos": ChgMos = (byte)n(1); DsgMos = (byte)n(2); break;
                        case "state": Charging = (byte)n(1); Discharging = (byte)n(2); break;
                        case "alarm":
                            if (!AlarmBytes.Contains(n(1))) return "alarm bytes: " + string.Join(",", AlarmBytes);
                            Alarms[n(1)] = (byte)Convert.ToInt32(w[2], w[2].StartsWith("0x") ? 16 : 10);
                            break;
                        case "show": break;
                        default: return "commands: cell i mV | cells n | current A | remain|full|design mAh | soc|sock % | tofull|left min | cycles n | temp 1-6 C | mos chg dsg | state chg dsg | alarm byte value | show";
                    }
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    return "bad command: " + line;
                }
                return string.Format("cells {0} [{1}] current {2} A remain {3} full {4} soc {5}% temps [{6}] mos {7}/{8} chg/dsg {9}/{10} alarms [{11}] clock {12:yyyy-MM-dd HH:mm:ss}",
                    Cells.Count, string.Join(" ", Cells), Current, Remain, Full, Soc, string.Join(" ", Temps), ChgMos, DsgMos, Charging, Discharging,
                    string.Join(" ", AlarmBytes.Where(a => Alarms[a] != 0).Select(a => a + "=" + Alarms[a])), Clock);
            }
        }

        /// <summary>Serves the serial link on a new pseudo-terminal; returns the path the program opens.</summary>
        public string ServePty()
        {
            pty = new Pty();
            new Thread(() =>
            {
                var got = new List<byte>();
                var buf = new byte[512];
                while (!stop)
                {
                    int k = pty.Read(buf, 100);
                    if (k == 0) { got.Clear(); continue; }   // a pause ends a half frame
                    got.AddRange(buf.Take(k));
                    foreach (var req in TakeFrames(got)) { var r = Answer(req); if (r != null) pty.Write(r); }
                }
            }) { IsBackground = true }.Start();
            return pty.SlaveName;
        }

        // requests: EB/EA .. F5 (no F5 inside a request); bytes before a header are dropped
        static IEnumerable<byte[]> TakeFrames(List<byte> got)
        {
            var frames = new List<byte[]>();
            while (true)
            {
                int s = got.FindIndex(b => b == 0xEB || b == 0xEA);
                if (s < 0) { got.Clear(); break; }
                got.RemoveRange(0, s);
                int e = got.IndexOf(0xF5, Math.Min(6, got.Count));
                if (e < 0) break;
                frames.Add(got.Take(e + 1).ToArray());
                got.RemoveRange(0, e + 1);
            }
            return frames;
        }

        /// <summary>Serves the CAN link (zlgcan stand-in) on 127.0.0.1:port (0 = a free port); returns the port.</summary>
        public int ServeCan(int port)
        {
            can = new TcpListener(IPAddress.Loopback, port);
            can.Start();
            new Thread(() =>
            {
                while (!stop)
                {
                    TcpClient c;
                    try { c = can.AcceptTcpClient(); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
                    new Thread(() => ServeCanClient(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)can.LocalEndpoint).Port;
        }

        void ServeCanClient(TcpClient c)
        {
            using (c)
            {
                var s = c.GetStream();
                var got = new List<byte>();
                var f = new byte[13];
                try
                {
                    while (!stop)
                    {
                        for (int k = 0; k < 13;) { int r = s.Read(f, k, 13 - k); if (r <= 0) return; k += r; }
                        if (BitConverter.ToUInt32(f, 0) != CanRequestId) continue;
                        got.AddRange(f.Skip(5).Take(Math.Min((int)f[4], 8)));
                        foreach (var req in TakeFrames(got))
                        {
                            var reply = Answer(req);
                            if (reply == null) continue;
                            for (int o = 0; o < reply.Length; o += 8)
                            {
                                var cf = new byte[13];
                                BitConverter.GetBytes(CanReplyId).CopyTo(cf, 0);
                                cf[4] = (byte)Math.Min(8, reply.Length - o);
                                Array.Copy(reply, o, cf, 5, cf[4]);
                                s.Write(cf, 0, 13);
                            }
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        public void Dispose()
        {
            stop = true;
            can?.Stop();
            Thread.Sleep(150);
            pty?.Dispose();
        }

        // mono Devices.exe bms [--can PORT | --no-can] [--file STATEFILE]; state commands on stdin or in STATEFILE
        public static int Run(string[] args)
        {
            var dev = new BmsDevice();
            int canPort = int.TryParse(Environment.GetEnvironmentVariable("ZLGCAN_PORT"), out int p) ? p : 6710;
            string file = null;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--can" && i + 1 < args.Length) canPort = int.Parse(args[++i]);
                else if (args[i] == "--no-can") canPort = -1;
                else if (args[i] == "--file" && i + 1 < args.Length) file = args[++i];
            }
            Console.WriteLine("bms: serial on " + dev.ServePty());
            if (canPort >= 0) Console.WriteLine("bms: CAN on 127.0.0.1:" + dev.ServeCan(canPort) + " (requests id 0x670, replies id 0x671)");
            Console.WriteLine(dev.Apply("show"));
            if (file != null)
                new Thread(() =>
                {
                    DateTime seen = DateTime.MinValue;
                    while (true)
                    {
                        Thread.Sleep(300);
                        if (!File.Exists(file) || File.GetLastWriteTimeUtc(file) == seen) continue;
                        seen = File.GetLastWriteTimeUtc(file);
                        foreach (var l in File.ReadAllLines(file)) Console.WriteLine(dev.Apply(l));
                    }
                }) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null) Console.WriteLine(dev.Apply(line));
            Thread.Sleep(Timeout.Infinite);   // runs until killed (Ctrl-C)
            return 0;
        }
    }
}
