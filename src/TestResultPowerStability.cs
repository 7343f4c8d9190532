/*
 * Judges power stability from the spread between the highest and lowest measured power. A run
 * passes when max minus min is strictly below Limit. Clear empties ResultPower and sets the min
 * and max to reversed starting values. GetFormatedResultRows adds exactly one row: either a
 * failure row with the run errors, or the measured range with its spread.
 */
using System;
using System.Collections.Generic;
namespace Keysight.ObtQuickTest
{
    [Serializable]
    public class TestResultPowerStability : TestResult
    {
        public double Freq { get; set; }
        public double Power { get; set; }
        public float[] ResultPower { get; set; }
        public double Limit { get; set; }
        public double ResultMinPower { get; set; }
        public double ResultMaxPower { get; set; }
        public override void Clear()
        {
            base.Clear();
            ResultPower = new float[0];
            // Max starts at -100 and min at 100, the reverse of a real range, so until both are
            // updated their spread is -200 dB.
            ResultMaxPower = -100;
            ResultMinPower = 100;
        }
        public override bool Pass
        {
            get
            {
                if (!RanOk)
                    return false;
                bool rv = 
                    ResultMaxPower - ResultMinPower < this.Limit;
                return rv;
            }
        }
        public override void GetFormatedResultRows(List<FormatedResultRow> displayResults)
        {
            if (!ScheduledToRun)
                return;
            FormatedResultRow f;
            if (!RanOk)
            {
                f = new FormatedResultRow("Stability");
                f.SetFailedToRun(RunErrors);
                displayResults.Add(f);
                return;
            }
            f = new FormatedResultRow("Stability");
            f.SetSettings(Freq.ToString(), Power.ToString("0.#"), Limit.ToString("0.#") + " dB");
            string sMsg;
            sMsg =
               ResultMinPower.ToString("0.00") + " to " + ResultMaxPower.ToString("0.00") + " dBm";
            double dDiff = ResultMaxPower - ResultMinPower;
            string sDiff = dDiff.ToString("0.##") + " dB";
            // Reuses Pass, whose RanOk check already holds at this point.
            bool passed = Pass;
            f.SetResults(sMsg, sDiff, passed);
            displayResults.Add(f);

        }
    }
}
