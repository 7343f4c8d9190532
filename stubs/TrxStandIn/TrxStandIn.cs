// Stand-in for the instrument, a device that can't be had here: up to four TRX modules, each a
// raw SCPI socket on port 5025 + its index. It answers the commands and queries that src/ sends,
// keeps an error queue, and computes each measurement from the source and sequence settings it
// was sent, plus a power offset.
// Usage: mono TrxStandIn.exe [--modules N] [--opt TEXT] [--ports RFIN,RFIO3] [--offset dB] [--host H]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TrxStandIn
{
    public class Instrument
    {
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<TcpClient> clients = new List<TcpClient>();

        public Instrument(string host, int modules, string options, string ports, double offset)
        {
            IPAddress address = Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            for (int i = 0; i < modules; i++)
            {
                TcpListener listener = new TcpListener(address, 5025 + i);
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                listeners.Add(listener);
                Module module = new Module(i, options, ports, offset);
                new Thread(() => Accept(listener, module)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Stops listening and drops every open connection, as if the modules had gone away.
        /// </summary>
        public void Stop()
        {
            listeners.ForEach(l => l.Stop());
            lock (clients)
                clients.ForEach(c => c.Close());
        }

        void Accept(TcpListener listener, Module module)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client, module)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
        }

        static void Serve(TcpClient client, Module module)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StringBuilder line = new StringBuilder();
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    if (b != '\n')
                    {
                        line.Append((char)b);
                        continue;
                    }
                    byte[] reply;
                    lock (module)
                        reply = module.Execute(line.ToString());
                    line.Clear();
                    if (reply != null)
                        stream.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception) { }
            client.Close();
        }

        static void Main(string[] args)
        {
            Dictionary<string, string> a = new Dictionary<string, string>
            {
                { "--modules", "2" }, { "--opt", "CAL,MSS" }, { "--ports", "RFIN" }, { "--offset", "0" }, { "--host", "127.0.0.1" }
            };
            for (int i = 0; i + 1 < args.Length; i += 2)
                a[args[i]] = args[i + 1];
            new Instrument(a["--host"], int.Parse(a["--modules"]), a["--opt"], a["--ports"],
                double.Parse(a["--offset"], CultureInfo.InvariantCulture));
            Console.WriteLine("TRX stand-in: {0} module(s) on {1}, ports 5025 and up", a["--modules"], a["--host"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    class Module
    {
        const double NoiseFloor = -120;
        static readonly string[] Waveforms = { "LTE_FDD_64QAM_20MHZ.WFM", "WLAN_11N_40MHZ.WFM" };

        readonly int index;
        readonly string options;
        readonly double offset;
        readonly List<string> ports = new List<string> { "RFIO1", "RFIO2" };
        readonly Queue<string> errors = new Queue<string>();
        readonly List<string> apps = new List<string> { "SEQAN" };
        readonly List<string> catalog = new List<string>();
        string app = "SEQAN", port = "RFIO1", waveform = "";
        double power, freq;
        bool output, list, arb, binary;
        int operCond, numAcq;
        Dictionary<int, double[]> steps = new Dictionary<int, double[]>();
        Dictionary<int, string[]> acqs = new Dictionary<int, string[]>();
        Dictionary<int, int> stats = new Dictionary<int, int>();
        float[] results = new float[0];

        public Module(int index, string options, string portList, double offset)
        {
            this.index = index;
            this.options = options;
            this.offset = offset;
            if (portList.Contains("RFIN"))
                ports.AddRange(new[] { "RFIN", "RFOUT" });
            if (portList.Contains("RFIO3"))
                ports.AddRange(new[] { "RFIO3", "RFIO4" });
            Reset();
        }

        void Reset()
        {
            power = -144;
            freq = 1000;
            output = list = arb = binary = false;
            port = "RFIO1";
            steps.Clear();
        }

        /// <summary>
        /// Runs one line of ';'-joined commands; the replies of its queries are joined in one line.
        /// </summary>
        public byte[] Execute(string line)
        {
            List<byte> reply = new List<byte>();
            // Each ';'-separated part is read as a full header from the root, unlike SCPI, where a
            // part with no leading colon continues from the path of the command before it in the
            // same message.
            foreach (string part in line.Split(';').Select(p => p.Trim()).Where(p => p != ""))
            {
                int space = part.IndexOf(' ');
                string header = string.Join(":", (space < 0 ? part : part.Substring(0, space)).TrimStart(':').Split(':').Select(Short));
                string arg = space < 0 ? "" : part.Substring(space + 1).Trim();
                object answer = Run(header, arg);
                if (answer == null)
                    continue;
                if (reply.Count > 0)
                    reply.Add((byte)';');
                reply.AddRange(answer as byte[] ?? Encoding.ASCII.GetBytes(answer.ToString()));
            }
            if (reply.Count == 0)
                return null;
            reply.Add((byte)'\n');
            return reply.ToArray();
        }

        /// <summary>
        /// SCPI short form of one header node: SYSTem gives SYST, MODule gives MOD, ACQ4 stays.
        /// </summary>
        static string Short(string node)
        {
            // Any node longer than four letters is cut to its short form, so partial forms such as
            // SYSTE or longer spellings are taken as SYST; SCPI accepts only the exact short or
            // long form.
            Match m = Regex.Match(node.ToUpperInvariant(), @"^([A-Z*]+)(\d*\??)$");
            if (!m.Success)
                return node.ToUpperInvariant();
            string name = m.Groups[1].Value;
            if (name.Length > 4)
                name = name.Substring(0, "AEIOU".IndexOf(name[3]) >= 0 ? 3 : 4);
            return name + m.Groups[2].Value;
        }

        object Run(string header, string arg)
        {
            Match m;
            switch (header)
            {
                case "*RST": Reset(); return null;
                case "*CLS": errors.Clear(); return null;
                case "*OPC?": return "1";
                case "*IDN?": return string.Format("TRX Stand-in,TRX,SIM{0:D4},1.0", index + 1);
                case "*OPT?": return options;
                case "SYST:ERR?": return errors.Count > 0 ? errors.Dequeue() : "+0,\"No error\"";
                case "SYST:ERR:PUP?": return Block("No Power up Errors");
                case "SYST:CONF:HARD?":
                    return Block("Name: Chassis\nDescription: Frame\nSerial Number: CH0001\nSlot: 0\nFirmware: 1.0\nOptions:\nHW Id: 0\nRevision: A\nStatus: OK\n"
                        + string.Format("Name: TRX\nDescription: RF transceiver\nSerial Number: SIM{0:D4}\nSlot: {1}\nFirmware: 1.0\nOptions: {2}\nHW Id: 142\nRevision: A\nStatus: OK\n",
                        index + 1, index + 1, options));
                case "SYST:MOD:IND?": return index;
                case "SYST:PON:APPL:LLIS?": return "\"" + string.Join(",", apps) + "\"";
                case "CAL:TEMP:CURR?": return "+35.2";
                case "INST?": return app;
                case "INST":
                    app = arg;
                    if (!apps.Contains(arg))
                        apps.Add(arg);
                    return null;
                case "FEED:RF:PORT?": return port;
                case "FEED:RF:PORT":
                    if (ports.Contains(arg)) port = arg; else Error("-224,\"Illegal parameter value; " + arg + "\"");
                    return null;
                case "FEED:RF:PORT:OUTP":
                    if (!ports.Contains(arg)) Error("-224,\"Illegal parameter value; " + arg + "\"");
                    return null;
                case "SOUR:PRES": Reset(); return null;
                case "SOUR:POW": power = Num(arg); return null;
                case "SOUR:FREQ": freq = Num(arg); return null;
                case "OUTP": output = arg == "ON" || arg == "1"; return null;
                case "SOUR:LIST": list = arg == "ON"; return null;
                case "SOUR:LIST:SET:CLE": steps.Clear(); return null;
                case "SOUR:LIST:TRIG": operCond = list ? (1 << 9) + (1 << 12) : 0; return null;
                case "SOUR:RAD:ARB": arb = arg == "ON"; return null;
                case "SOUR:RAD:ARB:WAV": waveform = arg.Trim('\'', '"'); return null;
                case "SOUR:RAD:ARB:DEL:ALL": catalog.Clear(); return null;
                case "SOUR:RAD:ARB:FCAT?": return "\"" + string.Join(",", catalog) + "\"";
                case "SOUR:RAD:ARB:LOAD":
                    string name = arg.Trim('"').Replace("NVWFM:", "");
                    if (Waveforms.Contains(name)) catalog.Add(name); else Error("-256,\"File name not found; " + name + "\"");
                    return null;
                case "CORR:CSET1:DATA":
                    double[] table = arg.Split(',').Select(Num).ToArray();
                    if (table.Length % 2 != 0 || Enumerable.Range(1, table.Length / 2 - 1).Any(i => table[2 * i] <= table[2 * i - 2]))
                        Error("-224,\"Illegal parameter value; frequencies must ascend in frequency,correction pairs\"");
                    return null;
                case "LSEQ:BTXP:LIM:UPP":
                case "LSEQ:BTXP:LIM:LOW":
                    if (arg.Contains(",")) Error("-108,\"Parameter not allowed\"");
                    return null;
                case "LSEQ:NUMB:ACQ": numAcq = (int)Num(arg); return null;
                case "INIT": RunSequence(); return null;
                case "STAT:OPER:COND?": return operCond;
                case "FORM": binary = arg.StartsWith("REAL"); return null;
                case "FETC:LSEQ?":
                    if (!binary)
                        return string.Join(",", results.Select(r => r.ToString("R", CultureInfo.InvariantCulture)));
                    byte[] data = results.SelectMany(r => BitConverter.GetBytes(r).Reverse()).ToArray();
                    return Encoding.ASCII.GetBytes(BlockHeader(data.Length)).Concat(data).ToArray();
            }
            // An unknown header that is not a query adds nothing to the error queue, unlike SCPI,
            // which reports -113 for any undefined header.
            if ((m = Regex.Match(header, @"^SOUR:LIST:STEP(\d+):SET$")).Success)
            {
                string[] f = arg.Split(',');
                steps[int.Parse(m.Groups[1].Value)] = new[] { Num(f[4]), Num(f[5]) };
            }
            else if ((m = Regex.Match(header, @"^LSEQ:ACQ(\d+):SET$")).Success)
                acqs[int.Parse(m.Groups[1].Value)] = arg.Split(',').Select(s => s.Trim()).ToArray();
            else if (Regex.IsMatch(header, @"^LSEQ:ACQ\d+:AST\d+:SET$") && arg.Split(',').Length != 4)
                Error("-108,\"Parameter not allowed\"");
            else if ((m = Regex.Match(header, @"^LSEQ:ACQ(\d+):NUMB:AST$")).Success)
                stats[int.Parse(m.Groups[1].Value)] = (int)Num(arg);
            else if (header.EndsWith("?"))
                Error("-113,\"Undefined header; " + header + "\"");
            // every other command is a setting that changes no measurement here
            return null;
        }

        void Error(string text)
        {
            errors.Enqueue(text);
        }

        static string Block(string text)
        {
            return BlockHeader(text.Length) + text;
        }

        static string BlockHeader(int length)
        {
            return "#" + length.ToString().Length + length;
        }

        static double Num(string text)
        {
            // Only the leading number is kept, so a unit or suffix multiplier after it (for
            // example the GHZ of 1GHZ) is dropped without scaling; SCPI scales the value by the
            // suffix.
            Match m = Regex.Match(text.Trim(), @"^[-+0-9.eE]+");
            return double.Parse(m.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Power arriving at acquisition n: list step n while the list runs, else the CW source,
        /// at the acquisition's frequency; the noise floor when the source is off or elsewhere.
        /// </summary>
        double Measure(int n)
        {
            string[] acq;
            if (!acqs.TryGetValue(n, out acq))
                return NoiseFloor;
            double[] source = list ? (steps.ContainsKey(n) ? steps[n] : null) : (output ? new[] { freq, power } : null);
            if (source == null || Math.Abs(source[0] - Num(acq[3])) > 1)
                return NoiseFloor;
            return source[1] + offset;
        }

        /// <summary>
        /// The FETC:LSEQ? layout: a 5-value header with the acquisition count at [3]; per
        /// acquisition its statistic count and a marker count; per statistic two ids and a record
        /// whose first value is its length less two, with the mean power at [4]. An LTE sequence
        /// instead gives ACP lower and upper at [61] and [63], channel power at [256] and EVM (%)
        /// at [260].
        /// </summary>
        void RunSequence()
        {
            operCond = 0;
            List<float> r = new List<float> { 0, 0, 0, numAcq, 0 };
            if (acqs.ContainsKey(1) && acqs[1][0] == "LTE")
            {
                double cpa = Measure(1);
                bool modulated = arb && catalog.Contains(waveform);
                r.AddRange(new float[260]);
                r[61] = (float)(Measure(2) - 65);
                r[63] = (float)(Measure(3) - 66);
                r[256] = (float)cpa;
                r[260] = (float)(modulated ? 0.3 + 100 * Math.Pow(10, (NoiseFloor - cpa) / 20) : 100);
            }
            else
            {
                for (int n = 1; n <= numAcq; n++)
                {
                    int count = stats.ContainsKey(n) ? stats[n] : 1;
                    double measured = Measure(n);
                    r.AddRange(new float[] { count, 0 });
                    for (int s = 1; s <= count; s++)
                    {
                        double mean = measured + 0.02 * Math.Sin(n * 100 + s);
                        r.AddRange(new float[] { n, s, 6, 1, 3, 0, (float)mean, (float)mean + 0.05f, (float)mean - 0.05f, 0 });
                    }
                }
            }
            results = r.ToArray();
        }
    }
}
