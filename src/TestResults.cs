/*
 * Aggregates one run's results: baseline info plus four RF tests, along with the date, code
 * version and loopback cable-loss arrays, in a form XmlSerializer can write and read back. The
 * report control takes header rows from the baseline info and RF rows from the four tests in a
 * fixed order. GetAllPassed combines their verdicts.
 */
using System;
using System.Collections.Generic;

namespace Keysight.ObtQuickTest
{
    [Serializable]
    public class TestResults
    {
        /// <summary>
        /// Every sub-result is created here so none is null before use, and XmlSerializer needs
        /// this public parameterless constructor. The loopback arrays are left null.
        /// </summary>
        public TestResults()
        {
            TestCodeVersion = "";
            BaselineInfo = new TestResultBaselineInfo();
            PowerAccuracy = new TestResultPowerAccuracy();
            PowerStability = new TestResultPowerStability();
            ArbLteResult = new TestResultArbLte();
            ArbWLANResult = new TestResultArbWLAN();
        }

        public void ClearAll()
        {
            BaselineInfo.Clear();
            PowerAccuracy.Clear();
            PowerStability.Clear();
            ArbLteResult.Clear();
            ArbWLANResult.Clear();
            // Only the date is refreshed; TestCodeVersion and the loopback arrays keep their
            // values.
            TestDateTime = DateTime.Now;
        }

        public DateTime TestDateTime { get; set; }
        public string TestCodeVersion { get; set; }
        public double[] LoopbackCableLossFrequency { get; set; }
        public double[] LoopbackCableLossCorrection { get; set; }
        public TestResultBaselineInfo BaselineInfo { get; set; }
        public TestResultPowerAccuracy PowerAccuracy { get; set; }
        public TestResultPowerStability PowerStability { get; set; }
        public TestResultArbLte ArbLteResult { get; set; }
        public TestResultArbWLAN ArbWLANResult { get; set; }

        public bool GetAllPassed()
        {
            // The baseline verdict always counts. Each RF test counts only when scheduled, so an
            // unscheduled failing test cannot fail the run.
            bool pass = BaselineInfo.Pass;

            if (PowerAccuracy.ScheduledToRun)
                pass &= PowerAccuracy.Pass;

            if (PowerStability.ScheduledToRun)
                pass &= PowerStability.Pass;

            if (ArbLteResult.ScheduledToRun)
                pass &= ArbLteResult.Pass;

            if (ArbWLANResult.ScheduledToRun)
                pass &= ArbWLANResult.Pass;

            return pass;
        }

        public void GetAllFormatedHeaderTestResultRows(List<FormatedResultRow> displayResults)
        {
            BaselineInfo.GetFormatedResultRows(displayResults);
        }

        public void GetAllFormatedRFTestResultRows(List<FormatedResultRow> displayResults)
        {
            PowerAccuracy.GetFormatedResultRows(displayResults);
            PowerStability.GetFormatedResultRows(displayResults);
            ArbLteResult.GetFormatedResultRows(displayResults);
            ArbWLANResult.GetFormatedResultRows(displayResults);
        }

    }
}
