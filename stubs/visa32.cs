// Stand-in for the VISA library (VisaNS.visa32), which no package registry serves here.
// Only the members and constants that VisaIO and VisaRm call; constant values are those of the
// VISA specification. A TCPIP<n>::<host>::inst<N>::INSTR resource is reached as a raw SCPI
// socket at <host>, port 5025 + N.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace VisaNS
{
    public static class visa32
    {
        public const int VI_SUCCESS = 0;
        public const int VI_SUCCESS_TERM_CHAR = 0x3FFF0005;
        public const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
        public const int VI_ATTR_SEND_END_EN = 0x3FFF0016;
        public const int VI_ATTR_TERMCHAR = 0x3FFF0018;
        public const int VI_ATTR_TMO_VALUE = 0x3FFF001A;
        public const int VI_ATTR_TERMCHAR_EN = 0x3FFF0038;
        public const short VI_READ_BUF_DISCARD = 4;
        public const short VI_WRITE_BUF_DISCARD = 8;
        public const int VI_ERROR_INV_OBJECT = unchecked((int)0xBFFF000E);
        public const int VI_ERROR_RSRC_LOCKED = unchecked((int)0xBFFF000F);
        public const int VI_ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011);
        public const int VI_ERROR_TMO = unchecked((int)0xBFFF0015);
        public const int VI_ERROR_IO = unchecked((int)0xBFFF003E);
        public const int VI_ERROR_RSRC_BUSY = unchecked((int)0xBFFF0072);
        public const int VI_ERROR_CONN_LOST = unchecked((int)0xBFFF00A6);

        class Session
        {
            public TcpClient Client;
            public NetworkStream Stream;
            public Dictionary<int, int> Attributes = new Dictionary<int, int>
            {
                { VI_ATTR_TMO_VALUE, 2000 }, { VI_ATTR_TERMCHAR, 10 }, { VI_ATTR_TERMCHAR_EN, 0 }, { VI_ATTR_SEND_END_EN, 1 }
            };
        }

        static readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
        static int nextHandle = 1;

        static Session Find(int vi)
        {
            lock (sessions)
            {
                Session s;
                sessions.TryGetValue(vi, out s);
                return s;
            }
        }

        static int Add(Session s)
        {
            lock (sessions)
            {
                sessions[nextHandle] = s;
                return nextHandle++;
            }
        }

        public static int viOpenDefaultRM(out int sesn)
        {
            sesn = Add(new Session());
            return VI_SUCCESS;
        }

        /// <summary>
        /// accessMode and openTimeout are ignored here, unlike VISA, which uses them for exclusive
        /// locking and for how long to wait on a locked resource. Only
        /// TCPIP...::inst&lt;N&gt;::INSTR names open; any other resource type gives
        /// VI_ERROR_RSRC_NFOUND.
        /// </summary>
        public static int viOpen(int sesn, string rsrcName, int accessMode, int openTimeout, out int vi)
        {
            vi = 0;
            if (Find(sesn) == null)
                return VI_ERROR_INV_OBJECT;
            Match m = Regex.Match(rsrcName, @"^TCPIP\d*::(.+)::inst(\d+)::INSTR$", RegexOptions.IgnoreCase);
            if (!m.Success)
                return VI_ERROR_RSRC_NFOUND;
            Session s = new Session();
            try
            {
                s.Client = new TcpClient(m.Groups[1].Value, 5025 + int.Parse(m.Groups[2].Value));
            }
            catch (SocketException)
            {
                return VI_ERROR_RSRC_NFOUND;
            }
            s.Stream = s.Client.GetStream();
            vi = Add(s);
            return VI_SUCCESS;
        }

        /// <summary>
        /// Closing the resource manager closes every session it opened.
        /// </summary>
        public static int viClose(int vi)
        {
            lock (sessions)
            {
                Session s = Find(vi);
                if (s == null)
                    return VI_ERROR_INV_OBJECT;
                List<int> handles = new List<int>();
                foreach (KeyValuePair<int, Session> kv in sessions)
                    if (kv.Key == vi || s.Client == null)
                        handles.Add(kv.Key);
                foreach (int h in handles)
                {
                    if (sessions[h].Client != null)
                        sessions[h].Client.Close();
                    sessions.Remove(h);
                }
            }
            return VI_SUCCESS;
        }

        /// <summary>
        /// Any attribute id and value is stored and reported as success, unlike VISA, which rejects
        /// attributes a session does not support.
        /// </summary>
        public static int viSetAttribute(int vi, int attrName, int attrValue)
        {
            Session s = Find(vi);
            if (s == null)
                return VI_ERROR_INV_OBJECT;
            s.Attributes[attrName] = attrValue;
            return VI_SUCCESS;
        }

        public static int viGetAttribute(int vi, int attrName, out int attrValue)
        {
            attrValue = 0;
            Session s = Find(vi);
            if (s == null)
                return VI_ERROR_INV_OBJECT;
            s.Attributes.TryGetValue(attrName, out attrValue);
            return VI_SUCCESS;
        }

        /// <summary>
        /// Discarding the read buffer drops whatever has already arrived and not been read.
        /// </summary>
        public static int viFlush(int vi, short mask)
        {
            Session s = Find(vi);
            if (s == null || s.Stream == null)
                return VI_ERROR_INV_OBJECT;
            try
            {
                byte[] junk = new byte[4096];
                while ((mask & VI_READ_BUF_DISCARD) != 0 && s.Stream.DataAvailable)
                    s.Stream.Read(junk, 0, junk.Length);
            }
            catch (Exception)
            {
                return VI_ERROR_IO;
            }
            return VI_SUCCESS;
        }

        /// <summary>
        /// The format goes out as literal text with only %% collapsed, unlike VISA's viPrintf,
        /// which expands conversion specifiers from further arguments; this stub takes no such
        /// arguments.
        /// </summary>
        public static int viPrintf(int vi, string writeFmt)
        {
            Session s = Find(vi);
            if (s == null || s.Stream == null)
                return VI_ERROR_INV_OBJECT;
            try
            {
                byte[] data = Encoding.ASCII.GetBytes(writeFmt.Replace("%%", "%"));
                s.Stream.Write(data, 0, data.Length);
            }
            catch (Exception)
            {
                return VI_ERROR_CONN_LOST;
            }
            return VI_SUCCESS;
        }

        /// <summary>
        /// Reads until the count is reached, or up to and including the termination character when
        /// it is enabled.
        /// </summary>
        public static int viRead(int vi, byte[] buffer, int count, out int retCount)
        {
            retCount = 0;
            Session s = Find(vi);
            if (s == null || s.Stream == null)
                return VI_ERROR_INV_OBJECT;
            s.Client.ReceiveTimeout = Math.Max(1, s.Attributes[VI_ATTR_TMO_VALUE]);
            try
            {
                while (retCount < count)
                {
                    int b = s.Stream.ReadByte();
                    if (b < 0)
                        return VI_ERROR_CONN_LOST;
                    buffer[retCount++] = (byte)b;
                    if (s.Attributes[VI_ATTR_TERMCHAR_EN] != 0 && b == s.Attributes[VI_ATTR_TERMCHAR])
                        return VI_SUCCESS_TERM_CHAR;
                }
            }
            catch (IOException ex)
            {
                SocketException se = ex.InnerException as SocketException;
                if (se != null && se.SocketErrorCode == SocketError.TimedOut)
                    return VI_ERROR_TMO;
                return VI_ERROR_CONN_LOST;
            }
            catch (ObjectDisposedException)
            {
                return VI_ERROR_CONN_LOST;
            }
            return VI_SUCCESS_MAX_CNT;
        }

        /// <summary>
        /// "%#ly": count big-endian 32-bit floats of raw binary data.
        /// </summary>
        public static int viScanf(int vi, string readFmt, ref int count, float[] array)
        {
            if (readFmt != "%#ly")
                return VI_ERROR_IO;
            byte[] raw = new byte[count * 4];
            int read;
            int status = viRead(vi, raw, raw.Length, out read);
            if (status < VI_SUCCESS)
                return status;
            count = read / 4;
            for (int i = 0; i < count; i++)
            {
                Array.Reverse(raw, i * 4, 4);
                array[i] = BitConverter.ToSingle(raw, i * 4);
            }
            return VI_SUCCESS;
        }

        /// <summary>
        /// "%#t": text up to count characters or the termination character.
        /// </summary>
        public static int viScanf(int vi, string readFmt, ref int count, StringBuilder text)
        {
            if (readFmt != "%#t")
                return VI_ERROR_IO;
            byte[] raw = new byte[count];
            int status = viRead(vi, raw, count, out count);
            if (status < VI_SUCCESS)
                return status;
            text.Append(Encoding.ASCII.GetString(raw, 0, count));
            return VI_SUCCESS;
        }

        /// <summary>
        /// Only four status codes get their VISA text; any other code gives "VISA status" and the
        /// number, where VISA describes every defined code.
        /// </summary>
        public static int viStatusDesc(int vi, int status, StringBuilder desc)
        {
            switch (status)
            {
                case VI_ERROR_TMO: desc.Append("Timeout expired before the operation completed."); break;
                case VI_ERROR_CONN_LOST: desc.Append("The connection for the given session has been lost."); break;
                case VI_ERROR_IO: desc.Append("Could not perform the operation because of an I/O error."); break;
                case VI_ERROR_INV_OBJECT: desc.Append("The given session or object reference is invalid."); break;
                default: desc.Append("VISA status " + status); break;
            }
            return VI_SUCCESS;
        }
    }
}
