using System;
using System.Linq;

namespace Keysight.ObtQuickTest
{
    class TestLimitData
    {
        public static void SetDrivingDataBasedOnOptions(TestData testData, string trxOptions)
        {
            // A null or empty option string means the unit gets cellular limits with no downlink
            // test.
            if (string.IsNullOrEmpty(trxOptions))
            {
                // no option, use cellular range limit
                testData.TestDownLink = false;
                SetLimitsForCellular(testData);
                return;
            }

            // MSS is option licensed through options
            testData.TestDownLink = trxOptions.Contains("MSS");
            
            // "506" or "CAL" is checked before "5WC", so a unit with both gets the port-based
            // choice, not plain WLAN limits.
            if (trxOptions.Contains("506") || // HU385A High Re-Transmit Power Factory Cal - only for HUB385A
                trxOptions.Contains("CAL"))   // OBT5 Coupled Port Calibration - all TRX always include
            {
                // Get the test ports
                bool coupledTest = (testData.TestPorts ==
                    TestPorts.RFIN3_RFOUT4);

                if (coupledTest)
                {
                    // coupled test only runs 5G WLAN
                    SetLimitsForWLAN(testData);
                }
                else
                {
                    // this cover 5HP coupled test
                    SetLimitsForFullRange(testData);
                }
            }
            else if (trxOptions.Contains("5WC"))
            {
                // this is the only way to the see if this TRX has WLAN TRX limits
                SetLimitsForWLAN(testData);
            }
            else
            {
                SetLimitsForCellular(testData);
            }
        }

        /// <summary>
        /// Cellular stops at 2400 MHz, below HIGH_FREQ_MHZ, so both accuracy limits are 0.8 dB and
        /// the high-frequency limit never applies.
        /// </summary>
        private static void SetLimitsForCellular(TestData testData)
        {
            bool driveDownlink = testData.TestDownLink;
            // The LTE arb test runs only when downlink is enabled; WLAN arb is always off here.
            testData.TestArbLTE = driveDownlink;
            testData.TestArbWLAN = false;

            testData.TestStepFrequency = new double[]
                    {
                        850.0, // Mobile 850 MHz
                        900.0, // Mobile 900 MHz
                        1800.0, // Mobile 1.8 GHz
                        1900.0, // Mobile 1.9 GHz
                        2100.0, // Mobile 2.1 GHz
                        2400.0  // Mobile 2.4 GHz
                    };

            testData.TestStepPower = new double[]
                    {
                        -10.0,
                        -20.0,
                        -60.0,
                    };

            testData.TestFrequency = 900.0; // MHz
            testData.TestPower = -10.0; // dBm


            testData.LimitPowerAccuracy = 0.8; // dB 
            testData.LimitPowerAccuracyHighFreq = 0.8;// dB
            testData.LimitPowerStability = 1.0; // dB - RF Power
            testData.LimitLteCPA = 1.2; // dB
            testData.LimitLteEVM = 1.0; // %
            testData.LimitLteACP = -54; // dBm
            testData.LimitWlanTransPower = 1.6; // dB
            testData.LimitWlanEVMdB = -40;
        }

        private static void SetLimitsForFullRange(TestData testData)
        {
            bool driveDownlink = testData.TestDownLink;
            testData.TestArbLTE = driveDownlink;
            testData.TestArbWLAN = false;

            // The 5210, 5530 and 5745 MHz steps are at or above 3800 MHz, so they are judged
            // against the 1.2 dB high-frequency limit.
            testData.TestStepFrequency = new double[]
                    {
                        850.0, // Mobile 850 MHz
                        900.0, // Mobile 900 MHz
                        1800.0, // Mobile 1.8 GHz
                        1900.0, // Mobile 1.9 GHz
                        2100.0, // Mobile 2.1 GHz
                        2400.0,  // Mobile 2.4 GHz
                        5210, // WLAN 5.2
                        5530, // WLAN 5.53
                        5745, // WLAN 5.745
                    };

            testData.TestStepPower = new double[]
                    {
                        -10.0,
                        -20.0,
                        -60.0,
                    };

            testData.TestFrequency = 900.0; // MHz
            testData.TestPower = -10.0; // dBm

            testData.LimitPowerAccuracy = 0.8; // dB 
            testData.LimitPowerAccuracyHighFreq = 1.2;// dB
            testData.LimitPowerStability = 1.0; // dB - RF Power
            testData.LimitLteCPA = 1.2; // dB
            testData.LimitLteEVM = 1.0; // %
            testData.LimitLteACP = -54; // dBm
            testData.LimitWlanTransPower = 1.6; // dB
            testData.LimitWlanEVMdB = -40;

        }

        /// <summary>
        /// Both arb tests are off regardless of TestDownLink, even though the MSS option may have
        /// set it.
        /// </summary>
        private static void SetLimitsForWLAN(TestData testData)
        {
            testData.TestArbLTE = false;
            testData.TestArbWLAN = false;

            testData.TestStepFrequency = new double[]
                    {
                        1800.0, // Mobile 1.8 GHz
                        1900.0, // Mobile 1.9 GHz
                        2400.0,  // Mobile 2.4 GHz
                        5210, // WLAN 5.2
                        5530, // WLAN 5.53
                        5745, // WLAN 5.745
                    };

            testData.TestStepPower = new double[]
                    {
                        -10.0,
                        -20.0,
                        -60.0,
                    };

            // The single-point test frequency is 5210 MHz, unlike 900 MHz in the other two sets.
            testData.TestFrequency = 5210; // MHz
            testData.TestPower = -10.0; // dBm

            testData.LimitPowerAccuracy = 0.8; // dB 
            testData.LimitPowerAccuracyHighFreq = 1.2;// dB
            testData.LimitPowerStability = 1.0; // dB - RF Power
            testData.LimitLteCPA = 1.2; // dB
            testData.LimitLteEVM = 1.0; // %
            testData.LimitLteACP = -54; // dBm
            testData.LimitWlanTransPower = 1.6; // dB
            testData.LimitWlanEVMdB = -40;
        }
    }
}
