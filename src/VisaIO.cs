/*
 * Wraps one VISA instrument session for text and binary exchanges. m_session holds the handle,
 * with 0 meaning closed, and Open closes any earlier session first. Every query writes its command
 * and then reads the reply on the same session. Block queries parse an IEEE 488.2 definite-length
 * header, switch off termination-character handling while reading, and restore it in finally
 * blocks so later text reads still stop at a newline.
 */
using System;
using System.Globalization;
using VisaNS;
using System.Diagnostics;
using System.Text;

namespace Keysight.ObtQuickTest
{
    class VisaIO
    {
        public string VisaAddress { get; private set; }
        private const int NO_SESSION = 0;
        /// <summary>
        /// Shared by every method; IsOpen, Close and ErrorMessage all compare it with NO_SESSION.
        /// </summary>
        private int m_session = NO_SESSION;

        public bool IsOpen
        {
            get
            {
                return (m_session != NO_SESSION);
            }
        }

        /// <summary>
        /// On failure the handle is reset so IsOpen stays false, and the message comes from
        /// OpenErrorMesage. VisaAddress keeps the requested address either way. Success sets a 5000
        /// ms timeout and makes reads stop at character 10, a line feed.
        /// </summary>
        public void Open(string visaAddress)
        {
            Close();
            VisaAddress = visaAddress;
            int rm = VisaRm.GetRm();

            int status = visa32.viOpen(rm, visaAddress, 0, 0, out m_session);
            if (status < visa32.VI_SUCCESS)
            {
                m_session = NO_SESSION;
                throw new Exception(OpenErrorMesage(status));
            }

            visa32.viSetAttribute(m_session, visa32.VI_ATTR_TMO_VALUE, 5000);
            visa32.viSetAttribute(m_session, visa32.VI_ATTR_TERMCHAR, 10);
            visa32.viSetAttribute(m_session, visa32.VI_ATTR_TERMCHAR_EN, (short)0x1);
        }

        public void Close()
        {
            // Calling Close twice, or before Open, does nothing.
            if (m_session != NO_SESSION)
            {
                visa32.viClose(m_session);
                m_session = NO_SESSION;
            }
        }

        public void SetTimeout(int timeout)
        {
            if (!IsOpen)
                throw new Exception("Device Not Connected");

            visa32.viSetAttribute(m_session, visa32.VI_ATTR_TMO_VALUE, timeout);
        }

        /// <summary>
        /// Discards both buffers. When no session is open it quietly does nothing, unlike
        /// SetTimeout and GetTimeout, which throw.
        /// </summary>
        public void Flush()
        {
            if (IsOpen)
            {
                visa32.viFlush(m_session, visa32.VI_READ_BUF_DISCARD);
                visa32.viFlush(m_session, visa32.VI_WRITE_BUF_DISCARD);
            }
        }

        public int GetTimeout()
        {
            if (!IsOpen)
                throw new Exception("Device Not Connected");

            // This starting value is overwritten by the output of viGetAttribute.
            int timeout = 5000;

            visa32.viGetAttribute(m_session, visa32.VI_ATTR_TMO_VALUE, out timeout);

            return timeout;
        }

        public bool TraceOut
        { get; set; }

        public void Write(string cmd)
        {
            if (!IsOpen)
                throw new Exception("Device Not Connected");

            // Newlines become spaces so each trace entry stays on one line; nothing is traced
            // unless TraceOut is true.
            Trace.WriteLineIf(TraceOut, "[VIOW]" + cmd.Replace('\n', ' '));

            // viPrintf treats its text as a format string, so each % is doubled to be sent
            // literally.
            int status = visa32.viPrintf(m_session, cmd.Replace("%", "%%"));
            if (status < visa32.VI_SUCCESS)
                throw new Exception("Failed to Write. " + ErrorMessage(status));
        }

        public string QueryString(string cmd)
        {
            Write(cmd);
            byte[] buffer = new byte[2000];

            //assume that we wont be getting 2Meg worth of data back for now
            string[] longBufferArrayForData = new string[2000];
            int longDataMSGCounter = 0;
            int amountRead = 0;

            // Reads in 2000-byte chunks. VI_SUCCESS_MAX_CNT means the buffer filled before the
            // reply ended, so the chunk is stored and another read follows. A 4500-byte reply
            // gives two full chunks and a final 500-byte read, with the counter at 2 and three
            // strings joined.
            int status = visa32.viRead(m_session, buffer, 2000, out amountRead);
            while (status == visa32.VI_SUCCESS_MAX_CNT)
            {
                //still have more data so load it and open up for more
                longBufferArrayForData[longDataMSGCounter] = new System.Text.ASCIIEncoding().GetString(buffer, 0, amountRead);

                //open up the buffer for more incase it does go more than one pass
                buffer = new byte[2000];
                status = visa32.viRead(m_session, buffer, 2000, out amountRead);
                //inc the counter for the array
                longDataMSGCounter += 1;
            }

            //append the last read check for error here
            if (status < visa32.VI_SUCCESS)
                throw new Exception("Failed to Read. " + ErrorMessage(status));

            longBufferArrayForData[longDataMSGCounter] = new System.Text.ASCIIEncoding().GetString(buffer, 0, amountRead);

            //steps...
            //create the string for the last pass
            //append all the "longBufferArrayForData" entries
            //eliminate the enter and returns and send them to the string returned
            string lastDataCollected = "";
            for (int cnt = 0; cnt <= longDataMSGCounter; cnt++)
            {
                lastDataCollected += longBufferArrayForData[cnt];
            }

            //chop it up incase the strings have cross over but wont be at the front and end of object..
            char[] trimmingChars = { '\n', '\r', '\0' };

            // Trim removes these characters only at both ends; any inside the reply are kept.
            return lastDataCollected.Trim(trimmingChars);
        }

        /// <summary>
        /// Reads a binary block of 4-byte floats. The header gives the byte count, and dividing by
        /// 4 gives the element count, so 400 bytes become 100 floats. The finally block discards
        /// leftover bytes and re-enables the termination character and END sending even when the
        /// read throws, which leaves the session ready for text commands.
        /// </summary>
        public float[] QueryFloatArray(string cmd)
        {
            Write(cmd);

            float[] array = new float[0];
            // With the termination character still on, a data byte of value 10 would end the read
            // early.
            try
            {
                // prepare for binary float (instead of %t)
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_TERMCHAR_EN, (short)0x0);
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_SEND_END_EN, 0);

                int blockLength = ReadIeeeBlockHeader();

                array = new float[blockLength / 4];
                int arraySize = array.Length;

                // arraySize passes the element count in. The header has already been consumed, so
                // only the raw values are scanned.
                int status = visa32.viScanf(this.m_session, "%#ly", ref arraySize, array);
                if (status < visa32.VI_SUCCESS)
                    throw new Exception("Failed to Read. " + ErrorMessage(status));
            }
            finally
            {
                visa32.viFlush(m_session, visa32.VI_READ_BUF_DISCARD);
                visa32.viFlush(m_session, visa32.VI_WRITE_BUF_DISCARD);
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_TERMCHAR_EN, (short)0x1);
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_SEND_END_EN, 1);
            }

            return array;
        }

        /// <summary>
        /// Parses a header of the form '#', one digit N, then N digits of byte count. For example,
        /// '#3400' reads '#', then '3', then the three bytes '400', and returns 400. The leading
        /// byte is discarded, and a non-digit count makes int.Parse throw.
        /// </summary>
        private int ReadIeeeBlockHeader()
        {
            int strLen = 0;
            byte[] buf = new byte[1];

            try
            {
                int amountOfHeaderInfoToRead;
                int bytesRead = 0;
                int status = 0;


                visa32.viSetAttribute(m_session, visa32.VI_ATTR_SEND_END_EN, 0);

                status = visa32.viRead(m_session, buf, 1, out bytesRead);
                if (status < visa32.VI_SUCCESS)
                    throw new Exception("Failed to Read. " + ErrorMessage(status));

                // Get the number of bytes for the blank spot.
                status = visa32.viRead(m_session, buf, 1, out bytesRead);
                if (status < visa32.VI_SUCCESS)
                    throw new Exception("Failed to Read. " + ErrorMessage(status));

                // Determine the number of digits in the header.
                amountOfHeaderInfoToRead = int.Parse(new System.Text.ASCIIEncoding().GetString(buf), CultureInfo.InvariantCulture);

                // Get the number of bytes in the block.
                buf = new byte[amountOfHeaderInfoToRead];

                status = visa32.viRead(m_session, buf, amountOfHeaderInfoToRead, out bytesRead);
                if (status < visa32.VI_SUCCESS)
                    throw new Exception("Failed to Read. " + ErrorMessage(status));

                strLen = int.Parse(new System.Text.ASCIIEncoding().GetString(buf), CultureInfo.InvariantCulture);
            }
            finally
            {
                // This is restored even when a read or parse throws.
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_SEND_END_EN, 1);
            }
            return strLen;
        }

        /// <summary>
        /// Works like QueryFloatArray but reads the block as text into a StringBuilder sized to the
        /// byte count. Only the termination character is switched off here, because
        /// ReadIeeeBlockHeader handles END sending itself.
        /// </summary>
        public string QueryStringBlock(string cmd)
        {
            Write(cmd);
            string retVal = "";
            try
            {
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_TERMCHAR_EN, (short)0x0);

                int blockLength = ReadIeeeBlockHeader();
                StringBuilder sb = new StringBuilder(blockLength);

                int status = visa32.viScanf(this.m_session, "%#t", ref blockLength, sb);
                if (status < visa32.VI_SUCCESS)
                    throw new Exception("Failed to Read. " + ErrorMessage(status));
                    
                retVal = sb.ToString();
            }
            finally
            {
                // Discards any unread bytes left after the block so the next query starts with
                // empty buffers.
                visa32.viFlush(m_session, visa32.VI_READ_BUF_DISCARD);
                visa32.viFlush(m_session, visa32.VI_WRITE_BUF_DISCARD);
                visa32.viSetAttribute(m_session, visa32.VI_ATTR_TERMCHAR_EN, (short)0x1);
            }
            return retVal;
        }

        /// <summary>
        /// With a session open, VISA writes a description of the code into a 512-character buffer;
        /// without one, only the number is given.
        /// </summary>
        private string ErrorMessage(int errorCode)
        {
            if (m_session != NO_SESSION)
            {
                StringBuilder s = new StringBuilder(512);
                visa32.viStatusDesc(m_session, errorCode, s);
                return s.ToString();
            }
            return "VISA IO Error: " + errorCode.ToString();
        }

        /// <summary>
        /// Called only by Open after the handle has been reset. It maps common open failures to
        /// fixed text and falls back to the numeric code.
        /// </summary>
        private string OpenErrorMesage(int errorCode)
        {
            switch (errorCode)
            {
                case visa32.VI_ERROR_TMO:
                    return "The IO operation timed out";

                case visa32.VI_ERROR_RSRC_LOCKED:
                    return "The instrument session is locked";

                case visa32.VI_ERROR_RSRC_BUSY:
                    return "The instrument session is busy";

                case visa32.VI_ERROR_INV_OBJECT:
                    return "There is no connection to the instrument";

                case visa32.VI_ERROR_RSRC_NFOUND:
                    return "Instrument not found";

                case visa32.VI_ERROR_CONN_LOST:
                    return "The IO connection to the instrument has been lost";

                case visa32.VI_ERROR_IO:
                    return "An IO error occurred";
                default:
                    break;
            }
            return "VISA IO Error: " + errorCode.ToString();
       }
    }
}
