/*
 * Holds one LTE measurement's frequency, target power, four results and their limits, judges each
 * result against its limit, and turns them into display rows. Pass combines the four checks only
 * after a successful run. GetFormatedResultRows adds nothing for an unscheduled test, one failure
 * row for a failed run, or else four rows: EVM, CPA, ACP lower and ACP upper. Each row takes its
 * verdict from the same properties Pass uses, so the row verdicts and Pass agree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Keysight.ObtQuickTest
{
    [Serializable()]
    public class TestResultArbLte : TestResult
    {
        public TestResultArbLte()
        {
            Clear();
        }

        public double Freq { get; set; }
        public double Power { get; set; }
        public double ResultEVM { get; set; }
        public double ResultCPA { get; set; }
        public double ResultACPLower { get; set; }
        public double ResultACPUpper { get; set; }

        public double LimitCPA { get; set; }
        public double LimitEVM { get; set; }
        public double LimitACP { get; set; }

        /// <summary>
        /// Resets only the four results after the base state; Freq, Power and the limits keep their
        /// values across a rerun.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            ResultEVM = 0;
            ResultCPA = 0;
            ResultACPLower = 0;
            ResultACPUpper = 0;
        }

        /// <summary>
        /// EVM passes only strictly between -900 and LimitEVM, so a result exactly at the limit
        /// fails.
        /// </summary>
        public bool PassedEVM
        {
            get
            {
                //Warning Note - this is written this way for a reason  2020-04-29
                // don't remove the 900.
                return (ResultEVM > -900) && (ResultEVM < LimitEVM);
            }
        }

        /// <summary>
        /// ACP passes only strictly below LimitACP; for a limit of -40, -45 passes and -40 fails.
        /// </summary>
        public bool PassedAcpLower
        {
            get
            {
                return (ResultACPLower < LimitACP);
            }
        }

        public bool PassedAcpUpper
        {
            get
            {
                return (ResultACPUpper < LimitACP);
            }
        }

        /// <summary>
        /// CPA passes when strictly within LimitCPA of Power: with Power 10 and LimitCPA 1, 9.5
        /// passes while 9 and 11 fail.
        /// </summary>
        public bool PassedCpa
        {
            get
            {
                return (ResultCPA > (Power - LimitCPA)) && (ResultCPA < (Power + LimitCPA));
            }
        }
        public override bool Pass
        {
            get
            {
                // A run that did not complete fails whatever values the results hold, such as
                // zeros left by Clear.
                if(!RanOk) return false;
                bool pass = PassedAcpLower && PassedAcpUpper && PassedCpa && PassedEVM;
                return pass;
            }
        }

        public override void GetFormatedResultRows(List<FormatedResultRow> displayResults)
        {
            if (ScheduledToRun == false)
            {
                return;
            }

            FormatedResultRow row;

            // For a failed run, one failure row stands in for all four measurement rows.
            if (!RanOk)
            {
                row = new FormatedResultRow("LTE");
                row.SetFailedToRun(RunErrors);
                displayResults.Add(row);
                return;
            }


            // LTE EVM 
            row = new FormatedResultRow("LTE EVM");
            row.SetSettings(Freq.ToString(), Power.ToString("0.#"), LimitEVM.ToString("0.##") + "%");

            string stResult = ResultEVM.ToString("0.###") + "%";
            // A negative diff is the margin under the limit, so 2.1 against a limit of 3 shows
            // -0.9.
            double diff = ResultEVM - LimitEVM;
            string stDiff = diff.ToString("0.###");
            bool testPass = PassedEVM;
            row.SetResults(stResult, stDiff, testPass);
            displayResults.Add(row);


            // LTE CPA
            row = new FormatedResultRow("LTE CPA");
            row.SetSettings(Freq.ToString(), Power.ToString("0.#"), LimitCPA.ToString("0.##") + " dB");
            stResult = ResultCPA.ToString("0.00") + " dBm";
            // The CPA diff is measured from Power, not from the limit, and the row passes while
            // that diff stays within plus or minus LimitCPA.
            diff = ResultCPA - Power;
            stDiff = diff.ToString("0.###");
            testPass = PassedCpa;
            row.SetResults(stResult, stDiff, testPass);
            displayResults.Add(row);

            //LTE ACP Lower
            row = new FormatedResultRow("LTE ACP Lower");
            row.SetSettings(Freq.ToString(), Power.ToString("0.#"), LimitACP.ToString("0.#") + " dBm");
            stResult = ResultACPLower.ToString("0.00") + " dBm";
            // A negative diff means the lower ACP result is below the limit by that many dB.
            diff = ResultACPLower - LimitACP;
            stDiff = diff.ToString("0.##") + " dB";
            testPass = PassedAcpLower;
            row.SetResults(stResult, stDiff, testPass);
            displayResults.Add(row);

            //LTE ACP Upper
            row = new FormatedResultRow("LTE ACP Upper");
            row.SetSettings(Freq.ToString(), Power.ToString("0.#"), LimitACP.ToString("0.#") + " dBm");
            stResult = ResultACPUpper.ToString("0.00") + " dBm";
            // The upper ACP row uses the same shared LimitACP as the lower row.
            diff = ResultACPUpper - LimitACP;
            stDiff = diff.ToString("0.##") + " dB";
            testPass = PassedAcpUpper;
            row.SetResults(stResult, stDiff, testPass);
            displayResults.Add(row);
        }
    }
}
