/*
 * Stores the commanded frequency and power and the measured power for each accuracy step, and
 * judges each step against a frequency-dependent limit. StepPassed drives both the overall Pass
 * verdict and the per-row verdict in GetFormatedResultRows, so the two agree. A test with no steps
 * is never a pass, and Clear resets to no steps with limits of 0.8 dB and 1.2 dB.
 */
using System;
using System.Collections.Generic;

namespace Keysight.ObtQuickTest
{
    [Serializable]
    public class TestResultPowerAccuracy : TestResult
    {
        [Serializable]
        public struct PowerAccuracyStep
        {
            public double Freq { get; set; }
            public double Power { get; set; }
            public float ResultPower { get; set; }
        };
        
        public TestResultPowerAccuracy()
        {
            Clear();
        }

        public override bool Pass
        {
            get
            {
                // we must have all the steps defined and they all must pass
                if (!RanOk || Step.Length < 1)
                    return false;

                for (int i = 0; i < Step.Length; i++)
                    if (!StepPassed(i))
                        return false;

                return true;
            }
        }

        /// <summary>
        /// Example: Power -10 and ResultPower -10.9 give a delta of -0.9. At 900 MHz the limit is
        /// 0.8, so the step fails; at 5210 MHz the limit is 1.2, so it passes.
        /// </summary>
        public bool StepPassed(int stepNumber)
        {
            // The delta is taken in float; GetFormatedResultRows shows it in double, so the shown
            // delta and the pass decision can differ in the last digit.
            float deltaFromCmd = Step[stepNumber].ResultPower
                                - (float)Step[stepNumber].Power;
            double limit = GetLimit(Step[stepNumber].Freq);
            bool pass = Math.Abs(deltaFromCmd) <= limit;
            return pass;
        }

        public PowerAccuracyStep[] Step { get; set; }
        public double Limit { get; set; }
        public double LimitHighFrequency { get; set; }

        /// <summary>
        /// The boundary is inclusive, so exactly 3800 MHz already takes LimitHighFrequency.
        /// </summary>
        public double GetLimit(double freqMHz)
        {
            if (freqMHz >= HIGH_FREQ_MHZ)
                return LimitHighFrequency;
            return Limit;
        }

        public override void Clear()
        {
            base.Clear();
            Step = new PowerAccuracyStep[0];
            Limit = 0.8;
            LimitHighFrequency = 1.2;
        }
        
        public override void GetFormatedResultRows(List<FormatedResultRow> displayResults)
        {
            // Unscheduled tests add no rows. A scheduled test that did not run adds a single
            // failed row carrying RunErrors instead of per-step rows, and a run with zero steps
            // adds nothing.
            if (!ScheduledToRun)
                return;

            if (!RanOk)
            {
                FormatedResultRow frr = new FormatedResultRow("Accuracy");
                frr.SetFailedToRun(RunErrors);
                displayResults.Add(frr);
                return;
            }

            int steps = Step.Length;
            for (int i = 0; i < steps; i++)
            {
                FormatedResultRow frr = new FormatedResultRow(string.Format("Accurracy [{0}]", i+1));
                double limit = GetLimit(Step[i].Freq);
                frr.SetSettings(
                    Step[i].Freq.ToString(),
                    Step[i].Power.ToString("0.#"),
                    "+/- " + limit.ToString("0.##") + " dB");
                string resultsValue = Step[i].ResultPower.ToString("0.00") + " dBm";
                double delta = Step[i].ResultPower - Step[i].Power;
                string resultDelta = delta.ToString("0.##") + " dB";

                bool pass = StepPassed(i);
                frr.SetResults(resultsValue, resultDelta, pass);
                displayResults.Add(frr);
            }
        }
    }
}
