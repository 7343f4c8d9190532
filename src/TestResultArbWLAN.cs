/*
 * Holds the settings, limits and measured results of a WLAN test and judges them. Transmit power
 * passes when the measured value lies within LimitTransPower of the set Power, and EVM passes when
 * it does not exceed LimitEVM. Pass combines both checks, but only after a run with RanOk.
 * GetFormatedResultRows turns the same checks into display rows appended to the caller's list.
 * Clear, called by the constructor, resets only the two results.
 */
using System;
using System.Collections.Generic;
namespace Keysight.ObtQuickTest
{
    [Serializable]
    public class TestResultArbWLAN : TestResult
    {
        public TestResultArbWLAN()
        {
            // Calls the overridden Clear so a new object starts with the base state reset and both
            // results at zero.
            Clear();
        }
        public override void Clear()
        {
            base.Clear();
            // Freq, Power and both limits are left as they are, so a cleared result can be run
            // again with the same settings.
            ResultEVMdB = 0;
            ResultTransPower = 0;
        }
        public double Freq { get; set; }
        public double Power { get; set; }
        public double ResultEVMdB { get; set; }
        public double ResultTransPower { get; set; }

        public double LimitEVM { get; set; }
        public double LimitTransPower { get; set; }
       
        public bool PassedEVM
        {
            get
            {
                // The comparison is inclusive, so a value equal to the limit passes; for example,
                // -30 against a limit of -25 passes.
                return (ResultEVMdB <= LimitEVM);
            }
        }
        public bool PassedTransPower
        {
            get
            {
                // The absolute difference makes the tolerance two-sided: with Power 10 and a limit
                // of 1, results from 9 to 11 dBm pass.
                double actDiff = Math.Abs(ResultTransPower - Power);
                return (actDiff <= LimitTransPower);
            }
        }
        public override bool Pass
        {
            get
            {
                if (!RanOk)
                    return false;
                bool rv = PassedEVM && PassedTransPower;
                return rv;
            }
        }
        public override void GetFormatedResultRows(List<FormatedResultRow> displayResults)
        {
            // A test that is not scheduled adds no rows at all.
            if (!ScheduledToRun)
                return;
            FormatedResultRow f;
            if (!RanOk)
            {
                // A failed run yields one row carrying the run errors instead of the two
                // measurement rows.
                f = new FormatedResultRow("WLAN");
                f.SetFailedToRun(RunErrors);
                displayResults.Add(f);
                return;
            }

            //---Xmit power
            f = new FormatedResultRow("WLAN Transmit Power");
            f.SetSettings(Freq.ToString(), Power.ToString("0.#"), "+/- "+LimitTransPower.ToString("0.##") + " dB");
            string sMsg ;
            sMsg =
               ResultTransPower.ToString("0.##") + " dBm";
            // Unlike PassedTransPower, this difference is signed so the row shows direction: 10.5
            // measured at a setting of 10 shows 0.5 dB.
            double actDiff = ResultTransPower - Power;
            string sDiff = actDiff.ToString("0.##") + " dB";
            bool passed = PassedTransPower;
            f.SetResults(sMsg, sDiff, passed);
            displayResults.Add(f);

            //--EVM
            f = new FormatedResultRow("WLAN EVM");
            f.SetSettings(Freq.ToString(), Power.ToString("0.#"), LimitEVM.ToString("0.##") + " dB");
            sMsg =
               ResultEVMdB.ToString("0.##") + " dB";
            // Shows the margin against the limit; -30 with a limit of -25 shows -5 dB.
            actDiff = ResultEVMdB - LimitEVM;
            sDiff = actDiff.ToString("0.##") + " dB";
           
            passed = PassedEVM;
            f.SetResults(sMsg, sDiff, passed);
            displayResults.Add(f);
            
        }
    }
}
