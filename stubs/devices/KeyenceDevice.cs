// Stands in for a Keyence KV PLC on its upper link (host link): keeps relays (R, MR, LR, CR: channel*100 + bit 00-15;
// B, VB: hex), data devices (DM, EM, FM, ZF, TM, CM, VM; W: hex) and the RUN/PROGRAM mode, and answers the ASCII
// commands CR[nn]/CQ, RD/RDS and WR/WRS (.U default, .S, .D unsigned 32-bit, .L signed 32-bit, .H; low word first),
// ST/RS/STS/RSS, R1/R0/?M and the serial R/P/?K, each ended by CR and answered with CR LF ("OK", values, "E0" for a
// bad device or value, "E1" for a bad command), over TCP on 127.0.0.1 or a pty. ?M/?K answer the mode: "1" in RUN, "0" in
// PROGRAM. WR of a value that is no number stores it as ASCII text, two characters a word, low byte first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace Devices
{
    public sealed class KeyenceDevice : DeviceHost
    {
        sealed class Area
        {
            public bool Bit, Hex, Relay;
            public readonly ushort[] Cells = new ushort[0x10000];
        }

        readonly Dictionary<string, Area> areas = new Dictionary<string, Area>
        {
            ["R"] = new Area { Bit = true, Relay = true }, ["MR"] = new Area { Bit = true, Relay = true },
            ["LR"] = new Area { Bit = true, Relay = true }, ["CR"] = new Area { Bit = true, Relay = true },
            ["B"] = new Area { Bit = true, Hex = true }, ["VB"] = new Area { Bit = true, Hex = true },
            ["DM"] = new Area(), ["EM"] = new Area(), ["FM"] = new Area(), ["ZF"] = new Area(), ["TM"] = new Area(),
            ["CM"] = new Area(), ["VM"] = new Area(), ["W"] = new Area { Hex = true },
        };
        readonly object sync = new object();

        /// <summary>RUN (true) or PROGRAM mode.</summary>
        public bool Running { get; set; } = true;
        /// <summary>Set by CR, cleared by CQ (serial communication start/end).</summary>
        public bool Connected { get; private set; }
        /// <summary>Station number a "CRnn" must carry to be answered.</summary>
        public int Station { get; set; }

        /// <summary>The reply to one command (without its CR), or null for none.</summary>
        public string Answer(string command)
        {
            string[] t = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0) return "E1";
            string op = t[0].ToUpperInvariant();
            lock (sync)
            {
                if (t.Length == 1 && op.StartsWith("CR") && op.Skip(2).All(char.IsDigit))
                {
                    if (op.Length > 2 && int.Parse(op.Substring(2)) != Station) return null;
                    Connected = true;
                    return "CC";
                }
                int n;
                switch (t.Length == 1 ? op : op + "_")
                {
                    case "CQ": Connected = false; return "CF";
                    case "R1": case "R": Running = true; return "OK";
                    case "R0": case "P": Running = false; return "OK";
                    case "?M": case "?K": return Running ? "1" : "0";
                    case "RD_": return t.Length == 2 ? Read(t[1], 1) : "E1";
                    case "RDS_": return t.Length == 3 && int.TryParse(t[2], out n) ? Read(t[1], n) : "E1";
                    case "WR_": return Write(t[1], 1, t.Skip(2).ToArray());
                    case "WRS_": return int.TryParse(t[2], out n) && t.Length == 3 + n ? Write(t[1], n, t.Skip(3).ToArray()) : "E1";
                    case "ST_": case "RS_": return t.Length == 2 ? Write(t[1] + ".B", 1, new[] { op == "ST" ? "1" : "0" }) : "E1";
                    case "STS_": case "RSS_":
                        return t.Length == 3 && int.TryParse(t[2], out n) ? Write(t[1] + ".B", n, Enumerable.Repeat(op == "STS" ? "1" : "0", n).ToArray()) : "E1";
                    default: return "E1";
                }
            }
        }

        // device token "DM100.S" → area, first cell, suffix ('\0' none; 'B' = a bit command on a relay)
        bool Parse(string token, int count, out Area area, out int cell, out char sfx)
        {
            string[] p = token.ToUpperInvariant().Split('.');
            string name = areas.Keys.FirstOrDefault(k => p[0].StartsWith(k)) ?? "", num = p[0].Substring(name.Length);
            sfx = p.Length == 1 ? '\0' : p.Length == 2 && p[1].Length == 1 ? p[1][0] : '?';
            cell = -1;
            if (!areas.TryGetValue(name, out area) || num.Length == 0) return false;
            if (!int.TryParse(num, area.Hex ? NumberStyles.HexNumber : NumberStyles.None, null, out cell)) return false;
            if (area.Relay)
            {
                if (cell % 100 > 15) return false;
                cell = cell / 100 * 16 + cell % 100;
            }
            bool ok = area.Bit ? sfx == '\0' || sfx == 'B' : "\0USDLH".IndexOf(sfx) >= 0;
            return ok && count > 0 && cell + count * Width(sfx) <= area.Cells.Length;
        }

        static int Width(char sfx) => sfx == 'D' || sfx == 'L' ? 2 : 1;

        string Read(string token, int count)
        {
            if (!Parse(token, count, out Area area, out int cell, out char sfx)) return "E0";
            ushort[] c = area.Cells;
            return string.Join(" ", Enumerable.Range(0, count).Select(i =>
            {
                int k = cell + i * Width(sfx);
                uint d = (uint)(c[k] | (k + 1 < c.Length ? c[k + 1] << 16 : 0));
                switch (sfx)
                {
                    case 'S': return ((short)c[k]).ToString();
                    case 'D': return d.ToString();
                    case 'L': return ((int)d).ToString();
                    case 'H': return c[k].ToString("X4");
                    default: return c[k].ToString();
                }
            }));
        }

        string Write(string token, int count, string[] values)
        {
            if (!Parse(token, count, out Area area, out int cell, out char sfx) || values.Length < count) return "E0";
            if (!area.Bit && sfx == '\0' && count == 1 && (values.Length > 1 || !long.TryParse(values[0], out _)))
            {
                byte[] text = Encoding.ASCII.GetBytes(string.Join(" ", values));
                if (cell + (text.Length + 1) / 2 > area.Cells.Length) return "E0";
                for (int i = 0; i < text.Length; i += 2)
                    area.Cells[cell + i / 2] = (ushort)(text[i] | (i + 1 < text.Length ? text[i + 1] << 8 : 0));
                return "OK";
            }
            var words = new List<ushort>();
            foreach (string v in values.Take(count))
            {
                bool ok;
                uint d;
                switch (area.Bit ? 'B' : sfx)
                {
                    case 'B': ok = v == "0" || v == "1"; d = v == "1" ? 1u : 0u; break;
                    case 'S': ok = short.TryParse(v, out short s); d = (ushort)s; break;
                    case 'D': ok = uint.TryParse(v, out d); break;
                    case 'L': ok = int.TryParse(v, out int l); d = (uint)l; break;
                    case 'H': ok = ushort.TryParse(v, NumberStyles.HexNumber, null, out ushort h); d = h; break;
                    default: ok = ushort.TryParse(v, out ushort u); d = u; break;
                }
                if (!ok) return "E0";
                words.Add((ushort)d);
                if (Width(sfx) == 2) words.Add((ushort)(d >> 16));
            }
            words.CopyTo(area.Cells, cell);
            return "OK";
        }

        /// <summary>Serves the upper link on a TCP port of 127.0.0.1 (0 = a free one); returns the port.</summary>
        public int ServeTcp(int port = 0) => ServeTcp(ServeStream, port);

        /// <summary>Serves the upper link on a new pseudo-terminal; returns the path the client opens as its serial port.</summary>
        public string ServePty() => ServePty(ServeStream);

        // cuts commands at CR (a LF is dropped) and writes each reply with CR LF in one piece
        void ServeStream(Func<byte[], int> read, Action<byte[]> write, bool idleOk)
        {
            var line = new StringBuilder();
            byte[] chunk = new byte[4096];
            while (!closed)
            {
                int got = read(chunk);
                if (got <= 0)
                {
                    if (idleOk) continue;
                    return;
                }
                foreach (char ch in Encoding.ASCII.GetString(chunk, 0, got))
                {
                    if (ch == '\n') continue;
                    if (ch != '\r')
                    {
                        line.Append(ch);
                        continue;
                    }
                    string reply = Answer(line.ToString());
                    line.Clear();
                    if (reply != null) write(Encoding.ASCII.GetBytes(reply + "\r\n"));
                }
            }
        }

        /// <summary>Command line: keyence [tcp=PORT] [pty] [station=N]</summary>
        public static int Run(string[] args)
        {
            var device = new KeyenceDevice();
            var opts = args.Skip(1).Select(a => a.Split('=')).ToList();
            foreach (var o in opts.Where(o => o[0] == "station")) device.Station = int.Parse(o[1]);
            if (opts.All(o => o[0] == "station")) opts.Add(new[] { "tcp", "8501" });
            foreach (var o in opts)
            {
                switch (o[0])
                {
                    case "tcp": Console.WriteLine("tcp 127.0.0.1:" + device.ServeTcp(o.Length > 1 ? int.Parse(o[1]) : 0)); break;
                    case "pty": Console.WriteLine("pty " + device.ServePty()); break;
                    case "station": break;
                    default:
                        Console.Error.WriteLine("usage: mono Devices.exe keyence [tcp=PORT] [pty] [station=N]");
                        return 2;
                }
            }
            Console.WriteLine("station " + device.Station + "; Ctrl+C to stop");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
