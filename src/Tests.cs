using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace Keysight.ObtQuickTest
{
    class Tests
    {
        /// <summary>
        /// Chooses the primary and secondary port pairs from the WLAN option and which ports the
        /// instrument accepts; on an exception the message goes into RunErrors and the port fields
        /// keep their defaults.
        /// </summary>
        public static PreTestInfo GetPreTestInfo(VisaIO dev)
        {
            PreTestInfo pre = new PreTestInfo();
            try
            {
                pre.RunErrors = "";  // clear errors

                // Reset the TRX and check for valid ports so we can determine the test port naming
                dev.Write("*RST;*CLS\n");

                string opt = dev.QueryString("*opt?\n");
                // The WLAN licence is detected by the "5WC" substring in the option list.
                bool hasWLAN = opt.Contains("5WC");
                pre.HasWLANOpt = hasWLAN;

                // We need to find out what ports exist on the TRX to qualify for different test apis
                bool rfio3Exists = TestUtils.CheckPortExists(dev, "RFIO3");
                bool rfinExists = TestUtils.CheckPortExists(dev, "RFIN");

                // If a WLAN License is not present then only a certain set of ports are allowed
                if (hasWLAN)
                {
                    if (rfinExists)
                    {
                        // With WLAN and an RFIN port, RFIN3/RFOUT4 is primary; in every other case
                        // RFIO1/RFIO2 is primary.
                        pre.PrimaryTestPort = TestPorts.RFIN3_RFOUT4;
                        pre.SecondaryTestPort = TestPorts.RFIO1_RFIO2;
                    }
                    else
                    {
                        pre.PrimaryTestPort = TestPorts.RFIO1_RFIO2;
                        pre.SecondaryTestPort = rfio3Exists ? TestPorts.RFIO3_RFIO4 : TestPorts.RFIN3_RFOUT4;
                    }
                }
                else
                {
                    if (rfinExists)
                    {
                        pre.PrimaryTestPort = TestPorts.RFIO1_RFIO2;
                        pre.SecondaryTestPort = TestPorts.RFIN3_RFOUT4;
                    }
                    else
                    {
                        pre.PrimaryTestPort = TestPorts.RFIO1_RFIO2;
                        pre.SecondaryTestPort = rfio3Exists ? TestPorts.RFIO3_RFIO4 : TestPorts.RFIN3_RFOUT4;
                    }
                }
            }
            catch (Exception ex)
            {
                pre.RunErrors = ex.Message;
                Trace.WriteLine(ex.ToString());
                Thread.Sleep(1000);
                // Waits and then flushes so that a late or partial reply is not read as the answer
                // to the next query.
                dev.Flush();
            }
            return pre;
        }


        /// <summary>
        /// Clears the results, then runs the tests only if initialization succeeds; each test
        /// records its own errors, so one failure does not stop the rest.
        /// </summary>
        public static void DoTrxTest(VisaIO dev, TestData testData, TestResults testResults, string testerVersion)
        {

            // clear out any old results
            testResults.ClearAll();

            // record the test time and version
            testResults.TestCodeVersion = testerVersion;
            testResults.TestDateTime = DateTime.Now;

            // record the cable loss frequency - this will be written into the final CSV
            testResults.LoopbackCableLossFrequency = testData.LoopbackCableLossFrequency;

            // record the cable loss - this will be written into the final CSV
            testResults.LoopbackCableLossCorrection = testData.LoopbackCableLossCorrection;

            
            // clear out any junk chars in case the previous command silently failed
            dev.Flush();


            bool baselineOk = Initialize(dev, testData, testResults.BaselineInfo);


            if(baselineOk)
            {
                // first update some testdata items based on the options
                TestLimitData.SetDrivingDataBasedOnOptions(testData, testResults.BaselineInfo.Options);

                //
                // Perform the test cases
                //
                PowerAccuracy(dev, testData, testResults.PowerAccuracy);
                PowerStability(dev, testData, testResults.PowerStability);
                
                bool doLteTest = testData.TestArbLTE;
                testResults.ArbLteResult.ScheduledToRun = doLteTest;
                if(doLteTest)
                {
                    ARBLteEvaluation(dev, testData, testResults.ArbLteResult);
                }

                bool doWLANTest = testData.TestArbWLAN;
                testResults.ArbWLANResult.ScheduledToRun = doWLANTest;
                if(doWLANTest)
                {
                    ARBWlanEvaluation(dev, testData, testResults.ArbWLANResult);
                }
            }
        }

        /// <summary>
        /// Initialization and baseline read
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="testData"></param>
        /// <param name="result"></param>
        public static bool Initialize(VisaIO dev, 
                                    TestData testData, 
                                    TestResultBaselineInfo result)
        {
            try
            {

                // Sets up the instrument for the selected ports and loads the cable-loss table;
                // any failure, including queued instrument errors, leaves RanOk false so no test
                // runs.
                result.TestPorts = testData.TestPorts;

                result.InstrumentIDN = dev.QueryString("*idn?\n");

                string model;
                string serialNo;
                TestUtils.GetTRXModelandSerialNumber(dev, out model, out serialNo);
                result.TrxModel = model;

                result.TrxNumber = TestUtils.GetTrxNumber(dev);

                result.TrxSerialNumber = serialNo;

                result.Options = dev.QueryString("*opt?\n");

                bool hasWLAN = result.Options.Contains("5WC");

                TestUtils.LoadAppIfNeeded(dev, "SEQAN");

                dev.QueryString("SYST:PRES;*OPC?\n");
                dev.Write("*RST\n");
                dev.QueryString("INIT:CONT OFF;*OPC?\n");
                // Deletes every stored correction set before set 1 is rebuilt, so no old
                // correction is applied on top of the new one.
                dev.Write("CORR:CSET:ALL:DEL\n");
                dev.QueryString("INIT;*OPC?\n");
                // Deletes all ARB waveforms from source memory; the LTE and WLAN tests load theirs
                // again.
                dev.Write(":SOUR:RAD:ARB:DELete:ALL\n");
                dev.Write("*cls\n");


                //
                // Port configuration for the selected test ports
                //
                if(testData.TestPorts == TestPorts.RFIN3_RFOUT4)
                {
                    dev.Write("FEED:RF:PORT RFIN\n");
                    dev.Write(":HDUPlex:PORT:INPut RFIO3\n");
                    dev.QueryString("FEED:RF:PORT:OUTP RFOUT;*OPC?\n");

                    dev.Write("CORR:CSET1:STAT ON\n");
                    dev.Write("CORR:CSET1:X:SPAC LIN\n");
                    dev.Write("CORR:CSET1:RF:PORT RFIN\n");
                }
                else if(testData.TestPorts == TestPorts.RFIO3_RFIO4)
                {
                    dev.Write("FEED:RF:PORT RFIO3\n");
                    dev.QueryString("FEED:RF:PORT:OUTP RFIO4;*OPC?\n");

                    dev.Write("CORR:CSET1:STAT ON\n");
                    dev.Write("CORR:CSET1:X:SPAC LIN\n");
                    dev.Write("CORR:CSET1:RF:PORT RFIO3\n");
                    dev.Write("CORR:CSET1:RF:PORT:RFIO3 BOTH\n");
                }
                else
                {
                    dev.Write("FEED:RF:PORT RFIO1\n");
                    dev.QueryString("FEED:RF:PORT:OUTP RFIO2;*OPC?\n");

                    dev.Write("CORR:CSET1:STAT ON\n");
                    dev.Write("CORR:CSET1:X:SPAC LIN\n");
                    dev.Write("CORR:CSET1:RF:PORT RFIO1\n");
                    dev.Write("CORR:CSET1:RF:PORT:RFIO1 BOTH\n");
                }
                //
                // Load the test cable loss table
                //
                StringBuilder sbld = new StringBuilder("CORR:CSET1:DATA ");
                // The correction arrays are parallel and the correction array must be at least as
                // long as the frequency array. Frequencies are given in MHz and sent in whole Hz:
                // 2400.5 becomes 2400500000.
                for (int i = 0; i < testData.LoopbackCableLossFrequency.Length; i++)
                {
                    double freqHz = testData.LoopbackCableLossFrequency[i] * 1e6;
                    sbld.Append(freqHz.ToString("F0"));
                    sbld.Append(",");
                    sbld.Append(testData.LoopbackCableLossCorrection[i].ToString(CultureInfo.InvariantCulture));
                    if (i + 1 < testData.LoopbackCableLossFrequency.Length)
                    {
                        sbld.Append(",");
                    }
                }
                sbld.Append("\n");
                dev.Write(sbld.ToString());

                // Records the power-up error list separately; it is not part of the error queue
                // check below.
                result.PowerupErrors = dev.QueryStringBlock("SYST:ERR:PUP?\n");

                string tempStr = dev.QueryString(":CAL:TEMP:CURR?\n");
                double temp;
                bool parseOk = double.TryParse(tempStr, NumberStyles.Float, CultureInfo.InvariantCulture, out temp);
                if(!parseOk)
                {
                    // An unreadable temperature is stored as NaN rather than failing the setup.
                    temp = double.NaN;
                }
                result.CalTemperature = temp;

                TestUtils.CheckErrorQueue(dev, "Setup");

                result.RanOk = true;
            }
            catch (Exception e)
            {
                result.RunErrors = e.Message;
                result.RanOk = false ;
                Trace.WriteLine(e.ToString());
                Thread.Sleep(1000);
                dev.Flush();
            }
            return result.RanOk;
        }

        /// <summary>
        /// Runs every frequency-power pair as one source list and analyzer sequence, steps ordered
        /// frequency first and power second; step n is stored at result.Step[n-1].
        /// </summary>
        public static void PowerAccuracy(VisaIO dev, TestData testData, TestResultPowerAccuracy result)
        {
            try
            {
                int numFrequencies;
                numFrequencies = testData.TestStepFrequency.Length;
                int numPowers;
                numPowers = testData.TestStepPower.Length;
                result.Step = new TestResultPowerAccuracy.PowerAccuracyStep[numFrequencies * numPowers];

                result.Limit = testData.LimitPowerAccuracy;

                result.LimitHighFrequency = testData.LimitPowerAccuracyHighFreq;

                TestUtils.LoadAppIfNeeded(dev, "SEQAN");

                dev.Write("SOUR:LIST OFF\n");
                dev.QueryString("INIT:CONT OFF;*OPC?\n");
                dev.Write("*cls\n");
                dev.Write(":SOURce:LIST:SETup:CLEar\n");
                dev.Write("LSEQ:BTXP:DIF:BAND 10MHz\n");
                dev.Write("LSEQ:ASRL:PPM 3\n");
                dev.Write("LSEQ:ASRL:MSNR 0\n");
                dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:BTXP:LIM:UPP {0:0.##}\n", testData.LimitPowerAccuracyHighFreq));
                // The lower limit is the negated high-frequency limit, so the acceptance window is
                // symmetric.
                dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:BTXP:LIM:LOW {0:0.##}\n", testData.LimitPowerAccuracyHighFreq * -1));
                dev.Write("SOUR:LIST ON\n");
                dev.Write(string.Format("SOUR:LIST:NUMB:STEP {0}\n", numFrequencies * numPowers)); //total steps

                dev.Write(string.Format("LSEQ:NUMB:ACQ {0}\n", numFrequencies * numPowers)); // total steps again
                int step = 1; // measurement starts with step index 1
                for (int f = 0; f < numFrequencies; f++)
                {
                    for(int p =0; p < numPowers; p++)
                    {
                        double freq = testData.TestStepFrequency[f];
                        double power = testData.TestStepPower[p];
                        result.Step[step - 1].Freq = freq;
                        result.Step[step - 1].Power = power;

                        dev.Write(string.Format("SOUR:LIST:STEP{0}:SET {1},0.5ms,NONE,DOWN,{2:0.###}MHz,{3:0.##},\"CW\",TIME,10ms,0\n",
                                    step,
                                    step == 1 ? "INT" : "IMM", // first list step must be INT so that dwell timers will sync to nanosecond accuracy
                                    freq,
                                    power));
                        dev.Write(string.Format("LSEQ:ACQ{0}:SET NONE, NONE, MS, {1:0.###}MHz, 1, {2:0.##}dBm, ZERO, 1ms, 9ms, IMM, -20, 0, {3}\n",
                                    step,
                                    freq,
                                    power + 1,
                                    step == 1 ? "INT" : "NONE"));

                        dev.Write(string.Format("LSEQ:ACQ{0}:NUMB:AST 1\n", step));

                        dev.Write(string.Format("LSEQ:ACQ{0}:AST1:SET 1ms, 7ms, 1, {1:0.##} dBm\n",
                            step,
                            power));
                        step++;  //next step
                    }
                }

                TestUtils.CheckErrorQueue(dev, "Sequence setup");

                dev.Write("SOUR:LIST:TRIG\n"); // start list sequence, with Int first it will run and wait for a trigger due to z Axis on INT timer
                Thread.Sleep(10);

                // Waits up to about 10 s for bits 9 and 12 to both be set, meaning the source is
                // armed, before the analyzer starts.
                bool callSucceeded = TestUtils.WaitForStatOper(dev, 100, 0x0200 + 0x1000, (1 << 9) + (1 << 12));
                if (!callSucceeded)
                {
                    throw new Exception("Timed out waiting for source to arm");
                }

                dev.Write("INIT\n"); // waiting for trigger of analyzer...
                Thread.Sleep(10);

                // Up to about 3 s for all operation status bits to clear.
                callSucceeded = TestUtils.WaitForStatOper(dev, 30, 0);  // both the source and analyzer will start and stop together
                if (!callSucceeded)
                {
                    throw new Exception("Timed out waiting for analyzer");
                }

                // Binary big-endian floats are used for the fetch; the format goes back to ASCII
                // afterwards for the string queries that follow.
                dev.Write("FORM REAL,32\n");
                dev.Write("FORM:BORD NORM\n");
                float[] steps = dev.QueryFloatArray("FETC:LSEQ?\n");
                dev.Write("FORM ASCII\n");

                //
                // Parse out the results
                //

                int index;
                // Header value 3 holds the step count; each step block begins at offset 5 with its
                // acquisition count.
                int totalSteps = (int)steps[3]; // total steps from header
                if (totalSteps != result.Step.Length)
                {
                    throw new Exception("Unexpected number of steps found in results");
                }
                int offset = 5;
                step = 0;
                for (int j = 0; j < totalSteps; j++)  //each step will have its own results
                {
                    int numAcq = (int)steps[offset];
                    if (numAcq != 1) // expect one acq
                    {
                        throw new Exception("Unexpected number of acquisitions found in results");
                    }
                    offset = offset + 2;  // first 2 floats are misc - #of xAcq and number of markers.
                    for (index = 0; index < numAcq; index++)
                    {
                        offset = offset + 2;  // skip first 2 items
                        // Acq structure
                        // offset+0	1	Number of applied xValue Stimulus settings 
                        // offset+1	4	Number of applied RF Output Stimulus Setting Items(1 xValue x 3 Stimulus settings) 
                        // offset+2	256	BB Fc
                        // offset+3	256	On/Off
                        // offset+4	100	RF Output Power
                        // offset+5	1, 32 Number of Overall Pass/Fail results and ... Overall Pass/Fail result
                        // offset+6	1	Number of attributes
                        // offset+7	3	Overall pass/Fail + number of measured results (Mean, Max, Min) + number of Attribute

                        result.Step[step].ResultPower = steps[offset + 4];  // use the "mean" result for this measurement
                        // The value at the current offset gives the length of the rest of the
                        // record, so the offset lands on the next step block.
                        offset = offset + (int)steps[offset] + 2;  // skip the rest of the data returned
                        step++;
                    }
                    // end of acquisition
                }  // end of step index

                // end overall
                result.RanOk = true;

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                Thread.Sleep(1000);
                dev.Flush();
                result.RunErrors = e.Message;
                result.RanOk = false;
            }
        }



        //
        // This test determines the delta between the max and min power over a period of time
        // 5 acquisitions of 100 back to back power measurements each (500 measurements in total) are run on a list sequence
        //
        public static void PowerStability(VisaIO dev, TestData testData, TestResultPowerStability result)
        {

            try
            {
                double power = testData.TestPower;
                double freq = testData.TestFrequency;
                result.Freq = freq;
                result.Power = power;
                result.Limit = testData.LimitPowerStability;

                TestUtils.LoadAppIfNeeded(dev, "SEQAN");

                dev.Write("SOUR:LIST OFF\n");
                dev.QueryString("INIT:CONT OFF;*OPC?\n");
                dev.Write("*cls\n");
                dev.Write("LSEQ:BTXP:DIF:BAND 25MHz\n");
                dev.Write("LSEQ:ASRL:PPM 3\n");
                dev.Write("LSEQ:ASRL:MSNR 0\n");
                // These bounds use the power accuracy limit, not the stability limit, so they only
                // keep the sequence from stopping on an acquisition error.
                dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:BTXP:LIM:UPP {0:0.##}\n", testData.LimitPowerAccuracy));    // setting this so that there are no Acq level errors and TRX wont stop because of a lower limit
                dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:BTXP:LIM:LOW {0:0.##}\n", testData.LimitPowerAccuracy * -1));    // setting this so that there are no Acq level errors and TRX wont stop because of a lower limit
                dev.Write("SOUR:LIST OFF\n");
                dev.Write("SOUR:RAD:ARB OFF\n");
                dev.Write("OUTP:MOD OFF\n");
                dev.Write("OUTP ON\n");
                dev.Write(string.Format("SOUR:POW {0:0.##}dBm\n", power));
                dev.Write(string.Format("SOUR:FREQ {0:0.###}MHz\n", freq));
                dev.QueryString("*OPC?\n");

                Thread.Sleep(200);


                dev.Write(string.Format("LSEQ:NUMB:ACQ {0}\n", 5)); // there are going to be 5 of these...
                int statistic = 1;  // statistics start with index 1 (like acq)
                for (int seg = 0; seg < 5; seg++)
                {
                    dev.Write(string.Format("LSEQ:ACQ{0}:SET NONE, NONE, MS, {1:0.###}MHz, 1, {2:0.##}dBm, ZERO, 0.5ms, 999.5ms, IMM, -20, 0, NONE\n",
                        seg + 1,
                        freq,
                        power + 1));
                    dev.Write(string.Format("LSEQ:ACQ{0}:NUMB:AST {1}\n", seg + 1, 100)); // there are going to be 100 of these measuremtns in each...
                    for (int st = 0; st < 100; st++)
                    {
                        // The statistic windows start at 2.5 ms, 12.5 ms, up to 992.5 ms, and each
                        // lasts 5 ms.
                        dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:ACQ{0}:AST{1}:SET {2:0.###}ms, {3:0.###}ms, 1, {4:0.##}dBm\n",
                            seg + 1,
                            st + 1,
                            10.0 * (0.25 + st),
                            5.0,
                            power));
                        statistic++;  //next step
                    }
                }

                TestUtils.CheckErrorQueue(dev, "Sequence setup");

                dev.Write("INIT\n"); // start the analyzer sequence

                // The five acquisitions of about one second each need roughly 5 s, so polling
                // starts only after that delay.
                Thread.Sleep(5 * 1000);
                bool callSucceeded = TestUtils.WaitForStatOper(dev, 50, 0);  // both the source and analyzer will start and stop together
                if (!callSucceeded)
                {
                    throw new Exception("Timed out waiting for analyzer");
                }

                dev.Write("FORM REAL,32\n");
                dev.Write("FORM:BORD NORM\n");
                float[] steps = dev.QueryFloatArray("FETC:LSEQ?\n");
                dev.Write("FORM ASCII\n");

                //
                // Parse out the results - for this test we will just collect all the power returned and find the smallest and biggest value (MAX - Min)
                //
                int index;
                // Sized for 5 x 100 statistics; more results in the reply would index past the
                // end.
                float[] powers = new float[500];
                int totalSteps = (int)steps[3]; // total steps from header
                int offset = 5;
                statistic = 0;
                // Starting values of -100 and +100 dBm are replaced by the first reading that
                // falls inside them.
                result.ResultMaxPower = -100;
                result.ResultMinPower = 100;
                for (int j = 0; j < totalSteps; j++)
                {
                    int numStats = (int)steps[offset];
                    offset = offset + 2;  // first 2 floats are misc - #of xAcq and number of markers.
                    for (index = 0; index < numStats; index++)
                    {
                        offset = offset + 2;  // skip first 2 items
                                              // Acq structure
                                              // offset+0	1	Number of applied xValue Stimulus settings 
                                              // offset+1	4	Number of applied RF Output Stimulus Setting Items(1 xValue x 3 Stimulus settings) 
                                              // offset+2	256	BB Fc
                                              // offset+3	256	On/Off
                                              // offset+4	100	RF Output Power
                                              // offset+5	1, 32 Number of Overall Pass/Fail results and ... Overall Pass/Fail result
                                              // offset+6	1	Number of attributes
                                              // offset+7	3	Overall pass/Fail + number of measured results (Mean, Max, Min) + number of Attribute

                        powers[statistic] = steps[offset + 4];  // use the "mean" result for this measurement
                        if (powers[statistic] > result.ResultMaxPower)
                        {
                            result.ResultMaxPower = powers[statistic];
                        }
                        if (powers[statistic] < result.ResultMinPower)
                        {
                            result.ResultMinPower = powers[statistic];
                        }

                        offset = offset + (int)steps[offset] + 2;  // skip the rest of the data
                        statistic++;
                    }
                    // end of acquisition
                }  // end of step index

                result.ResultPower = powers;
                result.RanOk = true;
                // end overall
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                Thread.Sleep(1000);
                dev.Flush();
                result.RunErrors = e.Message;
                result.RanOk = false;
            }
        }

        ///
        /// Run a single LTE test with the 20MHz waveform, collecting digital modulation measurement Carrier Power Absolute and Error Vector Magnitude and ACP
        ///
        public static void ARBLteEvaluation(VisaIO dev, TestData testData, TestResultArbLte result)
        {
            try
            {
                double power = testData.TestPower;
                double freq = testData.TestFrequency;
                result.Freq = freq;
                result.Power = power;
                result.LimitACP = testData.LimitLteACP;
                result.LimitEVM = testData.LimitLteEVM;
                result.LimitCPA = testData.LimitLteCPA;

                // Makes sure LTE is in the power-on list, then switches to SEQAN, which runs the
                // LTE measurement.
                TestUtils.LoadAppIfNotInMemory(dev, "LTE");

                TestUtils.LoadAppIfNeeded(dev, "SEQAN");

                dev.QueryString("SYST:PON:APPL:LLIS?\n");

                dev.Write("SOUR:LIST OFF\n");
                dev.QueryString("INIT:CONT OFF;*OPC?\n");
                dev.Write("*cls\n");
                dev.QueryString("SOUR:PRES;*OPC?\n");
                // A missing waveform stops this test only; the other tests still run.
                bool loadOk = TestUtils.LoadWaveform(dev, "LTE_FDD_64QAM_20MHZ.WFM");
                if (!loadOk)
                {
                    throw new Exception("Error loading waveform: LTE_FDD_64QAM_20MHZ.WFM");
                }
                dev.Write("SOUR:RAD:ARB:WAV 'LTE_FDD_64QAM_20MHZ.WFM'\n");
                dev.Write("SOUR:RAD:ARB ON\n");
                dev.Write("OUTP:MOD ON\n");
                dev.Write(string.Format("SOUR:POW {0:0.##}dBm\n", power));
                dev.Write(string.Format("SOUR:FREQ {0:0.###}MHz\n", freq));
                dev.QueryString("OUTP ON;*OPC?\n");


                Thread.Sleep(100);
                ClearListSequence(dev);

                dev.Write("LSEQ:ASRL:PPM 5\n");
                dev.Write("LSEQ:LTE:RAD:STAN:DIR ULINK\n");
                dev.Write("LSEQ:LTE:RAD:STAN:PRES B20M\n");
                dev.Write("LSEQ:LTE:CEVM:EVM:COPY\n"); // required for lsq stimulus to apply, it has to apply the shared setting for other analyzers.
                // Acquisition 1 measures power and EVM, 2 and 3 the lower and upper adjacent
                // channels, and 4 adds a further measurement.
                dev.Write("LSEQ:NUMB:ACQ 4\n");

                dev.Write(string.Format("LSEQ:ACQ1:SET LTE,NONE,MS, {0:0.###}MHz, 1, {1:0.##}dBm, ZERO,1ms, 12ms, IMM, -20, 0, NONE, -20,RFIO0,0,PRIM\n",
                    freq, power + 1));
                dev.Write(string.Format("LSEQ:ACQ2:SET LTE,NONE,MS, {0:0.###}MHz, 1, {1:0.##}dBm, ZERO,1ms, 12ms, IMM, -20, 0, NONE, -20,RFIO0,0,LOWER\n",
                    freq, -50));
                dev.Write(string.Format("LSEQ:ACQ3:SET LTE,NONE,MS, {0:0.###}MHz, 1, {1:0.##}dBm, ZERO,1ms, 12ms, IMM, -20, 0, NONE, -20,RFIO0,0,UPPER\n",
                    freq, -50));
                dev.Write("LSEQ:ACQ1:NUMB:AST 1\n");
                dev.Write(string.Format("LSEQ:ACQ1:AST1:SET 0ms, 10ms, 256, {0:0.##}dBm\n", power));
                dev.Write(string.Format("LSEQ:ACQ4:SET LTE,NONE,MS, {0:0.###}MHz, 1, {1:0.##}dBm, ZERO,1ms, 15ms, IMM, -20, 0, NONE, -20\n",
                    freq, power + 1));
                dev.Write("LSEQ:ACQ4:NUMB:AST 1\n");
                dev.Write(string.Format("LSEQ:ACQ4:AST1:SET 0ms, 15ms, 2049, {0:0.##}dBm\n", power));

                TestUtils.CheckErrorQueue(dev, "Sequence setup");

                dev.Write("INIT\n");

                Thread.Sleep(10);

                if (!TestUtils.WaitForStatOper(dev, 30, 0))
                {
                    throw new Exception("Timed out waiting for analyzer");
                }


                dev.Write("FORM REAL,32\n");
                dev.Write("FORM:BORD NORM\n");
                float[] steps = dev.QueryFloatArray("FETC:LSEQ?\n");
                dev.Write("FORM ASCII\n");

                // Results are read from fixed positions in the reply, which hold only for this
                // four-acquisition setup.
                result.ResultCPA = steps[256];
                result.ResultACPLower = steps[61];
                result.ResultACPUpper = steps[63];
                result.ResultEVM = steps[260];

                result.RanOk = true;
            }
            catch (Exception e)
             {
                Thread.Sleep(1000);
                dev.Flush();
                result.RunErrors = e.Message;
                result.RanOk = false;
            }
        }


        /// <summary>
        /// Run a single WLAN test with the 40MHz waveform, collecting transient power and modulation measurement error vector magnitude.
        /// </summary>
        public static void ARBWlanEvaluation(VisaIO dev, TestData testData, TestResultArbWLAN result)
        {
            try
            {
                double power = testData.TestPower;
                double freq = testData.TestFrequency;
                result.Freq = freq;
                result.Power = power;
                result.LimitEVM = testData.LimitWlanEVMdB;
                result.LimitTransPower = testData.LimitWlanTransPower;

                TestUtils.LoadAppIfNotInMemory(dev, "WLAN");

                TestUtils.LoadAppIfNeeded(dev, "SEQAN");

                dev.Write("SOUR:LIST OFF\n");
                dev.QueryString("INIT:CONT OFF;*OPC?\n");
                dev.Write("*cls\n");
                dev.QueryString("SOUR:PRES;*OPC?\n");
                bool loadOk = TestUtils.LoadWaveform(dev, "WLAN_11N_40MHZ.WFM");
                if (!loadOk)
                {
                    throw new Exception("Error loading waveform: WLAN_11N_40MHZ.WFM");
                }
                dev.Write("SOUR:RAD:ARB:WAV 'WLAN_11N_40MHZ.WFM'\n");
                dev.Write("SOUR:RAD:ARB ON\n");
                dev.Write("OUTP:MOD ON\n");
                dev.Write(string.Format("SOUR:POW {0:0.##}dBm\n", power));
                dev.Write(string.Format("SOUR:FREQ {0:0.###}MHz\n", freq));
                dev.QueryString("OUTP ON;*OPC?\n");


                Thread.Sleep(100);
                ClearListSequence(dev);

                dev.Write("LSEQ:ASRL:PPM 10\n");
                dev.Write("LSEQ:WLAN:RAD:STAN N40\n");
                dev.Write("LSEQ:TIMEOUT:TRIGGER:STAT ON\n");
                dev.Write("LSEQ:TIMEOUT:TRIGGER 1S\n"); 
                dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:BTXP:LIM:UPP {0:0.##}\n", result.LimitTransPower));    // setting this so that there are no Acq level errors and TRX wont stop because of a lower limit
                dev.Write(string.Format(CultureInfo.InvariantCulture, "LSEQ:BTXP:LIM:LOW {0:0.##}\n", result.LimitTransPower * -1));    // setting this so that there are no Acq level errors and TRX wont stop because of a lower limit
 
                dev.Write("LSEQ:NUMB:ACQ 1\n");
                dev.Write(string.Format("LSEQ:ACQ1:SET WLAN,NONE,MS, {0:0.###}MHz, 1, {1:0.##}dBm, ZERO,1ms, 15ms, RFBurst, -20, 0, NONE, -20\n",
                    freq, power + 3));
                dev.Write("LSEQ:ACQ1:NUMB:AST 1\n");
                dev.Write(string.Format("LSEQ:ACQ1:AST1:SET 0ms, 15ms, 2049, {0:0.##}dBm\n", power));

                TestUtils.CheckErrorQueue(dev, "Sequence setup");
                dev.Write("INIT\n");

                Thread.Sleep(10);
                if (!TestUtils.WaitForStatOper(dev, 60, 0))
                {
                    throw new Exception("Timed out waiting for analyzer");
                }


                dev.Write("FORM REAL,32\n");
                dev.Write("FORM:BORD NORM\n");
                float[] steps = dev.QueryFloatArray("FETC:LSEQ?\n");
                dev.Write("FORM ASCII\n");

                // Fixed reply offsets that hold only for the single WLAN acquisition set up above.
                double transientPower = steps[13];
                
                double evm = steps[25];
                
                result.ResultTransPower = transientPower;
                result.ResultEVMdB = evm;

                result.RanOk = true;
            }
            catch(Exception e)
            {
                Trace.WriteLine(e.ToString());
                Thread.Sleep(1000);
                dev.Flush();
                result.RunErrors = e.Message;
                result.RanOk = false;
            }
        }


        // This clears the list sequence and steps allowing single shot measurements to run with no interferance from other steps 
        private static void ClearListSequence(VisaIO dev)
        {
            // Clear summarty setup of the list sequence
            dev.Write("LSEQ:NUMB:ACQ 1\n");

            // clear lists off all measurements but bring them back to life...
            dev.Write("LSEQ:ACQ1:NUMB:AST 1\n");
            // Cuts the sequence to one acquisition with a single minimal statistic, so settings
            // from the previous test do not carry over.
            dev.Write("LSEQ:ACQ1:AST1:SET 0ms, 15ms, 0, -100dBm\n");
        }





        /// <summary>
        /// Reset the instrument and run the alignments
        /// </summary>
        /// <param name="dev"></param>
        /// <param name="context"></param>
        /// <param name="errors"></param>
        public static void DoAlignments(VisaIO dev, string context, out string errors)
        {
            // Used by the finally block if GetTimeout throws; otherwise it holds the timeout read
            // from the device.
            int timeout = 5000;
            try
            {
                errors = "";
                timeout = dev.GetTimeout();
                dev.Write("*RST\n");
                dev.Write("INIT:CONT OFF\n");
                Thread.Sleep(200);
                dev.QueryString("*OPC?\n");  // make sure we let the RST happen before we abort
                dev.Write("*cls\n");
                // Each calibration waits a fixed time, then an *OPC? that may block for up to 180
                // s.
                dev.SetTimeout(180000);  				      // some commands need a longer wait time than standard before error
                // reset analyzer alignment i takes 60 secs or so
                dev.Write("CAL:IF\n");
                Thread.Sleep(60000);
                dev.QueryString("*OPC?\n");
                // reset source alignment, it takes 50 secs or so
                dev.Write("CAL:RF\n");
                Thread.Sleep(50 * 1000);
                dev.QueryString("*OPC?\n");

                // reset analyzer internal source, it takes 50 secs or so
                dev.Write("CAL:INT:SOUR\n");
                Thread.Sleep(50*1000);
                dev.QueryString("*OPC?\n");
                dev.SetTimeout(timeout);			// set it back to previous value

                TestUtils.CheckErrorQueue(dev, context);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                Thread.Sleep(1000);
                dev.Flush();
                errors = e.Message;
            }
            finally
            {
                // Timeout restore is attempted again here and any failure is swallowed, so cleanup
                // never hides the original error.
                try
                {
                    dev.SetTimeout(timeout);			// set it back to previous value
                } catch {}
            }
        }
    }
}
