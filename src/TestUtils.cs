/*
 * Static helpers that drive an instrument session through VisaIO text queries. They read the
 * module index and the hardware configuration block, load a named waveform and poll until the
 * catalog lists it, wait on operation-condition bits, and switch the active application. They also
 * probe a port by selecting it and reading the error queue, and drain that queue.
 * GetTRXModelandSerialNumber relies on GetPart and StripTo to read lines at fixed offsets after
 * each "Name:" line. CheckPortExists and the throwing CheckErrorQueue overload both consume
 * whatever errors are already queued.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace Keysight.ObtQuickTest
{
    class TestUtils
    {
        public static int GetTrxNumber(VisaIO dev)
        {
            // TRX number based on module index (0-based) in same order as Hardware Discovery
            string modIndex = dev.QueryString("SYSTem:MODule:INDex?\n");
            // int.Parse throws on a reply that is not an integer. For a reply of "2", the method
            // returns TRX 3.
            int modIndexInt = int.Parse(modIndex);

            // Return TRX number (1-based)
            return (modIndexInt + 1);
        }

        public static bool GetTRXModelandSerialNumber(VisaIO dev, out string model, out string serialNumber)
        {
            string config = dev.QueryStringBlock("SYST:CONF:HARD?\n");
            string[] items = config.Split('\n');
            // Scans for a line starting with "Name:". In that module's block, the hardware id is
            // read six lines below it and the serial two lines below. An offset past the end of
            // the reply counts as a missing line in GetPart.
            for (int numberOfItems = items.Length, i = 0; i < numberOfItems; i++)
            {
                string modelanddescription;
                bool hasName = GetPart(items, numberOfItems, i, "Name:", out modelanddescription);
                if (hasName)
                {
                    string hwId;
                    GetPart(items, numberOfItems, i + 6, "HW Id", out hwId);
                    if (hwId == "142")  //For UXG, TRX HW ID is 142; items like N6841A (MXG) will have HW ID 0
                    {
                        model = modelanddescription;
                        bool hasSerial = GetPart(items, numberOfItems, i + 2, "Serial", out serialNumber);
                        if (hasSerial)
                        {
                            if (string.IsNullOrWhiteSpace(serialNumber))
                            {
                                serialNumber = "Unknown";
                            }
                        }
                        else
                        {
                            serialNumber = "Not found";
                        }

                        return true;
                    }
                    else
                    {
                        // Together with the loop's own increment, this moves 9 lines past the Name
                        // line, so the block of a module that does not match is not scanned again.
                        i = i + 8;
                    }
                }
            }
            // Reached when no Name block carries the matching hardware id, including when the
            // reply holds no Name line at all.
            model = "TRX not found";
            serialNumber = "Unknown";
            return false;
        }

        /// <summary>
        /// Gives the trimmed text after the first colon of items[index], but only when index is
        /// below numberOfItems and the line starts with tag, ignoring case. Otherwise value is
        /// empty and the result is false. For example, "HW Id: 142" yields "142".
        /// </summary>
        static bool GetPart(string[] items,
                            int numberOfItems,
                            int index,
                            string tag,
                            out string value)
        {
            if (index < numberOfItems)
            {
                 string item = items[index];
                 if (item.StartsWith(tag, StringComparison.OrdinalIgnoreCase))
                 {
                     value = StripTo(item, ':');
                     return true;
                 }
            }
            value = "";
            return false;
        }

        /// <summary>
        /// When c is absent, the string comes back unchanged and untrimmed. When c is the last
        /// character, the result is empty. Only the first c splits, so "Name: A: B" gives "A: B".
        /// </summary>
        static string StripTo(string fullstring, char c)
        {
            int index = fullstring.IndexOf(c);
            if (index >= 0)
            {
                if (index+1 >= fullstring.Length)
                {
                    return "";
                }
                else
                {
                    string substrinig = fullstring.Substring(index + 1);
                    return substrinig.Trim();
                }
            }
            else
            {
                return fullstring;
            }
        }

        /// <summary>
        /// After a one-second pause, this polls up to 200 times at 0.5 s intervals, about 100 s in
        /// all. It returns true once the lowercased catalog contains the lowercased name, so a
        /// match anywhere inside a longer catalogued name also counts. It returns false on a -256
        /// error reply or when the polls run out.
        /// </summary>
        public static bool LoadWaveform(VisaIO dev, string cWFM_Name)
        {
            // Clear any waveform loading errors
            dev.QueryString("*CLS;*OPC?\n");

            // Playback the waveform
            dev.Write(string.Format("SOUR:RAD:ARB:LOAD \"NVWFM:{0}\"\n",cWFM_Name));

            // Give the load operation a bit of time to complete
            System.Threading.Thread.Sleep(1000);

            // Look for a good load in the error queue and then wait for the waveform catalog to show our waveform
            for (int i = 0; i < 200; i++)
            {
                // Look for errors that might indicate that the load failed
                string errors = dev.QueryString("SYST:ERR?\n");

                // If we get the error indicating that the waveform name is invalid
                if (errors.Contains("-256,"))
                {
                    Trace.WriteLine("Error loading waveform: " + errors);
                    break;
                }

                // Check the wfm catalog to see if the file is loaded.
                string cWFMS = dev.QueryString("SOUR:RAD:ARB:FCAT?\n").ToLower();

                // See if the waveform is in the catalog
                if (cWFMS.Contains(cWFM_Name.ToLower()))
                {
                    return true;
                }
                else
                {
                    // waveform still does not exist, have another look in 0.5 s
                    System.Threading.Thread.Sleep(500);
                }

            }
            // If the waveform never shows up or there is error error we waited too long
            return false;
        }

        /// <summary>
        /// Polls the operation condition up to maxRetries times, 100 ms apart, and succeeds when
        /// the bits kept by statusMask equal operState. The default mask -1 keeps every bit, so
        /// operState 0 waits for the whole register to read 0. A reply that is not an integer ends
        /// the wait with false. The do-while polls at least once even when maxRetries is 0.
        /// </summary>
        public static bool WaitForStatOper(VisaIO dev, int maxRetries, int operState, int statusMask = -1)
        {
            int retryNumber = 0;
            do
            {
                string operCond = dev.QueryString("STAT:OPER:COND?\n");

                int statOperCond;

                bool parseOk = int.TryParse(operCond, out statOperCond);

                if (!parseOk)
                {
                    break;
                }

                int stateval = statOperCond & statusMask;

                if (stateval == operState)
                {
                    return true;
                }

                Thread.Sleep(100);
                retryNumber++;
            }
            while (retryNumber < maxRetries);
            return false;
        }

        /// <summary>
        /// Applications in the power-on loaded list are not switched to here.
        /// </summary>
        public static void LoadAppIfNotInMemory(VisaIO dev, string appName)
        {
            if (!CheckAppPreLoaded(dev, appName))
            {
                LoadAppIfNeeded(dev, appName);
            }
        }

        public static void LoadAppIfNeeded(VisaIO dev, string appName)
        {
            string current = dev.QueryString("INST?\n");
            // The names are compared without regard to case, so the switch and the long wait are
            // skipped when the active application already matches.
            if (string.Compare(current, appName, true) != 0)
            {
                // Load application
                dev.Write(string.Format("INST {0}\n", appName));
                int oldTimeout = dev.GetTimeout();
                try
                {
                    // The *OPC? reply arrives only after the switch completes, so the timeout is
                    // raised to 180 s. The finally block restores the caller's timeout even if the
                    // query throws.
                    dev.SetTimeout(180000);
                    dev.QueryString("*OPC?\n");
                }
                finally
                {
                    dev.SetTimeout(oldTimeout);
                }
            }
        }
      
        public static bool CheckAppPreLoaded(VisaIO dev, string appName)
        {
            string apps = dev.QueryString(":SYSTem:PON:APPLication:LLISt?\n");
            // Only quotes at the very ends of the reply are removed before splitting on commas.
            // Each item is then compared with appName, ignoring case.
            string stripQuotes = apps.Trim(new[] { '\"' });
            string[] appsarr = stripQuotes.Split(',');
            foreach (string app in appsarr)
            {
                if (string.Compare(app, appName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool CheckPortExists(VisaIO dev, string port)
        {
            dev.Write("*CLS\n");
            // here we are querying the current port and later we will set it back to the current port
            string currentport=dev.QueryString("FEED:RF:PORT?\n");
            dev.Write("FEED:RF:PORT " + port + "\n");
            // The queue was cleared just before, so any error here comes from selecting this port
            // and counts as the port being absent. The previous port is then selected again, and
            // the second *CLS discards any error from that restore.
            List<string> errQueue = CheckErrorQueue(dev);
            bool success = (errQueue.Count == 0);
            dev.Write("FEED:RF:PORT " + currentport + "\n");
            dev.Write("*CLS\n");
            return success;
        }

        /// <summary>
        /// Throws when the queue held anything. The message is context followed by every error
        /// string, joined with no separator.
        /// </summary>
        public static void CheckErrorQueue(VisaIO dev, string context)
        {

            List<string> errors = CheckErrorQueue(dev);
            if(errors.Count> 0)
            {
                StringBuilder result = new StringBuilder(context + " had errors: ");
                foreach(string err in errors)
                {
                    result.Append(err);
                }

                throw new Exception(result.ToString());
            }
        }

        /// <summary>
        /// Collects each reply until one contains the quoted "No error" text. It stops after 21
        /// collected errors, so a queue that never empties cannot loop forever.
        /// </summary>
        public static List<string> CheckErrorQueue(VisaIO dev)
        {
            List<string> errors = new List<string>();
            int maxTries = 0;
            while(true)
            {
                string err = dev.QueryString("Syst:err?\n");
                if(err.Contains("\"No error\""))
                {
                    break;
                }
                else
                {
                    errors.Add(err);
                }
                maxTries++;
                if(maxTries > 20)
                {
                    break;
                }
            }

            return errors;
        }
    }
}
