/*
 * Base for each serializable test result. It records whether the test was scheduled, whether it
 * ran and what errors it hit, while subclasses supply the pass verdict and the display rows.
 */
using System;
using System.Collections.Generic;

namespace Keysight.ObtQuickTest
{
    [Serializable]
    public abstract class TestResult
    {
        /// <summary>
        /// Frequencies at or above this many MHz use the high-frequency limit.
        /// </summary>
        public static double HIGH_FREQ_MHZ = 3800.0;

        public bool ScheduledToRun { get; set; }
        public bool RanOk { get; set; }
        public string RunErrors { get; set; }
        public abstract bool Pass { get; }

        public virtual void Clear()
        {
            ScheduledToRun = true;
            RanOk = false;
            RunErrors = "";
        }

        public abstract void GetFormatedResultRows(List<FormatedResultRow> displayResults);
    }
}
